/*
 * Per-language text for a text assignment: a question and three answers, which AssignmentScr reads
 * in the order A, B, C.
 */
using System;

namespace SchoolProject.Languages
{
    [Serializable]
    public class TranslationAssignment : Translation
    {
        public string Question = "Question";

        public string AnswerA = "Answer A";
        public string AnswerB = "Answer B";
        public string AnswerC = "Answer C";

        public TranslationAssignment(LanguageInput _language) : base(_language)
        {
            Language = _language;
        }
    }
}
