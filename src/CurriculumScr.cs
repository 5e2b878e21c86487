/*
 * Asset that groups the lecture assets belonging to one curriculum type.
 */
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Curriculum_", menuName = "SchoolProject/Curriculum/Curriculum", order = 0)]
    public class CurriculumScr : ScriptableObject
    {
        public CurriculumType CurriculumType;

        public LectureScr[] Lectures;
    }
}
