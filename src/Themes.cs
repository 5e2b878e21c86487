using System;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Saved form of the themes: the theme in use and every theme as a list.
    /// </summary>
    [Serializable]
    public class Themes
    {
        public string CurrentThemeID;
        [SerializeField] private List<Theme> themes = new List<Theme>();

        public void SetupForSaving(Dictionary<string, Theme> _themesDictionary)
        {
            themes = new List<Theme>(_themesDictionary.Values);
        }

        /// <summary>
        /// Rebuilds the dictionary keyed by theme ID; a repeated ID keeps its first entry.
        /// </summary>
        public Dictionary<string, Theme> ParseJSONDictionary(Themes _themes)
        {
            Dictionary<string, Theme> dictionary = new Dictionary<string, Theme>();
            int count = _themes.themes.Count;
            for (int i = 0; i < count; i++)
            {
                if (!dictionary.ContainsKey(_themes.themes[i].ID))
                {
                    dictionary.Add(_themes.themes[i].ID, _themes.themes[i]);
                }
            }
            return dictionary;
        }
    }
}
