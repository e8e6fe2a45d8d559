/*
 * A serializable pairing of one language code with any Unity asset, set in the Inspector and read
 * only through its two getters.
 */
using System;
using UnityEngine;

namespace RenvaNia
{
    [Serializable]
    public class LanguageCodeObjectPair
    {
        [SerializeField]
        private LanguageCode _languageCode;
        public LanguageCode LanguageCode
        {
            get { return _languageCode; }
        }

        [SerializeField]
        private UnityEngine.Object _object;
        public UnityEngine.Object LocalizedObject
        {
            get { return _object; }
        }
    }
}
