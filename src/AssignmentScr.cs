/*
 * Base asset for assignments, holding the curriculum type, a correct-answer id and per-language
 * translations. Text assignments return their three answers in the current language.
 */
using SchoolProject.Languages;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "TextAssignment__", menuName = "SchoolProject/Curriculum/Assignments/Text", order = 0)]
    public class AssignmentScr : ScriptableObject
    {
        public CurriculumType CurriculumType;

        [HideInInspector]
        public int CorrectAnswerID;

        [HideInInspector]
        public bool FoldoutTranslations;

        [HideInInspector]
        public List<TranslationAssignment> Translations = new List<TranslationAssignment>();

        public string GetQuestion()
        {
            return string.Empty;
        }

        public List<string> GetAnswersListForTextAssignments()
        {
            List<string> answers = new List<string>();

            // Translations is indexed by the current language's enum value, so the list needs an
            // entry at that position; a shorter list throws. The answers always come back in A, B,
            // C order.
            answers.Add(Translations[(int)LanguageManager.GetLanguage()].AnswerA);
            answers.Add(Translations[(int)LanguageManager.GetLanguage()].AnswerB);
            answers.Add(Translations[(int)LanguageManager.GetLanguage()].AnswerC);

            return answers;
        }
    }
}
