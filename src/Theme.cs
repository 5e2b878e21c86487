/*
 * Holds a theme's saved price and purchase state, all set by the constructor. Afterwards only Buy
 * changes anything, and the private serialized fields let the save system write the values while
 * other code reads them through getters.
 */
using System;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Saved state of one theme: its price and whether it is bought.
    /// </summary>
    [Serializable]
    public class Theme
    {
        [SerializeField] private string id;
        [SerializeField] private int medals;
        [SerializeField] private int requiredAnswers;
        [SerializeField] private PassMedal passMedal;
        [SerializeField] private bool isBought;

        public Theme(string _id, int _medals, int _requiredAnswers, PassMedal _passMedal, bool _isBought)
        {
            id = _id;
            medals = _medals;
            requiredAnswers = _requiredAnswers;
            passMedal = _passMedal;
            isBought = _isBought;
        }

        public string ID { get { return id; } }
        public int Medals { get { return medals; } }
        public int RequiredAnswers { get { return requiredAnswers; } }
        public PassMedal PassMedal { get { return passMedal; } }
        public bool IsBought { get { return isBought; } }

        /// <summary>
        /// One-way: nothing here clears isBought, and Buy neither checks nor takes Medals or
        /// RequiredAnswers.
        /// </summary>
        public void Buy()
        {
            isBought = true;
        }
    }
}
