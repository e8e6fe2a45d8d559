/*
 * Settings asset read by the localization manager: the fallback language, English unless changed,
 * and a flag that skips the device language and always uses the fallback.
 */
using System;
using UnityEngine;

namespace RenvaNia
{
    [Serializable]
    public class LocalizationSettings : ScriptableObject
    {
        [SerializeField]
        private bool _forceUseFallbackLanguage;
        [SerializeField]
        private LanguageCode _fallbackLanguageCode = LanguageCode.EN;
        
        public LanguageCode FallbackLanguageCode
        {
            get { return _fallbackLanguageCode; }
        }

        public bool ForceUseFallbackLanguage
        {
            get { return _forceUseFallbackLanguage; }
        }

        /// <summary>
        /// Sets both values, e.g. when creating or updating the asset from code; nothing here saves
        /// it.
        /// </summary>
        public void Init(LanguageCode fallbackLanguageCode, bool forceUseFallbackLanguage)
        {
            _fallbackLanguageCode = fallbackLanguageCode;
            _forceUseFallbackLanguage = forceUseFallbackLanguage;
        }
    }
}
