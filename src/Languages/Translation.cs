/*
 * Serializable per-language text entry holding a title, its language and an editor foldout flag;
 * subclasses add more text fields.
 */
using System;

namespace SchoolProject.Languages
{
    [Serializable]
    public class Translation
    {
        public bool Foldout;
        public LanguageInput Language;

        public string Title = "Title";

        public Translation(LanguageInput _language)
        {
            Language = _language;
        }
    }
}
