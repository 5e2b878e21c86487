/*
 * Records one lecture's progress for saving: the ids of its sections, which of them have been
 * passed and the sum of their grades. It exposes these through the SaveData interface for
 * completion checks and a grade average.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [Serializable]
    public class Lecture : SaveData
    {
        [SerializeField] private CurriculumType curriculumType;
        [SerializeField] private int id;
        [SerializeField] private bool isPassed;
        [SerializeField] private List<int> sections = new List<int>();
        [SerializeField] private List<int> sectionsPassed = new List<int>();

        public Lecture(CurriculumType _curriculumType, int _lectureID, bool _isUnlocked, SectionScr[] _sections)
        {
            this.curriculumType = _curriculumType;
            this.id = _lectureID;
            this.IsUnlocked = _isUnlocked;

            // Section ids are kept unique, so the count IsPassed compares against is the number of
            // distinct sections.
            int amount = _sections.Length;
            for (int i = 0; i < amount; i++)
                if (!sections.Contains(_sections[i].SectionID))
                    sections.Add(_sections[i].SectionID);
        }

        public int ID { get { return id; } }

        #region Interface
        public override string GetDictionaryID()
        {
            // Example: curriculum value 2 and lecture id 5 give the key "2-5", so equal lecture
            // ids in different curricula stay apart.
            return (int)curriculumType + "-" + id;
        }

        public override bool IsPassed()
        {
            // Counts are compared; Pass records each section once.
            return sections.Count == sectionsPassed.Count;
        }

        public override void Pass(int _sectionID, int _grade)
        {
            // A replayed section, such as a challenge, counts toward the lecture only once.
            if (sectionsPassed.Contains(_sectionID))
                return;
            sectionsPassed.Add(_sectionID);
            grades += _grade;
        }

        public override float GetGPA()
        {
            float gpa = 0f;
            // This is the average grade per distinct passed section: grades of 9 over 4 sections
            // give 2.25, and the result is 0 when none are passed.
            if (sectionsPassed.Count > 0)
                gpa = (float)grades / (float)sectionsPassed.Count;
            return (float)System.Math.Round(gpa, 2);
        }
        #endregion
    }
}
