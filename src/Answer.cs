/*
 * Wires the Button on the same GameObject so that each click passes this component's configured
 * answer index to the assigned ExamPart's SelectAnswer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    [RequireComponent(typeof(Button))]
    public class Answer : MonoBehaviour
    {
        [SerializeField] private ExamPart examPart;
        [SerializeField] private int selectedAnswer;

        private bool canAnswer;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(() => examPart.SelectAnswer(selectedAnswer));
        }
    }
}
