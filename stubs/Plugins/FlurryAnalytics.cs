// Stand-in for the Prime31 Flurry analytics plug-in: nothing is sent, each call logs one line.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey)
		{
			Debug.Log("[FlurryAnalytics] startSession");
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
		{
			List<string> pairs = new List<string>();
			if (parameters != null)
			{
				foreach (KeyValuePair<string, string> pair in parameters) { pairs.Add(pair.Key + "=" + pair.Value); }
			}
			Debug.Log("[FlurryAnalytics] logEvent " + eventName + " {" + string.Join(", ", pairs) + "}" + (isTimed ? " (timed)" : string.Empty));
		}
	}
}
