/*
 * Holds the scene to load after the review prompt; Setup stores it in a static field that every
 * instance shares.
 */
using UnityEngine;

public class RateOnTheAppStoreMenuSetup : Singleton<RateOnTheAppStoreMenuSetup>
{
	private static string _nextSceneName;
	
	public string NextSceneName { get { return _nextSceneName; } }
	
	public static void Setup(string nextSceneName)
	{
		_nextSceneName = nextSceneName;
	}
}
