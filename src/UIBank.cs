/*
 * Hands out four editor-assigned TextMeshPro labels through get-only properties, so other code can
 * change what they show but cannot swap which label is used.
 */
using TMPro;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// The bank counters; SaveManager.UpdateBankUI writes their text.
    /// </summary>
    public class UIBank : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textMedalsAnswers;
        [SerializeField] private TextMeshProUGUI textMedalsBronze;
        [SerializeField] private TextMeshProUGUI textMedalsSilver;
        [SerializeField] private TextMeshProUGUI textMedalsGold;

        /// <summary>
        /// Each property returns its field as it stands; a label left unassigned in the inspector
        /// comes back as null.
        /// </summary>
        public TextMeshProUGUI TextMedalsAnswers { get { return textMedalsAnswers; } }
        public TextMeshProUGUI TextMedalsBronze { get { return textMedalsBronze; } }
        public TextMeshProUGUI TextMedalsSilver { get { return textMedalsSilver; } }
        public TextMeshProUGUI TextMedalsGold { get { return textMedalsGold; } }
    }
}
