/*
 * One section's button on the lecture board. Awake shows the locked icon and wires the click. The
 * board calls Setup to store the section's ID and unlock state and to show the answer count with
 * exactly one status icon. A click loads the section if it is unlocked, and otherwise asks the
 * board to offer it for sale.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace SchoolProject
{
	[RequireComponent(typeof(Button))]
	public class StickyNote : MonoBehaviour
	{
		[SerializeField]
		private PinBoard board = null;

		[Header("UI")]
		[SerializeField]
		private GameObject iconLocked;

		[SerializeField]
		private GameObject iconUnlocked;

		[SerializeField]
		private GameObject iconPassedGold;

		[SerializeField]
		private GameObject iconPassedSilver;

		[SerializeField]
		private GameObject iconPassedBronze;

		[SerializeField]
		private TextMeshProUGUI textAnswers = null;

		private int id;
		private PassMedal medal;
		private bool isUnlocked;
		private bool isEmpty;

		private void Awake()
		{
			// Shows locked until the board calls Setup.
			ToggleIcons(true, false, false, false, false);
			GetComponent<Button>().onClick.AddListener(Load);
		}

		private void Load()
		{
			if (isUnlocked)
			{
				board.LoadSection(id);
			}
			else
			{
				board.ShowBuySectionButton(id);
			}
		}

		public void Setup(int _id, bool _isUnlocked, PassMedal _medal, int _answers, bool _isChallenge)
		{
			id = _id;
			isUnlocked = _isUnlocked;
			medal = _medal;
			textAnswers.text = _answers.ToString();

			// Medals are checked first, so a passed section shows its medal whatever its unlock
			// state; an unlocked challenge with no medal still shows the locked icon.
			if (medal == PassMedal.Gold)
			{
				ToggleIcons(false, false, false, false, true);
			}
			else if (medal == PassMedal.Silver)
			{
				ToggleIcons(false, false, false, true, false);
			}
			else if (medal == PassMedal.Bronze)
			{
				ToggleIcons(false, false, true, false, false);
			}
			else if (isUnlocked && !_isChallenge)
			{
				ToggleIcons(false, true, false, false, false);
			}
			else
			{
				ToggleIcons(true, false, false, false, false);
			}
		}

		private void ToggleIcons(bool _locked, bool _unlocked, bool _bronze, bool _silver, bool _gold)
		{
			iconLocked.SetActive(_locked);
			iconUnlocked.SetActive(_unlocked);
			iconPassedBronze.SetActive(_bronze);
			iconPassedSilver.SetActive(_silver);
			iconPassedGold.SetActive(_gold);
		}
	}
}
