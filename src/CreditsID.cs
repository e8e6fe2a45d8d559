/*
 * Polls every physics step until a non-empty support identifier arrives, then writes it once into
 * the sibling Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsID : MonoBehaviour
{
	private void FixedUpdate()
	{
		if (identifier.Length > 0)
		{
			return;
		}

		identifier = NoodleNewsClient.GetSupportIdentifier();
		GetComponent<Text>().text = identifier;
	}

	private string identifier = string.Empty;
}
