/*
 * Asset holding language-to-font pairs; LocalizedObject scans them in order and returns the object
 * of the first pair whose code matches.
 */
using System;
using UnityEngine;

namespace RenvaNia
{
	[Serializable]
	public class LocalizationFonts : ScriptableObject
	{
		[SerializeField]
		private LanguageCodeObjectPair[] _fonts;

		public UnityEngine.Object LocalizedObject(LanguageCode languageCode)
		{
			for(int i=0; i<_fonts.Length; ++i)
			{
				if(_fonts[i].LanguageCode == languageCode)
				{
					return _fonts[i].LocalizedObject;
				}
			}

			// No pair matched, so the caller gets null and the UI components keep their existing
			// font.
			return null;
		}
	}
}
