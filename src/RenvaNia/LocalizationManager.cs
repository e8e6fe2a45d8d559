/*
 * Loads the translated strings and font for the device language once, falling back to the
 * settings' fallback language, and answers lookups from a dictionary. All loading happens in the
 * static constructor, which C# runs before the first member access, so the first UI component that
 * calls LocalizedString or CurrentLanguageFont triggers it. Keys and values come from two
 * StringList assets whose entries are matched by position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenvaNia
{
    public static class LocalizationManager
    {
        public const string kLocalizedDataPath = "LocalizedData";
        public const string kLocalizedStringsFilePrefix = "LocalizedStrings_";
        public const string kLocalizedKeysFileName = "LocalizedKeys";
        public const string kLocalizationSettingsFileName = "LocalizationSettings";
        public const string kLocalizationFontsFileName = "LocalizationFonts";

        private static Dictionary<string, string> _localizedStrings;
        public static Font CurrentLanguageFont
        {
            get { return _currentLanguageFont; }
        }

        private static LanguageCode _currentLanguageCode;
        private static Font _currentLanguageFont;

        /// <summary>
        /// Resource paths are built as folder + "/" + file name, e.g. German gives
        /// "LocalizedData/LocalizedStrings_DE" because the enum member's name becomes the suffix.
        /// </summary>
        static LocalizationManager()
        {
            _localizedStrings = new Dictionary<string, string>();

            LanguageCode systemLanguageCode = Application.systemLanguage.Code();
            LocalizationSettings settings = Resources.Load<LocalizationSettings>(kLocalizedDataPath + "/" + kLocalizationSettingsFileName);
            StringList localizedKeys = Resources.Load<StringList>(kLocalizedDataPath + "/" + kLocalizedKeysFileName);
            StringList localizedStrings = null;

            // When the fallback is forced, localizedStrings stays null here, so the next block
            // always loads the fallback list.
            if(settings.ForceUseFallbackLanguage == false)
            {
                localizedStrings = Resources.Load<StringList>(kLocalizedDataPath + "/" + kLocalizedStringsFilePrefix + systemLanguageCode);
                _currentLanguageCode = systemLanguageCode;
            }

            // Also reached when the device language has no strings asset, e.g. a Thai device with
            // no LocalizedStrings_TH loads the fallback list and records the fallback code, so the
            // font lookup below matches the text actually shown.
            if(localizedStrings == null)
            {
                localizedStrings = Resources.Load<StringList>(kLocalizedDataPath + "/" + kLocalizedStringsFilePrefix + settings.FallbackLanguageCode);
                _currentLanguageCode = settings.FallbackLanguageCode;
            }

            // The values list must hold at least as many entries as the keys list, in the same
            // order, and keys must be unique because Dictionary.Add throws on a duplicate.
            var keys = localizedKeys.Strings;
            var values = localizedStrings.Strings;
            for(int i=0; i<keys.Length; ++i)
            {
                _localizedStrings.Add(keys[i], values[i]);
            }

            LocalizationFonts localizationFonts = Resources.Load<LocalizationFonts>(kLocalizedDataPath + "/" + kLocalizationFontsFileName);
            if (localizationFonts != null)
            {
                _currentLanguageFont = localizationFonts.LocalizedObject(_currentLanguageCode) as Font;
            }

            // The strings are already copied into the dictionary and the font reference is held in
            // a field, so the loaded assets are released.
            Resources.UnloadAsset(localizationFonts);
            Resources.UnloadAsset(settings);
            Resources.UnloadAsset(localizedStrings);
            Resources.UnloadAsset(localizedKeys);
        }

        /// <summary>
        /// Returns the key itself when it is unknown, so a missing translation shows as its key
        /// rather than as blank text, and logs a warning.
        /// </summary>
        public static string LocalizedString(string key)
        {
            string value;
            if(_localizedStrings.TryGetValue(key, out value))
            {
                return value;
            }

            Debug.LogWarning("Trying to get value for unknown key in localization manager: (" + key +")");
            return key;
        }
    }
}
