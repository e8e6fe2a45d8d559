// Stand-in for the Android TV device-query plug-in: the device is a TV only when the
// environment variable GAME_TV is "1" (read on every call).
using System;

public static class IsAndroidTV
{
	public static bool isTV()
	{
		return Environment.GetEnvironmentVariable("GAME_TV") == "1";
	}
}
