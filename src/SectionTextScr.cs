/*
 * Turns a section's authored text assignments into Assignment objects, each with a question, an
 * answer list and the correct answer's id taken from the asset. Loop mode repeats the first entry
 * LoopAssignmentCount times.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Section__", menuName = "SchoolProject/Curriculum/Sections/Text")]
    public class SectionTextScr : SectionScr
    {
        #region Interface
        public override int GetAssignmentCount()
        {
            if (LoopAssignment) return LoopAssignmentCount;
            return Assignments.Count;
        }

        public override Assignment GetAssignmentRandom()
        {
            // Int Random.Range excludes the upper bound, so any authored entry can be picked.
            return GetAssignment(UnityEngine.Random.Range(0, Assignments.Count));
        }

        /// <summary>
        /// Entries must be AssignmentScr or the cast throws. In loop mode every call builds from the
        /// first authored assignment, so the index only counts repetitions.
        /// </summary>
        public override Assignment GetAssignment(int _index)
        {
            if (LoopAssignment)
                _index = 0;
            AssignmentScr assignment = (AssignmentScr)Assignments[_index];
            Assignment a;
            // Only the question is swapped for the section's translated one; the answers and the
            // correct id always come from the asset.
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
            // Assignments come out in authored order, or all from entry 0 in loop mode.
            for (int i = 0; i < count; i++)
                assertions.Add(GetAssignment(i));
            return assertions;
        }
        #endregion
    }
}
