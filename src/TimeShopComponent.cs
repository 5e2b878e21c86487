using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    /// <summary>
    /// One entry of the time shop: prices, time and a buy button. Each Setup replaces the button's
    /// listener.
    /// </summary>
    public class TimeShopComponent : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textAnswersPrice;
        [SerializeField] private TextMeshProUGUI textMedalsPrice;
        [SerializeField] private TextMeshProUGUI textMedalKind;
        [SerializeField] private TextMeshProUGUI textTime;
        [SerializeField] private Button buttonBuy;

        /// <summary>
        /// Upgrade entry: answers and medals of one kind; the button hands that kind to _action.
        /// </summary>
        public void Setup(PassMedal _passMedal, int _answers, int _medals, float _time, Action<PassMedal> _action)
        {
            textAnswersPrice.text = _answers.ToString();
            textMedalsPrice.gameObject.SetActive(true);
            textMedalsPrice.text = _medals.ToString();
            textMedalKind.text = _passMedal.ToString();
            textTime.text = System.Math.Round(_time, 1) + "s";

            buttonBuy.onClick.RemoveAllListeners();
            buttonBuy.onClick.AddListener(() => _action(_passMedal));
        }

        /// <summary>
        /// Buy-time entry: answers only, so the medals text is hidden.
        /// </summary>
        public void Setup(int _price, float _time, Action _action)
        {
            textAnswersPrice.text = _price.ToString();
            textMedalsPrice.gameObject.SetActive(false);
            textTime.text = System.Math.Round(_time, 1) + "s";

            buttonBuy.onClick.RemoveAllListeners();
            buttonBuy.onClick.AddListener(() => _action());
        }
    }
}
