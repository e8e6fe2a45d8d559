/*
 * Asset wrapping a plain string array; the localization manager uses one for the keys and one per
 * language for the values.
 */
using UnityEngine;
using System;

namespace RenvaNia
{
    [Serializable]
    public class StringList : ScriptableObject
    {
        [SerializeField]
        private string[] _strings;
        public string[] Strings
        {
            get { return _strings; }
        }

        public void Init(string[] strings)
        {
            _strings = strings;
        }
    }
}
