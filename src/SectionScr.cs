/*
 * Abstract Unity asset describing one section: its id, pass threshold, challenge flag, timing and
 * authored assignment entries, plus per-language texts. Subclasses turn the entries into
 * Assignment objects through the four abstract calls, and the text getters here look up the
 * translation for the current language.
 */
using System.Collections.Generic;
using UnityEngine;
using SchoolProject.Languages;

namespace SchoolProject
{
    public abstract class SectionScr : ScriptableObject
    {
        [Header("Section Settings")]
        [SerializeField] private int sectionId;
        /// <summary>
        /// Range limits the value only in the Inspector; the getter returns it unchanged, on a 0 to
        /// 100 scale.
        /// </summary>
        [Range(0, 100)]
        [Tooltip("Percentage of correct answers a player must have to pass this section")]
        [SerializeField] private float passPercentage;
        [SerializeField] private bool isChallenge;

        [Header("Assignments")]
        [HideInInspector] public bool FoldoutAssignments;
        public float AssignmentTime = 5f;
        [SerializeField] private bool hasBonusAssignment;
        [HideInInspector] public bool LoopAssignment;
        [HideInInspector] public int LoopAssignmentCount;
        /// <summary>
        /// Entries are UnityEngine objects, and each subclass casts them to the asset types it
        /// expects.
        /// </summary>
        [HideInInspector] public List<Object> Assignments;

        [HideInInspector] public bool FoldoutTranslations;
        [Tooltip("Override assignment questions with sections question")] public bool OverrideQuestions;
        /// <summary>
        /// The list is indexed by the integer value of the current language, so it needs an entry
        /// at each language's position in enum order; a missing position throws.
        /// </summary>
        [HideInInspector] public List<TranslationSection> Translations = new List<TranslationSection>();

        #region Abstract function, makes the final assertions
        /// <summary>
        /// Returns the amount of assertions being made
        /// </summary>
        public abstract int GetAssignmentCount();
        /// <summary>
        /// Gets an assignment at a certain index
        /// </summary>
        public abstract Assignment GetAssignment(int _index);
        /// <summary>
        /// Returns a random assignment in the current section
        /// </summary>
        public abstract Assignment GetAssignmentRandom();
        /// <summary>
        /// Returns a list with assignments
        /// </summary>
        public abstract List<Assignment> GetAssignments();
        #endregion

        public int SectionID { get { return sectionId; } }
        public float PassPercentage { get { return passPercentage; } }
        public bool IsChallenge { get { return isChallenge; } }
        public bool HasBonusAssignment { get { return hasBonusAssignment; } }

        protected string GetQuestion()
        {
            // SectionTextScr uses this when OverrideQuestions is set, in place of each
            // assignment's own question.
            return Translations[(int)LanguageManager.GetLanguage()].Question;
        }
        public string GetSectionTitle()
        {
            return Translations[(int)LanguageManager.GetLanguage()].Title;
        }
        public string GetSectionDescription()
        {
            return Translations[(int)LanguageManager.GetLanguage()].Description;
        }
        public string GetSectionPass()
        {
            return Translations[(int)LanguageManager.GetLanguage()].SectionPass;
        }
    }
}
