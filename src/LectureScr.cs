/*
 * Asset for one lecture, holding an id, its sections and per-language titles.
 */
using SchoolProject.Languages;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Lecture_", menuName = "SchoolProject/Curriculum/Lecture", order = 0)]
    public class LectureScr : ScriptableObject
    {
        [SerializeField]
        private int lectureId = default;

        public SectionScr[] Sections;

        public int LectureID { get => lectureId; }

        [HideInInspector]
        public bool FoldoutTranslations;

        [HideInInspector]
        public List<Translation> Translations = new List<Translation>();

        public string GetLectureTitle()
        {
            // Translations must follow LanguageInput order with one entry per language, since the
            // current language's enum value is the index.
            return Translations[(int)LanguageManager.GetLanguage()].Title;
        }
    }
}
