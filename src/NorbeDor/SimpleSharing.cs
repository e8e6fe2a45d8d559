using UnityEngine;

namespace NorbeDor
{

/// <summary>
/// Simple sharing.
/// </summary>
public class SimpleSharing : MonoBehaviour
{
	/// <summary>
	/// Shares the screenshot of the current screen.
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="sharedURL">Shared UR.</param>
	public static void ShareScreenshot(string message, string sharedURL = "")
	{
		
	}
}
}
