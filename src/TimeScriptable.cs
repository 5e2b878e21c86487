using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// One time level: the price and time of one unit, and what moving on to the next level costs.
    /// </summary>
    [CreateAssetMenu(fileName = "Time_", menuName = "SchoolProject/Time/Level", order = 0)]
    public class TimeScriptable : ScriptableObject
    {
        public int SingleTimeUnitPrice;
        public float AddTime;
        public int UpgradeLevelAnswers;
        public int UpgradeLevelMedals;
        public int Level;
        public PassMedal PassMedal;
    }
}
