/*
 * Decides when to ask for an app review using two PlayerPrefs values, a never-ask-again flag and
 * the timestamp of the last request. A request is due when the flag is unset and the current
 * EssentialHelpers timestamp exceeds the stored one by more than kShowRequestInterval.
 */
using UnityEngine;

public class RateOnTheAppStoreManager
{
	/// <summary>
	/// 3600 × 24 = 86400, in the units of EssentialHelpers.CurrentTimeStamp.
	/// </summary>
	public const float kShowRequestInterval = 3600f * 24f;

	private static string kShouldNotShowReviewRequestAnymoreKey = "ShouldNotShowReviewRequestAnymore";
	private static string kPreviousReviewRequestTimestampKey = "PreviousReviewRequestTimestamp";

	private static bool ShouldNotShowReviewRequestAnymore
	{
		get { return PlayerPrefs.GetInt(kShouldNotShowReviewRequestAnymoreKey, 0) == 1; }
		set { PlayerPrefs.SetInt(kShouldNotShowReviewRequestAnymoreKey, value ? 1 :0); }
	}

	private static float PreviousReviewRequestTimestamp
	{
		get { return PlayerPrefs.GetFloat(kPreviousReviewRequestTimestampKey, 0f); }
		set { PlayerPrefs.SetFloat(kPreviousReviewRequestTimestampKey, value); }
	}

	public static bool ShouldShowRateRequest
	{
		// With no stored timestamp the default 0 is used, so the first check passes as soon as the
		// current timestamp itself exceeds 86400.
		get { return !ShouldNotShowReviewRequestAnymore && (float)EssentialHelpers.CurrentTimeStamp - PreviousReviewRequestTimestamp > kShowRequestInterval; }
	}

	public static void MarkRequestWasShown()
	{
		PreviousReviewRequestTimestamp = (float)EssentialHelpers.CurrentTimeStamp;
	}

	public static void SetShouldNotShowReviewRequestAnymore()
	{
		ShouldNotShowReviewRequestAnymore = true;
	}
}
