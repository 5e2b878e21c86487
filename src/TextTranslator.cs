using SchoolProject.Languages;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{

    /// <summary>
    /// Used for Translation Text component Shows the text inside Text or TextMeshPro component
    /// </summary>
    public class TextTranslator : MonoBehaviour
    {
        /// <summary>
        /// Serialized but never read by this class at runtime; it only labels the component for
        /// tooling that lists every translator.
        /// </summary>
        [SerializeField] private string textID = "ID"; //Used for internal usage, to map out all TextTranslator in the game
        [HideInInspector] public List<TranslationText> Translations = new List<TranslationText>(); //List of all texts in all languages
        /// <summary>
        /// Built lazily from Translations by AddLanguagues; keyed by language, so two entries with
        /// the same language throw on Add.
        /// </summary>
        private Dictionary<LanguageInput, TranslationText> translationsDictionary = new Dictionary<LanguageInput, TranslationText>();
        /// <summary>
        /// Set only in Awake, so false means the component is being driven from editor code before
        /// play.
        /// </summary>
        private bool isPlaying = false;
        private TextMeshProUGUI textMeshPro = null;
        private Text textUnity = null;

        public bool IsPlaying { get { return isPlaying; } }

        [HideInInspector] public bool Foldout;

        [Header("CHANGES")]
        public float FontSizeStart = -1;
        [HideInInspector] public bool Uppercase;
        [HideInInspector] public bool Lowercase;

        /// <summary>
        /// Changes the text of the textMeshPro/Text depending on the LanguageInput
        /// LANGUAGEINPUT ENUM MUST HAVE SAME ORDER AS THE TRANSLATIONS LIST IN LanguageManager
        /// </summary>
        private void Awake()
        {
            isPlaying = true;
            // Runs before the text components are cached, so in play mode both references are
            // still null here and this call changes nothing.
            SetFontSize();
            AddLanguagues();

            // If both a TextMeshProUGUI and a Text are present, both are cached, but
            // RefreshLanguage writes only to the TextMeshPro one.
            if (GetComponent<TextMeshProUGUI>())
            {

                textMeshPro = GetComponent<TextMeshProUGUI>();

            }
            if (GetComponent<Text>())
            {
                textUnity = GetComponent<Text>();

            }
        }
        private void OnEnable()
        {
            // OnEnable runs after Awake, so the cached components exist by the time the text is
            // first written.
            ChangeLanguage();
        }
        /// <summary>
        /// Updates language
        /// </summary>
        public void ChangeLanguage()
        {
            // Fills the dictionary on first use in case ChangeLanguage is called before Awake has
            // run.
            AddLanguagues();
            LanguageInput id = LanguageManager.GetLanguage();
            RefreshLanguage(id);
        }

        /// <summary>
        /// Updates language
        /// </summary>
        public void RefreshLanguage(LanguageInput _language)
        {
            // Throws KeyNotFoundException if Translations has no entry for this language.
            TranslationText translationText = translationsDictionary[_language];
            string text = translationText.Text;

            // Uppercase takes priority; if both flags are set, Lowercase is ignored.
            if (Uppercase)
            {
                text = text.ToUpper();
            }
            else if (Lowercase)
            {
                text = text.ToLower();
            }

            if (textMeshPro != null)
            {
                textMeshPro.text = text;
                if (translationText.OverrideFontSize)
                {
                    textMeshPro.fontSize = translationText.FontSize;
                }
            }
            else if (textUnity != null)
            {
                textUnity.text = text;
                if (translationText.OverrideFontSize)
                {
                    // Text takes whole sizes only, so the fraction is truncated, for example 35.7
                    // becomes 35.
                    textUnity.fontSize = (int)translationText.FontSize;
                }
            }
        }

        private void AddLanguagues()
        {
            // Fills the dictionary only once; entries added to Translations later are not picked
            // up.
            if (translationsDictionary.Count == 0)
            {
                int count = Translations.Count;
                for (int i = 0; i < count; i++)
                {
                    translationsDictionary.Add(Translations[i].Language, Translations[i]);
                }
            }
        }

        /// <summary>
        /// Used in EditorScript
        /// This sets the font size based on object default when game starts
        /// </summary>
        public void SetFontSize()
        {
            // Outside play mode the references are never cached, so the components are fetched
            // directly.
            if (!isPlaying) //If NOT playing, then set fontsize for current text translation
            {
                if (GetComponent<TextMeshProUGUI>() != null)
                {
                    GetComponent<TextMeshProUGUI>().fontSize = FontSizeStart;
                }
                if (GetComponent<Text>() != null)
                {
                    GetComponent<Text>().fontSize = (int)FontSizeStart;
                }
            }
            else
            {
                if (textMeshPro != null)
                {
                    textMeshPro.fontSize = FontSizeStart;
                }
                if (textUnity != null)
                {
                    textUnity.fontSize = (int)FontSizeStart;
                }
            }
        }

        /// <summary>
        /// Used in EditorScript
        /// This function sets the original fontSize when entering the game. From then on till they leave the game, it will be the same.
        /// </summary>
        public void SetStartFontSize()
        {

            if (GetComponent<TextMeshProUGUI>())
            {

                // When both components exist, the Text size read below overwrites this value.
                FontSizeStart = GetComponent<TextMeshProUGUI>().fontSize;

            }
            if (GetComponent<Text>())
            {

                FontSizeStart = GetComponent<Text>().fontSize;
            }
        }

        /// <summary>
        /// Used in EditorScript
        /// </summary>
        public void RefreshLanguageEditor(LanguageInput _language)
        {
            // Searches the list instead of the dictionary, which is only filled once play starts;
            // returns null for a missing language, so the next line then throws.
            TranslationText translationText = GetTranslationText(_language);
            string text = translationText.Text;

            if (Uppercase)
            {
                text = text.ToUpper();
            }
            else if (Lowercase)
            {
                text = text.ToLower();
            }

            // Prefers TextMeshPro; Text is written only when no TextMeshProUGUI is present.
            if (GetComponent<TextMeshProUGUI>())
            {
                GetComponent<TextMeshProUGUI>().text = text;
                if (translationText.OverrideFontSize)
                {
                    GetComponent<TextMeshProUGUI>().fontSize = translationText.FontSize;
                }
            }
            else if (GetComponent<Text>() != null)
            {
                GetComponent<Text>().text = text;
                if (translationText.OverrideFontSize)
                {
                    GetComponent<Text>().fontSize = (int)translationText.FontSize;
                }
            }
        }

        /// <summary>
        /// Used in EditorScript
        /// </summary>
        private TranslationText GetTranslationText(LanguageInput _language)
        {
            // Returns the first match; later duplicates for the same language are never seen.
            TranslationText translationText = null;
            for (int i = 0; i < Translations.Count; i++)
            {
                if (Translations[i].Language == _language)
                {
                    translationText = Translations[i];
                    break;
                }
            }
            return translationText;
        }
    }

    /// <summary>
    /// Holds all texts in all languages
    /// </summary>
    [System.Serializable]
    public class TranslationText
    {
        public LanguageInput Language;
        /// <summary>
        /// Shows the name of the language
        /// </summary>
        public string LanguageString = string.Empty;
        /// <summary>
        /// The text in this language
        /// </summary>
        public string Text = "Text";

        /// <summary>
        /// If given, overrides the scripts font size
        /// </summary>
        public bool OverrideFontSize;
        /// <summary>
        /// Font Size to set when changing language
        /// </summary>
        public float FontSize = 35;


        public TranslationText(LanguageInput _language)
        {
            Language = _language;
            // Stores the enum name, which is only a label for display.
            LanguageString = _language.ToString();
        }
    }


}
