using SchoolProject.Languages;
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{

    /// <summary>
    /// Container - Brings together all necessary fields and methods used by all boards, to reduce code
    /// </summary>
    public abstract class Board : MonoBehaviour
    {
        [Header("Functions Background")]
        [SerializeField] protected GameObject dynamicFunctions;

        [Header("ADs")]
        [SerializeField] protected ADManager adManager;
        [Tooltip("Shown to player if they click on a locked exam")]
        [SerializeField] protected Button buttonBuySection;

        [Header("Lecture SO")]
        [Tooltip("All lectures for this curriculum")]
        [SerializeField] protected CurriculumScr curriculum;

        //Since they can change at any time, not a const
        protected int currentCurriculumType;

        //Start at -1 to avoid index out of bounds when checking value
        protected int currentPageLectures = -1;
        /// <summary>
        /// -1 means no section is open yet, so GetAssignmentTime would throw before LoadSection
        /// sets it.
        /// </summary>
        protected int currentSection = -1;

        public CurriculumScr Curriculum { get { return curriculum; } }

        /// <summary>
        /// Opens the board so the player can play the game
        /// </summary>
        public void OpenBoard()
        {
            gameObject.SetActive(true);
            dynamicFunctions.SetActive(true);

            // -1 means the board has not been set up yet, so the first opening starts from the
            // first page.
            if (currentPageLectures == -1)//If its the first time
            {
                SetupPageLectures(Page.Start);
            }
            else //Else, it has to be currentPageLectures
            {
                SetupPageLectures(Page.Current);
            }

            // Called on every board opening; PlayAD itself decides whether an ad is shown.
            adManager.PlayAD(); //Shows an ad, if possible. Private method checks if player has bought GDPR to get rid of ADs

        }

        /// <summary>
        /// Closes the board, when player is done using it
        /// </summary>
        public void CloseBoard()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets up the curriculum. SHOULD ONLY CHANGE when entering the game, not a fan of it but has to for now
        /// </summary>
        /// <param name="_curriculum"></param>
        public void SetupCurriculum(CurriculumScr _curriculum)
        {
            curriculum = _curriculum;
            // Stored as an int copy, so a later change to the curriculum's type does not show up
            // here.
            currentCurriculumType = (int)_curriculum.CurriculumType;
        }

        /// <summary>
        /// Returns the name of the lecture
        /// </summary>
        protected string GetLectureName(int _lecture)
        {
            // The language's enum value is used as the list index, so its order must match the
            // Translations list; a missing language throws here, unlike GetSectionTitle.
            return curriculum.Lectures[_lecture].Translations[(int)LanguageManager.GetLanguage()].Title;
        }

        /// <summary>
        /// returns the name of the current section for the current lecture
        /// </summary>
        protected string GetSectionTitle(int _lecture, int _section)

        {
            //In case new languages are added to the enum but not to the SO lectures, default to english
            if ((int)LanguageManager.GetLanguage() < curriculum.Lectures[_lecture].Sections[_section].Translations.Count)
            {
                return curriculum.Lectures[_lecture].Sections[_section].Translations[(int)LanguageManager.GetLanguage()].Title;
            }

            // Falls back to index 0 when the language enum has more values than this section has
            // translations.
            return curriculum.Lectures[_lecture].Sections[_section].Translations[0].Title;
        }

        /// <summary>
        /// Returns the description of the section for the current lecture
        /// </summary>
        protected string GetSectionDescription(int _lecture, int _section)
        {
            // No fallback here: an index past the translation list throws.
            return curriculum.Lectures[_lecture].Sections[_section].Translations[(int)LanguageManager.GetLanguage()].Description;
        }

        /// <summary>
        /// Returns the pass text of the section for the current lecture
        /// </summary>
        protected string GetSectionPass(int _lecture, int _section)
        {
            // No fallback here either; the translation list must cover every language.
            return curriculum.Lectures[_lecture].Sections[_section].Translations[(int)LanguageManager.GetLanguage()].SectionPass;
        }

        /// <summary>
        /// Returns the length of the mini board used when playing a section
        /// </summary>
        protected float GetAssignmentTime()
        {
            return curriculum.Lectures[currentPageLectures].Sections[currentSection].AssignmentTime;
        }


        /// <summary>
        /// Opens up UI Page depending on the Page input
        /// </summary>
        /// <param name="_page"></param>
        public abstract void SetupPageLectures(Page _page);

        /// <summary>
        /// Starts the timer and board
        /// </summary>
        public abstract void StartGame();

        /// <summary>
        /// Loads a specific section. actually public and can be used for by others, but only meant for ExamManager
        /// </summary>
        /// <param name="_index"></param>
        public abstract void LoadSection(int _index);

        /// <summary>
        /// Triggered from the Exam.cs -> ShowResult(bool)
        /// </summary>
        /// <param name="_passed"></param>
        /// <param name="_answerPercentage"></param>
        /// <param name="_grade"></param>
        public abstract void ExamFinished(bool _passed, float _answerPercentage, float _grade, int _correctAnswers, PassMedal _medal);
    }
}
