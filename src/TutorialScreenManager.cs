/*
 * Shows and hides tutorial screens by ID, and keeps the completion handler of the last presented
 * screen for the close button to invoke.
 */
using System;

//handles the showing and hiding of the TutorialScreens defined in the inspector when called from other classes
public class TutorialScreenManager : Singleton<TutorialScreenManager>
{
    public TutorialScreen[] _tutorialScreens;

    private Action _completionHandler;
    
    void Awake ()
    {
		
	}

    public void PresentTutorialScreenWithID(string tutorialScreenID, Action completionHandler)
    {
        foreach (var screen in _tutorialScreens)
        {
            // Only the first screen with a matching ID is affected; with no match nothing is shown
            // and the old handler is kept.
            if (screen._ID == tutorialScreenID)
            {
                screen.Show = true;

                _completionHandler = completionHandler;
                break;
            }
        }
    }

    public void HideTutorialScreenWithID(string tutorialScreenID)
    {
        foreach (var screen in _tutorialScreens)
        {
            if (screen._ID == tutorialScreenID)
            {
                screen.Show = false;
                break;
            }  
        }
    }

	public void CloseButtonPressed()
	{
	    // The handler is not cleared, so every further press calls it again.
	    if (_completionHandler != null)
	    {
	        _completionHandler();
	    }
	}
}
