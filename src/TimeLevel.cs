/*
 * Holds the fixed prices and gains of one time level, filled once by the constructor and read
 * through getters. The serialized fields let each level be saved inside TimeData's list.
 */
using System;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Saved copy of one TimeScriptable.
    /// </summary>
    [Serializable]
    public class TimeLevel
    {
        [SerializeField] private int singleUnitTimeAnswersPrice;
        [SerializeField] private float addSingleUnitTime;
        [SerializeField] private int upgradeLevelAnswers;
        [SerializeField] private int upgradeLevelMedals;
        [SerializeField] private int level;
        [SerializeField] private PassMedal passMedal;

        /// <summary>
        /// Arguments follow field order: the answer price of one time unit, the seconds it adds,
        /// the upgrade prices in answers and medals, then the level and its medal.
        /// </summary>
        public TimeLevel(int _price, float _addTime, int _upgradeAnswers, int _upgradeMedals, int _level, PassMedal _passMedal)
        {
            singleUnitTimeAnswersPrice = _price;
            addSingleUnitTime = _addTime;
            upgradeLevelAnswers = _upgradeAnswers;
            upgradeLevelMedals = _upgradeMedals;
            level = _level;
            passMedal = _passMedal;
        }

        public int SingleUnitTimeAnswersPrice { get { return singleUnitTimeAnswersPrice; } }
        public float AddSingleUnitTime { get { return addSingleUnitTime; } }
        public int UpgradeLevelAnswers { get { return upgradeLevelAnswers; } }
        public int UpgradeLevelMedals { get { return upgradeLevelMedals; } }
        public PassMedal PassMedal { get { return passMedal; } }
    }
}
