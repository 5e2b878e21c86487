/*
 * Connects one exam UI element to the Exam. Setup lays out a math assignment and remembers its
 * correct slot, and SelectAnswer reports whether the chosen slot matches.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    [RequireComponent(typeof(EquationPositioner))]
    public class ExamPart : MonoBehaviour
    {
        private EquationPositioner equationPositioner;

        [SerializeField]
        private Exam exam = default;

        Button button;
        int correctAnswerID;

        private void Awake()
        {
            equationPositioner = GetComponent<EquationPositioner>();
            button = GetComponent<Button>();
        }

        public void Setup(Assignment _assignment)
        {
            // The cast throws InvalidCastException for any Assignment that is not an
            // AssignmentMath. CorrectAnswerId is read afterwards because AssignmentMath's answer
            // getters overwrite it whenever they are called.
            equationPositioner.PositionAssignment((AssignmentMath)_assignment);

            correctAnswerID = _assignment.CorrectAnswerId;
        }

        public void SelectAnswer(int _selectedAnswerID)
        {
            exam.AnswerQuestion(correctAnswerID == _selectedAnswerID);
        }
    }
}
