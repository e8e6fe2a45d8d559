// Stand-in for the NoodleNews news / cross-promotion plug-in: never has a campaign or creative
// to show, has no support responses, and hands out one support identifier per run.
using UnityEngine;

public static class NoodleNewsClient
{
	private static string _supportIdentifier;

	public static void StartSession(string store)
	{
		Debug.Log("[NoodleNewsClient] StartSession " + store);
	}

	public static bool ShowPushCampaign()
	{
		return false;
	}

	public static bool HasPendingCreative()
	{
		return false;
	}

	public static void ShowCreative()
	{
		Debug.Log("[NoodleNewsClient] ShowCreative: nothing pending");
	}

	public static void ShowMoreGames()
	{
		Debug.Log("[NoodleNewsClient] ShowMoreGames");
	}

	// Shown in the credits/support screens so a player can quote it to support, e.g. "K7QF-29MD".
	public static string GetSupportIdentifier()
	{
		if (_supportIdentifier == null)
		{
			const string kChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
			System.Random random = new System.Random();
			char[] id = new char[9];
			for (int i = 0; i < id.Length; i++) { id[i] = i == 4 ? '-' : kChars[random.Next(kChars.Length)]; }
			_supportIdentifier = new string(id);
		}
		return _supportIdentifier;
	}

	// -1: no support response waiting.
	public static int GetSupportResponseId()
	{
		return -1;
	}

	public static string GetSupportResponseContent(int responseId)
	{
		return string.Empty;
	}

	public static void AcknowledgeSupportResponse(int responseId)
	{
	}
}
