using CustomUtilities;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Saved banked time and the current time level (an index into levels).
    /// </summary>
    [Serializable]
    public class TimeData
    {
        [SerializeField] private float timeAvailable;
        [SerializeField] private int currentLevel;
        [SerializeField] private List<TimeLevel> levels;

        public TimeData(List<TimeLevel> _levels)
        {
            levels = _levels;
        }

        /// <summary>
        /// Banked seconds; TimeComponent spends them during an exam.
        /// </summary>
        public float TimeAvailable { get { return timeAvailable; } set { timeAvailable = value; } }
        public bool IsUpgraded { get { return currentLevel >= levels.Count - 1; } }

        public TimeLevel GetCurrentUpgradeLevel()
        {
            return levels[currentLevel];
        }

        /// <summary>
        /// Only valid while not IsUpgraded.
        /// </summary>
        public TimeLevel GetNextUpgradeLevel()
        {
            return levels[currentLevel + 1];
        }

        public int GetSingleUnitTimeAnswersPrice()
        {
            return levels[currentLevel].SingleUnitTimeAnswersPrice;
        }

        public float GetTimeBuy()
        {
            return levels[currentLevel].AddSingleUnitTime;
        }

        public int GetCurrentLevelUpgradePriceAnswers()
        {
            return levels[currentLevel].UpgradeLevelAnswers;
        }

        public int GetCurrentLevelUpgradePriceMedals()
        {
            return levels[currentLevel].UpgradeLevelMedals;
        }

        /// <summary>
        /// Adds one unit of time when _answers covers its price. The caller takes the payment.
        /// </summary>
        public bool BuyTime(int _answers)
        {
            if (_answers >= GetSingleUnitTimeAnswersPrice())
            {
                timeAvailable += GetTimeBuy();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves on to the next level when both prices are covered. The caller takes the payment.
        /// </summary>
        public bool BuyUpgrade(int _answers, int _medals)
        {
            if (IsUpgraded)
            {
                return false;
            }
            if (_answers >= GetCurrentLevelUpgradePriceAnswers() && _medals >= GetCurrentLevelUpgradePriceMedals())
            {
                currentLevel++;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes itself to the file SaveManager loads it from.
        /// </summary>
        public void Save()
        {
            SaveUtility.SaveData(Application.persistentDataPath, SaveManager.pathTimeData, this);
        }
    }
}
