/*
 * Keeps the player's currency: a points total, a spendable answer balance and bronze, silver and
 * gold medal counts, all serialized by Unity. AddToBank credits points and answers together and
 * adds one earned medal. The Shop methods add answers or medals on their own, and the Buy methods
 * take from the answer balance and the medal counters.
 */
using System;
using UnityEngine;

namespace SchoolProject
{
    [Serializable]
    public class Bank
    {
        //Extra stuff
        [SerializeField] private int pointsTotal;
        /// <summary>
        /// availableAnswers is what purchases spend, while pointsTotal only grows, through
        /// AddToBank.
        /// </summary>
        [SerializeField] private int availableAnswers;
        [SerializeField] private int medalsBronze;
        [SerializeField] private int medalsSilver;
        [SerializeField] private int medalsGold;

        //Price stuff
        private const int sectionPriceAnswers = 25;
        /// <summary>
        /// With sectionPriceAnswers this prices one section at 25 answers and 1 gold medal.
        /// </summary>
        private const int sectionPriceGold = 1;

        /// <summary>
        /// Development mode starts with 100 answers and 100 of each medal while pointsTotal stays
        /// 0; otherwise all counters start at 0.
        /// </summary>
        public Bank(bool _isDevelopmentMode)
        {
            if (_isDevelopmentMode)
            {
                availableAnswers = 100;
                medalsBronze = 100;
                medalsSilver = 100;
                medalsGold = 100;
            }
        }

        public int PointsTotal { get { return pointsTotal; } }
        public int AvailableAnswers { get { return availableAnswers; } }
        public int MedalsBronze { get { return medalsBronze; } }
        public int MedalsSilver { get { return medalsSilver; } }
        public int MedalsGold { get { return medalsGold; } }

        /// <summary>
        /// Example: 12 answers with Silver raise pointsTotal and availableAnswers by 12 and
        /// medalsSilver by one, while NotPassed credits the answers but no medal.
        /// </summary>
        public void AddToBank(int _answers, PassMedal _medal)
        {
            pointsTotal += _answers;
            availableAnswers += _answers;

            switch (_medal)
            {
                case PassMedal.Bronze:
                    medalsBronze++;
                    break;
                case PassMedal.Silver:
                    medalsSilver++;
                    break;
                case PassMedal.Gold:
                    medalsGold++;
                    break;
            }
        }

        /// <summary>
        /// Shop credits reach the spendable balance only, never pointsTotal.
        /// </summary>
        public void ShopAddToBankAnswers(int _answers)
        {
            availableAnswers += _answers;
        }

        public void ShopAddToBankMedalBronze(int _medal)
        {
            medalsBronze += _medal;
        }

        public void ShopAddToBankMedalSilver(int _medal)
        {
            medalsSilver += _medal;
        }

        public void ShopAddToBankMedalGold(int _medal)
        {
            medalsGold += _medal;
        }

        //BUY YO!
        public bool BuyTheme(Theme _theme)
        {
            if (_theme.IsBought)
                return false;
            if (availableAnswers >= _theme.RequiredAnswers)
            {
                // Example: with 30 answers and 3 silver medals, a silver theme costing 20 answers
                // and 2 medals leaves 10 answers and 1 silver medal.
                if (_theme.PassMedal == PassMedal.Bronze && medalsBronze >= _theme.Medals)
                {
                    availableAnswers = availableAnswers - _theme.RequiredAnswers;
                    medalsBronze -= _theme.Medals;
                    _theme.Buy();
                }
                else if (_theme.PassMedal == PassMedal.Silver && medalsSilver >= _theme.Medals)
                {
                    availableAnswers = availableAnswers - _theme.RequiredAnswers;
                    medalsSilver -= _theme.Medals;
                    _theme.Buy();
                }
                else if (_theme.PassMedal == PassMedal.Gold && medalsGold >= _theme.Medals)
                {
                    availableAnswers = availableAnswers - _theme.RequiredAnswers;
                    medalsGold -= _theme.Medals;
                    _theme.Buy();
                }

                // If no branch matched, because the medal counter was short or the theme's medal
                // kind is none of the three, nothing was spent.
                return _theme.IsBought;
            }
            return false;
        }

        //BUY YO!
        public void BuyTime(int _answers)
        {
            availableAnswers -= _answers;
        }

        //BUY YO!
        public void BuyTime(int _answers, int _medals, PassMedal _passMedals)
        {
            // Example: BuyTime(5, 2, Gold) removes 5 answers and 2 gold medals, and a medal kind
            // outside the three cases removes the answers only.
            availableAnswers -= _answers;
            switch (_passMedals)
            {
                case PassMedal.Bronze:
                    medalsBronze -= _medals;
                    break;
                case PassMedal.Silver:
                    medalsSilver -= _medals;
                    break;
                case PassMedal.Gold:
                    medalsGold -= _medals;
                    break;
            }
        }

        public bool BuySection()
        {
            // Example: exactly 25 answers and 1 gold pass both checks and leave 0 of each; if
            // either is short, neither balance changes.
            bool enoughAnswers = (availableAnswers - sectionPriceAnswers) >= 0;
            bool enoughGold = (medalsGold - sectionPriceGold) >= 0;

            if(enoughAnswers && enoughGold)
            {
                availableAnswers -= sectionPriceAnswers;
                medalsGold--;
                return true;
            }
            return false;
        }
    }
}
