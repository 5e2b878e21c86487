using SchoolProject.Math;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// A question with an optional answer list. CorrectAnswerId indexes Answers in the order they
    /// are presented.
    /// </summary>
    public class Assignment
    {
        public CurriculumType CurriculumType { get; protected set; }
        public string Question { get; protected set; }

        /// <summary>
        /// Stores Text in the order presented, not the order they were created to reduce changes of AnswerButtons and their actual answers not linking up
        /// Use this for storing values in the order they will be ordered in instead of using AssignmentAnswer. For example: Gameplay UI
        /// </summary>
        public List<string> Answers { get; protected set; }
        public int CorrectAnswerId { get; protected set; }

        /// <summary>
        /// This constructor leaves CurriculumType at its default and Answers null. Answers must be
        /// filled before the assignment is displayed.
        /// </summary>
        public Assignment(string _question)
        {
            Question = _question;
        }

        public Assignment(CurriculumType _curriculumType, string _question, List<string> _answers, int _correctAnswer)
        {
            CurriculumType = _curriculumType;

            Question = _question;
            Answers = _answers;
            CorrectAnswerId = _correctAnswer;
        }

        public Assignment(CurriculumType _curriculumType, string _question)
        {
            CurriculumType = _curriculumType;

            Question = _question;
        }

        /// <summary>
        /// AssignmentMath overrides this; plain assignments report false.
        /// </summary>
        public virtual bool IsEquationAssignment()
        {
            return false;
        }
    }
}
