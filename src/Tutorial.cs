/*
 * Base tutorial driver. Start caches the HUD, time and player references from singletons, then a
 * coroutine polls which RangeRegionManager region contains the player. On each change it applies
 * the region's time scale and hint text, then calls the virtual HandleRegionChange so subclasses
 * can add their own prompts.
 */
using System.Collections;
using UnityEngine;

//base class for tutorials

public class Tutorial : MonoBehaviour
{
    public RangeRegionManager _rangeRegionManager;

    protected Transform _playerTransform;
    protected HUDManager _HUDManager;
    protected TutorialHUDManager _tutorialHUDManager;
    protected TimeManager _timeManager;

    private TutorialRegion _lastRegion;

    // Use this for initialization
    public virtual void Start()
    {
        _tutorialHUDManager = Singleton<TutorialHUDManager>.Instance;
        _HUDManager = Singleton<CoreManagers>.Instance._HUDManager;
        _playerTransform = Singleton<MainGameParts>.Instance._playerController.transform;
        _timeManager = Singleton<TimeManager>.Instance;
        StartCoroutine(RegionCheckCoroutine());
    }


    // check regions every .1 seconds ( save cpu hopefully )
    IEnumerator RegionCheckCoroutine()
    {
        YieldInstruction endOfFrame = new WaitForEndOfFrame();
        while (true)
        {
            float startTime = Time.realtimeSinceStartup;
            // Measured in real time, so a region's slowed time scale does not stretch the polling
            // interval.
            while (Time.realtimeSinceStartup - startTime < .1f)
            {
                yield return endOfFrame;
            }
            
            TutorialRegion region = _rangeRegionManager.RangeRegionForPosition(_playerTransform.position);
            // Compared with the previous result, so handlers run once per entry or exit and not on
            // every poll.
            if (region != _lastRegion)
            {
                // The shared time and text update runs before the subclass hook, so a subclass can
                // override either.
                HandleRegionChangeInternal(region);
                HandleRegionChange(region);
                _lastRegion = region;
            }
        }
    }

    void HandleRegionChangeInternal(TutorialRegion region)
    {
        // A null region restores normal time scale.
        if (region)
        {
            _timeManager.TweenToTimeScale(region._timeScale);
		}
        else
        {
            _timeManager.TweenToTimeScale(TimeManager.kDefaultTimeScale);
        }

        // The cast yields null for plain regions and for null, which clears the text.
        TextTutorialRegion textRegion = region as TextTutorialRegion;

        if (textRegion)
        {
            _tutorialHUDManager.PresentText(textRegion.LocalizedText);
		}
        else
        {
            _tutorialHUDManager.PresentText(string.Empty);
        }
    }

    protected virtual void HandleRegionChange(TutorialRegion region)
    {

    }
}
