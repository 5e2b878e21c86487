/*
 * Keeps the current language in a static field shared by every caller, starting at the enum's
 * default value. Other code uses its integer value to index per-language translation lists.
 */
using System;
using UnityEngine;

namespace SchoolProject.Languages
{
    public static class LanguageManager
    {
        private static LanguageInput language = default;

        public static int GetLanguageLength()
        {
            return Enum.GetNames(typeof(LanguageInput)).Length;
        }

        public static LanguageInput GetLanguage()
        {
            return language;
        }

        public static bool HasLanguageSupport(string _language)
        {
            for (int i = 0; i < GetLanguageLength(); i++)
            {
                // Matching is case-sensitive against the enum names and assumes the values run
                // from 0 to count minus one.
                if (_language == ((LanguageInput)i).ToString())
                {
                    return true;
                }
            }

            return false;
        }

        public static void SetLanguage(LanguageInput _languageInput)
        {
            language = _languageInput;
        }
    }
}
