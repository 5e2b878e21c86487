/*
 * Per-language section text: a description plus two short label strings that default to "Pass:"
 * and "Q".
 */
using System;

namespace SchoolProject.Languages
{
    [Serializable]
    public class TranslationSection : Translation
    {
        public string Description = "Description";

        public string SectionPass = "Pass:";
        public string Question = "Q";

        public TranslationSection(LanguageInput _language) : base(_language)
        {
            Language = _language;
        }
    }
}
