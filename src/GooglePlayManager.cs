/*
 * Persistent bridge to Google Play Games sign-in. Start subscribes to the success, failure and
 * sign-out events, and OnApplicationQuit removes them. The PlayerPrefs int USE_GOOGLE_PLAY, which
 * defaults to 1, records whether sign-in is wanted. EnsureAuthentication asks to authenticate only
 * when it is 1 and the player is not signed in. Success sets it to 1 and notifies the main menu;
 * failure and sign-out set it to 0.
 */
using UnityEngine;
using Prime31;

public class GooglePlayManager : PersistentSingleton<GooglePlayManager> {
	
	bool flurryStarted = false;


	// Use this for initialization
	void Start () {
		// Listen for all events relating to sign in
		GPGManager.authenticationFailedEvent += authenticationFailed;
		GPGManager.authenticationSucceededEvent += authenticationSucceeded;
		GPGManager.userSignedOutEvent += userSignedOut;
	}
	
	void OnApplicationQuit()
	{
		GPGManager.authenticationFailedEvent -= authenticationFailed;
		GPGManager.authenticationSucceededEvent -= authenticationSucceeded;
		GPGManager.userSignedOutEvent -= userSignedOut;
	}
	
	public void EnsureAuthentication()
	{
		Debug.Log("[Zalmevel] Ensuring Authentication!");

		// The analytics session starts on the first call only, guarded by flurryStarted.
		ensureFlurryStarted ();
		if(PlayerPrefs.GetInt("USE_GOOGLE_PLAY", 1) == 1 && !PlayGameServices.isSignedIn()) {
			PlayGameServices.authenticate();
		}
	}
	
	void ensureFlurryStarted()
	{
		if (!flurryStarted) {
			Debug.Log("[Zalmevel] starting flurry!");
			FlurryAnalytics.startSession("YOUR_FLURRY_API_KEY");
			flurryStarted = true;
		}
	}
	
	
	public void ForceAuthentication()
	{
		// Setting the flag to 1 first lets EnsureAuthentication proceed even after a failure or
		// sign-out has cleared it.
		PlayerPrefs.SetInt ("USE_GOOGLE_PLAY", 1);
		EnsureAuthentication ();
	}
	
	public void ForceSignout()
	{
		PlayerPrefs.SetInt ("USE_GOOGLE_PLAY", 0);
		PlayGameServices.signOut();
	}
	
	private void authenticationSucceeded( string userId )
	{
		Debug.Log( "[Zalmevel] authentication succeeded" + userId );
		PlayerPrefs.SetInt ("USE_GOOGLE_PLAY", 1);
		GameObject objMainMenu = GameObject.Find("MainMenu");
		if (objMainMenu != null) {
			objMainMenu.BroadcastMessage("ActivateGamecenterButton");
		}
	}
	
	
	private void authenticationFailed( string error )
	{
		Debug.Log( "[Zalmevel] Authentication failed: " + error );
		PlayerPrefs.SetInt ("USE_GOOGLE_PLAY", 0);
		
		GameObject objMainMenu = GameObject.Find("Main");
		if (objMainMenu != null) {
			objMainMenu.BroadcastMessage("UncheckGooglePlay");
		}
	}
	
	
	private void userSignedOut()
	{
		PlayerPrefs.SetInt ("USE_GOOGLE_PLAY", 0);
		GameObject objMainMenu = GameObject.Find("MainMenu");
	}
	
	
}
