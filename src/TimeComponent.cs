using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Sets the falling question's pace: normal (1), or slowed (2) while an exam is active and
    /// banked time is left, which it spends frame by frame.
    /// </summary>
    public class TimeComponent : MonoBehaviour
    {
        private const float normalPace = 1f;
        private const float slowPace = 2f;

        [SerializeField] private Exam exam;
        [SerializeField] private QuestionScript questionScript;

        private TimeData timeData;

        public void Setup(TimeData _timeData)
        {
            timeData = _timeData;
            // QuestionScript's pace starts at 0, which ends every question on its first frame.
            questionScript.SlowDownTime = normalPace;
        }

        private void Update()
        {
            if (timeData != null && exam.IsExamActive && timeData.TimeAvailable > 0)
            {
                questionScript.SlowDownTime = slowPace;
                // Spent time is saved by PinBoard.ExamFinished through SaveManager.SaveTime.
                timeData.TimeAvailable = System.Math.Max(0f, timeData.TimeAvailable - Time.deltaTime);
            }
            else
            {
                questionScript.SlowDownTime = normalPace;
            }
        }
    }
}
