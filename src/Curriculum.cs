/*
 * Tracks a curriculum's progress as a save record: the lecture ids it contains, the ids passed so
 * far and the summed grades, from which it reports completion and an average.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [Serializable]
    public class Curriculum : SaveData
    {
        public CurriculumType CurriculumType;

        [SerializeField] private List<int> lectures = new List<int>();
        [SerializeField] private List<int> lecturesPassed = new List<int>();

        public Curriculum(CurriculumType _curriculumType, LectureScr[] _lectures, bool _isUnlocked)
        {
            this.CurriculumType = _curriculumType;
            IsUnlocked = _isUnlocked;
            // Each lecture id is added once, even if the array repeats a lecture.
            int amount = _lectures.Length;
            for (int i = 0; i < amount; i++)
                if (!lectures.Contains(_lectures[i].LectureID))
                    lectures.Add(_lectures[i].LectureID);
        }

        #region Interface
        public override string GetDictionaryID()
        {
            // The key is the enum's number, the same key ParseJSONDictionary rebuilds after
            // loading.
            return ((int)CurriculumType).ToString();
        }

        public override bool IsPassed()
        {
            return lectures.Count == lecturesPassed.Count;
        }

        public override void Pass(int _lectureID, int _grade)
        {
            lecturesPassed.Add(_lectureID);
            grades += _grade;
        }

        public override float GetGPA()
        {
            float gpa = 0f;
            if(lecturesPassed.Count > 0)
                gpa = (float)grades / (float)lecturesPassed.Count;
            // Example: grades summing to 7 over 3 passed lectures give 2.333, rounded to 2.33;
            // with none passed the result is 0.
            return (float)System.Math.Round(gpa, 2);
        }
        #endregion
    }
}
