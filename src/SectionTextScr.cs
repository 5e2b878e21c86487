using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Section__", menuName = "SchoolProject/Curriculum/Sections/Text")]
    public class SectionTextScr : SectionScr
    {
        #region Interface
        /// <summary>
        /// With looping on, the count comes from LoopAssignmentCount, not the list size.
        /// </summary>
        public override int GetAssignmentCount()
        {
            if (LoopAssignment) return LoopAssignmentCount;
            return Assignments.Count;
        }

        public override Assignment GetAssignmentRandom()
        {
            return GetAssignment(UnityEngine.Random.Range(0, Assignments.Count));
        }

        /// <summary>
        /// Entries must be AssignmentScr or the cast throws. Looping does not reset the index here,
        /// so a LoopAssignmentCount above the list size makes GetAssignments go out of range.
        /// </summary>
        public override Assignment GetAssignment(int _index)
        {
            AssignmentScr assignment = (AssignmentScr)Assignments[_index];
            Assignment a;
            // With OverrideQuestions on, every assignment shows the section's translated question
            // instead of its own.
            if (OverrideQuestions)
                a = new Assignment(assignment.CurriculumType, GetQuestion(), assignment.GetAnswersListForTextAssignments(), assignment.CorrectAnswerID);
            else
                a = new Assignment(assignment.CurriculumType, assignment.GetQuestion(), assignment.GetAnswersListForTextAssignments(), assignment.CorrectAnswerID);
            return a;
        }

        public override List<Assignment> GetAssignments()
        {
            int count = GetAssignmentCount();
            List<Assignment> assertions = new List<Assignment>();
            for (int i = 0; i < count; i++)
                assertions.Add(GetAssignment(i));
            return assertions;
        }
        #endregion
    }
}
