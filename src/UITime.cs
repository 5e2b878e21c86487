using System;
using TMPro;
using UnityEngine;

namespace SchoolProject
{
    public class UITime : MonoBehaviour
    {
        private TimeData timeData;
        private SaveManager saveManager;

        [SerializeField] private TimeShopComponent componentUpgradeLevel;
        [SerializeField] private TimeShopComponent componentBuyTime;
        [SerializeField] private TextMeshProUGUI textTotalTimeAvailable;

        public void Setup(TimeData _timeData, SaveManager _saveManager)
        {
            timeData = _timeData;
            saveManager = _saveManager;

            SetupUpgradeComponent();
            SetupTimeComponent();
            // Rounded to one decimal for display, for example 12.34 shows as "12.3s".
            textTotalTimeAvailable.text = System.Math.Round(timeData.TimeAvailable, 1) + "s";
        }

        private void OnEnable()
        {
            // Relies on Setup having run; if the object is enabled first, timeData is null and
            // this throws.
            textTotalTimeAvailable.text = System.Math.Round(timeData.TimeAvailable, 1) + "s";
        }

        /// <summary>
        /// Check if the player is max upgraded. He/shHE will hide upgrade if that is the case
        /// </summary>
        private void SetupUpgradeComponent()
        {
            //Can't upgrade more
            if (timeData.IsUpgraded)
            {
                componentUpgradeLevel.gameObject.SetActive(false);
            }
            else
            {
                TimeLevel level = timeData.GetCurrentUpgradeLevel();
                // Shows the price of the current level but the time gained from the next one.
                componentUpgradeLevel.Setup(level.PassMedal, level.UpgradeLevelAnswers, level.UpgradeLevelMedals, timeData.GetNextUpgradeLevel().AddSingleUnitTime, BuyUpgrade);
            }
        }

        /// <summary>
        /// Setups BuyTime depending on the current upgrades acquired
        /// </summary>
        private void SetupTimeComponent()
        {
            componentBuyTime.Setup(timeData.GetSingleUnitTimeAnswersPrice(), timeData.GetTimeBuy(), BuyTime);
        }

        /// <summary>
        /// Upgrades the players max time
        /// </summary>
        public void BuyUpgrade(PassMedal _passMedal)
        {
            // Prices are read before the purchase, because BuyUpgrade moves timeData to the next
            // level and the prices change with it.
            int priceAnswers = timeData.GetCurrentLevelUpgradePriceAnswers();
            int priceMedals = timeData.GetCurrentLevelUpgradePriceMedals();

            Debug.Log("_passMedal " + _passMedal);
            if (timeData.BuyUpgrade(saveManager.BankGetPoints(), saveManager.BankGetMedals(_passMedal)))
            {

                //Can't upgrade more
                if (timeData.IsUpgraded)
                {
                    componentUpgradeLevel.gameObject.SetActive(false);
                }
                else
                {
                    TimeLevel level = timeData.GetCurrentUpgradeLevel();
                    componentUpgradeLevel.Setup(level.PassMedal, level.UpgradeLevelAnswers, level.UpgradeLevelMedals, timeData.GetNextUpgradeLevel().AddSingleUnitTime, BuyUpgrade);
                }

                //Can't buy more time till later upgrade
                componentBuyTime.Setup(timeData.GetSingleUnitTimeAnswersPrice(), timeData.GetTimeBuy(), BuyTime);

                //INSTANTLY save the time upgrade in case of game close
                timeData.Save();

                //INSTANTLY save the new bank amount in case of game close
                saveManager.BuyTime(priceAnswers, priceMedals, _passMedal);
                saveManager.SaveBank();
            }
        }

        public void BuyTime()
        {
            // Price captured before BuyTime in case the purchase changes it.
            int price = timeData.GetSingleUnitTimeAnswersPrice();

            if (timeData.BuyTime(saveManager.BankGetPoints()))
            {
                textTotalTimeAvailable.text = System.Math.Round(timeData.TimeAvailable, 1) + "s";

                //INSTANTLY save the time upgrade in case of game close
                timeData.Save();

                //INSTANTLY save the new bank amount in case of game close
                saveManager.BuyTime(price);
                saveManager.SaveBank();
            }
        }
    }
}
