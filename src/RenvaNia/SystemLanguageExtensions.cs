/*
 * Maps Unity's device language enum to the LanguageCode whose name forms the suffix of each
 * strings resource, so the device setting picks which translation file is tried first. Several
 * languages share a code, and every language not listed becomes Undefined.
 */
using UnityEngine;

namespace RenvaNia
{
    public static class SystemLanguageExtensions
    {
        /// <summary>
        /// Pure lookup with no side effects; e.g. SystemLanguage.German returns DE, which the
        /// manager turns into the resource name "LocalizedStrings_DE".
        /// </summary>
        public static LanguageCode Code(this SystemLanguage systemLanguage)
        {
            switch (systemLanguage)
            {
                case SystemLanguage.Afrikaans: return LanguageCode.AF;
                case SystemLanguage.Arabic: return LanguageCode.AR;
                case SystemLanguage.Basque: return LanguageCode.BA;
                case SystemLanguage.Belarusian: return LanguageCode.BE;
                case SystemLanguage.Bulgarian: return LanguageCode.BG;
                case SystemLanguage.Catalan: return LanguageCode.CA;
                // Unity's generic, simplified and traditional Chinese all return ZH, so one ZH
                // strings list and one ZH font serve all three.
                case SystemLanguage.Chinese: return LanguageCode.ZH;
                case SystemLanguage.ChineseSimplified: return LanguageCode.ZH;
                case SystemLanguage.ChineseTraditional: return LanguageCode.ZH;
                case SystemLanguage.Czech: return LanguageCode.CS;
                case SystemLanguage.Danish: return LanguageCode.DA;
                case SystemLanguage.Dutch: return LanguageCode.NL;
                case SystemLanguage.English: return LanguageCode.EN;
                case SystemLanguage.Estonian: return LanguageCode.ET;
                case SystemLanguage.Faroese: return LanguageCode.FA;
                case SystemLanguage.Finnish: return LanguageCode.FI;
                case SystemLanguage.French: return LanguageCode.FR;
                case SystemLanguage.German: return LanguageCode.DE;
                case SystemLanguage.Greek: return LanguageCode.EL;
                case SystemLanguage.Hebrew: return LanguageCode.HE;
                case SystemLanguage.Hungarian: return LanguageCode.HU;
                case SystemLanguage.Icelandic: return LanguageCode.IS;
                case SystemLanguage.Indonesian: return LanguageCode.ID;
                case SystemLanguage.Italian: return LanguageCode.IT;
                case SystemLanguage.Japanese: return LanguageCode.JA;
                case SystemLanguage.Korean: return LanguageCode.KO;
                case SystemLanguage.Latvian: return LanguageCode.LA;
                case SystemLanguage.Lithuanian: return LanguageCode.LT;
                case SystemLanguage.Norwegian: return LanguageCode.NO;
                case SystemLanguage.Polish: return LanguageCode.PL;
                case SystemLanguage.Portuguese: return LanguageCode.PT;
                case SystemLanguage.Romanian: return LanguageCode.RO;
                case SystemLanguage.Russian: return LanguageCode.RU;
                case SystemLanguage.SerboCroatian: return LanguageCode.SH;
                case SystemLanguage.Slovak: return LanguageCode.SK;
                case SystemLanguage.Slovenian: return LanguageCode.SL;
                case SystemLanguage.Spanish: return LanguageCode.ES;
                case SystemLanguage.Swedish: return LanguageCode.SW;
                case SystemLanguage.Thai: return LanguageCode.TH;
                case SystemLanguage.Turkish: return LanguageCode.TR;
                case SystemLanguage.Ukrainian: return LanguageCode.UK;
                case SystemLanguage.Vietnamese: return LanguageCode.VI;
                // Unknown and any unlisted language give Undefined; the manager then tries a
                // strings list named with that suffix and, if it is absent, uses the fallback
                // language.
                case SystemLanguage.Unknown: return LanguageCode.Undefined;
                default: return LanguageCode.Undefined;
            }
        }
    }
}
