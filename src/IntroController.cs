/*
 * Runs the startup scene: it resets the time scale and frame rate, initializes a game-center
 * service, waits briefly, then loads the next scene. A PlayerPrefs key marks whether the game has
 * been started before. On the first start in Normal mode the key is written, and the player goes
 * straight into world 0, level 0 instead of the main menu.
 */
using UnityEngine;
using System.Collections;

public class IntroController : MonoBehaviour 
{
    private const string kFirstStartKey = "FirstGameStart";
	
	#region inspector members
	
	[SerializeField]
	private BuildModeEnum				_buildMode = BuildModeEnum.Normal;
	
	[SerializeField]
	private Animator 					_animator = null;
	
	#endregion
    
    /// <summary>
    /// Static, so later scenes can ask whether this run is the first launch; it keeps its value
    /// after Start writes the key.
    /// </summary>
    public static bool isfirstLaunch = false;
	
    public BuildModeEnum BuildMode
    {
        get { return _buildMode; }
    }
    
	public enum BuildModeEnum
	{
		Normal,
		FullDemo,
		AppleDemo,
		Betatest
	}
	
	
	// Use this for initialization
	void Awake () 
	{
		_buildMode = BuildModeEnum.Normal;
	}
	
	// Use this for initialization
	private IEnumerator Start() 
	{
		Time.timeScale = 1f;
		Application.targetFrameRate = 60;

		PersistentSingleton<NorbeDor.GameCenterManager>.Instance.Init();
        
        isfirstLaunch = !PlayerPrefs.HasKey(kFirstStartKey);

		_animator.SetBool("FadeToBlack", !PlayerPrefs.HasKey(kFirstStartKey));

		// The first launch also plays FadeToBlack and waits 2.3 seconds instead of 2.0.
		yield return new WaitForSeconds(PlayerPrefs.HasKey(kFirstStartKey) ? 2.0f : 2.3f);
		
		if (_buildMode == BuildModeEnum.FullDemo)
		{
			GameScenesManager.LoadScene("Demo");
		}
		else if (_buildMode == BuildModeEnum.Betatest)
		{
			GameScenesManager.LoadScene("Betatest");
		}
		else
		{
            if (PlayerPrefs.HasKey(kFirstStartKey))
            {
			    GameScenesManager.LoadScene("MainMenu");
            }
            else
            {
                PlayerPrefs.SetInt(kFirstStartKey, 1);
                // Sets up world 0, level 0, then loads that level's scene using the scene name in
                // its static data.
                MainGameSetup.Setup(0, 0);
                GameScenesManager.LoadScene(PersistentSingleton<GameDataManager>.Instance.LevelStaticData(0, 0).SceneName);
            }
            
		}
	}

}
