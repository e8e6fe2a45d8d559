// Starts a fresh world: the engine's state, the plug-ins' state and the scenes, then scene Intro.
using InControl;
using Prime31;
using UnityEngine;

namespace Player
{
    public static class Game
    {
        public static void Start(string dataPath, SystemLanguage language)
        {
            Reset(dataPath, language);
            Engine.LoadSceneNow("Intro");
        }

        /// <summary>A fresh world with no scene loaded: every object gone, the data folder's PlayerPrefs read, the plug-ins and the static control scheme cleared.</summary>
        public static void Reset(string dataPath, SystemLanguage language)
        {
            Engine.Reset(dataPath, language);
            PlayGameServices.Reset();
            InputManager.Reset();
            InputModuleSelector.scheme = InputModuleSelector.ControlScheme.Touch;
            Scenes.RegisterAll();
        }
    }
}
