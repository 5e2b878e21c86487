/*
 * Runs one exam session for a chosen section. SetupExam resets the counters and starts the first
 * assignment. Each AnswerQuestion call records the result and advances through NextAssignment, and
 * once the index passes the section's assignment count, QuitCurrentExam grades the session.
 * ExamFinished turns the score into a percentage, a grade and a medal, and SubmitExam shows the
 * trophy icons and reports to the pin board. Assignments come in fixed or random order depending
 * on section settings and always go to the first ExamPart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    public class Exam : MonoBehaviour
    {
        [Header("References")]
        [SerializeField]
        private PinBoard pinBoard = default;

        private SectionScr[] sections;

        [SerializeField]
        private ExamPart[] examParts;

        [SerializeField]
        private QuestionScript questionScript = default;

        [SerializeField]
        private ProgressBar progressBar = default;

        [SerializeField]
        private GameObject backgroundFunctions = default;

        private int assignmentCount;
        /// <summary>
        /// Both indices start at -1; NextAssignment increments before use, so the first assignment
        /// loaded is index 0.
        /// </summary>
        private int currentSection = -1;
        private int currentAssignmentIndex = -1;
        private int correctAnswers;
        /// <summary>
        /// Raised by AnswerQuestion before it advances and lowered again at the start of
        /// NextAssignment, so each accepted answer moves on by exactly one assignment.
        /// </summary>
        private bool isAnsweringQuestion;
        private int grade;
        private int answerPercentage;
        private bool isPassed;

        [Header("UI")]
        [SerializeField]
        private GameObject uIGameplay = default;

        private float assignmentTime;
        private bool countdownStarted;

        public bool IsExamActive { get; private set; }

        [Header("UI Exam Done")]

        [Tooltip("Text field for assignment section UI grade")]
        [SerializeField]
        private GameObject uIEndGame = default;

        [Tooltip("Button to restart the game. Toggled off when a level is passed")]
        [SerializeField]
        private GameObject buttonRestart = default;

        [Tooltip("Explains that challenge can be played over and over again to collect points")]
        [SerializeField]
        private GameObject textChallengeExplanation = default;

        [Tooltip("Text field for assignment section UI assignment count")]
        [SerializeField]
        private TextMeshProUGUI textCorrectAnswers = default;

        [Tooltip("Text field for assignment section UI percentage")]
        [SerializeField]
        private TextMeshProUGUI textQuestionCount = default;

        [Header("Trophies")]
        [SerializeField]
        private GameObject iconPassedBronze = default;

        [SerializeField]
        private GameObject iconPassedSilver = default;

        [SerializeField]
        private GameObject iconPassedGold = default;

        public void CloseExam()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The section, count and progress bar must be set before NextAssignment, which reads them
        /// to load the first assignment.
        /// </summary>
        public void SetupExam(SectionScr[] _sections, int _currentSection)
        {
            gameObject.SetActive(true);
            currentAssignmentIndex = -1;
            correctAnswers = 0;
            currentSection = _currentSection;
            sections = _sections;
            assignmentCount = sections[_currentSection].GetAssignmentCount();
            assignmentTime = sections[currentSection].AssignmentTime;
            uIGameplay.SetActive(true);
            uIEndGame.SetActive(false);
            progressBar.SetQuestions(assignmentCount);
            NextAssignment();
        }

        private void NextAssignment()
        {
            currentAssignmentIndex++;
            isAnsweringQuestion = false;
            IsExamActive = true;

            // Example: with 5 assignments, indices 0 to 4 load a question and index 5 ends the
            // exam. The progress bar shows the 1-based question number.
            if (assignmentCount > currentAssignmentIndex)
            {
                LoadAssignment();
                questionScript.EnableMovement(sections[currentSection].AssignmentTime);
                progressBar.Reset(true, currentAssignmentIndex + 1, correctAnswers);
            }
            else
            {
                QuitCurrentExam();
            }
        }

        /// <summary>
        /// Public, so the exam can be ended early. Unanswered assignments still count in
        /// assignmentCount and lower the percentage.
        /// </summary>
        public void QuitCurrentExam()
        {
            ExamFinished();
            questionScript.DisableMovement();
            progressBar.Reset(false, 0, correctAnswers);
            uIGameplay.SetActive(false);
            uIEndGame.SetActive(true);
            backgroundFunctions.SetActive(true);
        }

        private void LoadAssignment()
        {
            Assignment assignment;

            if (sections[currentSection].LoopAssignment)
            {
                if (sections[currentSection].IsChallenge)
                {
                    // Challenge sections draw from a random section instead. The integer
                    // Random.Range excludes its upper bound, so with 4 sections only indices 0 to
                    // 2 are drawn.
                    int randomSection = Random.Range(0, sections.Length - 1);
                    assignment = sections[randomSection].GetAssignmentRandom();
                }
                else
                {
                    assignment = sections[currentSection].GetAssignmentRandom();
                }
            }
            else
            {
                // Fixed order follows the running assignment index directly.
                assignment = sections[currentSection].GetAssignment(currentAssignmentIndex);
            }

            // Only the first ExamPart is ever set up.
            examParts[0].Setup(assignment);
        }

        public void AnswerQuestion(bool _isAnswerCorrect)
        {
            if (!isAnsweringQuestion)
            {
                isAnsweringQuestion = true;

                // Correct and incorrect answers both advance; only the counter differs.
                if (_isAnswerCorrect)
                {
                    correctAnswers++;
                    NextAssignment();
                }
                else
                {
                    NextAssignment();
                }
            }
        }

        private void ExamFinished()
        {
            IsExamActive = false;
            // The percentage is truncated toward zero: 7 correct out of 9 is 77.7, stored as 77.
            answerPercentage = (int)((float)correctAnswers / assignmentCount * 100);
            isPassed = answerPercentage >= sections[currentSection].PassPercentage;
            grade = (int)Grader.GetGrade(answerPercentage);

            textCorrectAnswers.text = correctAnswers.ToString();
            textQuestionCount.text = assignmentCount.ToString();

            // Medals depend only on the number of mistakes, not on PassPercentage: none gives
            // gold, one gives silver, two give bronze, and more give no medal. Example: 8 of 10
            // correct earns bronze whatever the pass mark.
            if (assignmentCount == correctAnswers)
            {
                // Perfect score
                SubmitExam(_bronze: false, _silver: false, _gold: true, PassMedal.Gold, sections[currentSection].IsChallenge);
            }
            else if (assignmentCount - 1 == correctAnswers)
            {
                // 1 incorrectly answered question
                SubmitExam(_bronze: false, _silver: true, _gold: false, PassMedal.Silver, sections[currentSection].IsChallenge);
            }
            else if (assignmentCount - 2 == correctAnswers)
            {
                // 2 incorrectly answered question
                SubmitExam(_bronze: true, _silver: false, _gold: false, PassMedal.Bronze, sections[currentSection].IsChallenge);
            }
            else
            {
                //// Level not passed
                SubmitExam(_bronze: false, _silver: false, _gold: false, PassMedal.NotPassed, sections[currentSection].IsChallenge);
            }
        }

        /// <summary>
        /// Outside challenges, a result is reported to the pin board only when a medal was earned,
        /// and the restart button appears only when none was. Challenge results are always reported
        /// and can always be restarted.
        /// </summary>
        private void SubmitExam(bool _bronze, bool _silver, bool _gold, PassMedal _medal, bool _isChallenge)
        {
            iconPassedBronze.SetActive(_bronze);
            iconPassedSilver.SetActive(_silver);
            iconPassedGold.SetActive(_gold);

            if (!_isChallenge)
            {
                if (!_bronze && !_silver && !_gold)
                {
                    buttonRestart.SetActive(true);
                }
                else
                {
                    pinBoard.ExamFinished(isPassed, answerPercentage, grade, correctAnswers, _medal);
                    buttonRestart.SetActive(false);
                }

                textChallengeExplanation.SetActive(false);
            }
            else
            {
                textChallengeExplanation.SetActive(true);
                buttonRestart.SetActive(true);
                pinBoard.ExamFinished(isPassed, answerPercentage, grade, correctAnswers, _medal);
            }
        }
    }
}
