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
        private bool isSpending;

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
                timeData.TimeAvailable = System.Math.Max(0f, timeData.TimeAvailable - Time.deltaTime);
                isSpending = true;
            }
            else
            {
                questionScript.SlowDownTime = normalPace;
                // What an exam spent is saved once it ends, with a medal or without.
                if (isSpending && !exam.IsExamActive)
                {
                    isSpending = false;
                    timeData.Save();
                }
            }
        }
    }
}
