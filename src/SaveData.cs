/*
 * Base for the saved records of curriculums, lectures and sections: an unlock flag, summed grades
 * and the calls that key, pass and score a record. Its virtual members default to zero, NotPassed
 * or doing nothing.
 */
using System;
using UnityEngine;

namespace SchoolProject
{
    [Serializable]
    public abstract class SaveData
    {
        public bool IsUnlocked;
        [SerializeField] protected int grades;

        public abstract string GetDictionaryID();
        public abstract bool IsPassed();
        public abstract void Pass(int _value, int _grade);
        public virtual float GetGPA() { return 0f; }
        public virtual void Pass(PassMedal _passMedal, int _grade, int _answers) { }
        public virtual PassMedal GetMedal() { return PassMedal.NotPassed; }
        public virtual int GetAswers() { return 0; }
    }
}
