/*
 * Serializable progress record for one lecture section, kept in SaveManager's section dictionary
 * under a "type-lecture-section" key. Its state sits in [SerializeField] private fields so
 * JsonUtility writes it. A pass records a medal and a grade; answers keep the best count for
 * challenges and the latest count otherwise.
 */
using System;
using UnityEngine;

namespace SchoolProject
{
    [Serializable]
    public class Section : SaveData
    {
        [SerializeField] private CurriculumType curriculumType;
        [SerializeField] private int lectureID;
        [SerializeField] private int id;
        [SerializeField] private bool isChallenge;
        [SerializeField] private int answers;
        [SerializeField] private PassMedal passMedal;

        /// <summary>
        /// A challenge section is always unlocked, whatever _isUnlocked says.
        /// </summary>
        public Section(CurriculumType _curriculumType, int _lectureID, int _sectionID, bool _isUnlocked, bool _isChallenge)
        {
            curriculumType = _curriculumType;
            lectureID = _lectureID;
            id = _sectionID;
            IsUnlocked = _isUnlocked;
            isChallenge = _isChallenge;
            if (isChallenge)
            {
                IsUnlocked = true;
            }
        }
        #region Getters and Setters
        public int ID { get { return id; } }
        public bool IsChallenge { get { return isChallenge; } }

        #endregion
        /// <summary>
        /// E.g. curriculum type value 1, lecture 4 and section 2 give "1-4-2", the key SaveManager
        /// builds for its lookups.
        /// </summary>
        public override string GetDictionaryID()
        {
            return (int)curriculumType + "-" + lectureID + "-" + id;
        }

        public override PassMedal GetMedal()
        {
            return passMedal;
        }

        public override bool IsPassed()
        {
            return passMedal != PassMedal.NotPassed;
        }
        /// <summary>
        /// Casts the int to PassMedal and leaves answers unchanged.
        /// </summary>
        public override void Pass(int _passMedal, int _grade)
        {
            passMedal = (PassMedal)_passMedal;
            grades = _grade;
        }
        /// <summary>
        /// A challenge keeps its highest count: with 7 stored, passing with 5 keeps 7. Other
        /// sections take the latest count, so 5 replaces 7.
        /// </summary>
        public override void Pass(PassMedal _passMedal, int _grade, int _answers)
        {
            passMedal = _passMedal;
            grades = _grade;
            if (isChallenge)
            {
                if (_answers > answers)
                {
                    answers = _answers;
                }
            }
            else
            {
                answers = _answers;
            }
        }
        /// <summary>
        /// Returns the last recorded grade, not an average.
        /// </summary>
        public override float GetGPA()
        {
            return grades;
        }
        public override int GetAswers()
        {
            return answers;
        }
    }
}
