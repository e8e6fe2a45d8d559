// Stand-in for the Prime31 Etcetera Android plug-in (native dialogs): each call logs one line.
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public static void setAlertDialogTheme(int theme)
		{
			Debug.Log("[EtceteraAndroid] setAlertDialogTheme " + theme);
		}
	}
}
