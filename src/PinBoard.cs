/*
 * Drives the lecture board: each page shows one lecture, with its sections drawn on a fixed row of
 * sticky notes from saved progress. Paging moves currentPageLectures and redraws the notes.
 * Clicking an unlocked note sets currentSection and hands that section to the exam; clicking a
 * locked one offers a purchase. When the exam ends, ExamFinished records the result through the
 * save manager and unlocks the next section and, where the save reports the lecture passed, the
 * next lecture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
	public class PinBoard : Board
	{
		[SerializeField]
		private bool isDevelopmentBuild = false;

		[SerializeField]
		private StickyNote[] stickyNotes = new StickyNote[5];
		/// <summary>
		/// Overwritten with stickyNotes.Length in SetupSections before any loop uses it, so its
		/// start value has no effect.
		/// </summary>
		private int stickyNoteLength = 7;

		[SerializeField]
		private SaveManager saveManager = null;

		[SerializeField]
		private GameObject goLecturePackInfo = null;

		[Header("Buttons")]
		[SerializeField]
		private GameObject ButtonPageBack = null;

		[SerializeField]
		private GameObject ButtonPageNext = null;

		[SerializeField]
		private Exam exam = null;

		[SerializeField]
		private Text textCurrentLecture = null;
		private int currentLectureID;

		private SectionScr[] sections;

		/// <summary>
		/// currentSection must be set before StartGame, which reads it to pick the exam's section.
		/// </summary>
		public override void LoadSection(int _index)
		{
			currentSection = _index;
			Debug.Log("Section: " + _index + " Section name: " + GetSectionTitle(currentPageLectures, currentSection));
			StartGame();
		}

		public override void StartGame()
		{
			dynamicFunctions.SetActive(false);
			// The board hides itself only after the exam has been given the current lecture's
			// sections and the chosen index.
			exam.SetupExam(curriculum.Lectures[currentPageLectures].Sections, currentSection);
			gameObject.SetActive(false);
		}

		public void ShowBuySectionButton(int _index)
		{
			// Clearing old listeners means only the most recently clicked locked note can be
			// bought; otherwise each click would stack another purchase.
			buttonBuySection.onClick.RemoveAllListeners();
			buttonBuySection.onClick.AddListener(() => BuySection(_index));
			buttonBuySection.gameObject.SetActive(true);
		}

		private void BuySection(int sectionIndex)
		{
			// Nothing changes if the purchase fails. On success the section is unlocked,
			// curriculum and bank are saved, and the current page is redrawn so the note shows as
			// unlocked.
			if (saveManager.BuySection())
			{
				saveManager.UnlockSection(currentPageLectures, sectionIndex, currentCurriculumType);
				saveManager.SaveCurriculum();
				saveManager.SaveBank();
				SetupPageLectures(Page.Current);
				buttonBuySection.gameObject.SetActive(false);
			}
		}

		public override void SetupPageLectures(Page _page)
		{
			// Both arrows start hidden; Start and Current turn them back on as needed, while any
			// other page value leaves them hidden and draws nothing.
			ButtonPageBack.SetActive(false);
			ButtonPageNext.SetActive(false);

			switch (_page)
			{
				case Page.Start:
					currentPageLectures = 0;
					// The label is the 1-based page number, so index 0 shows "1".
					textCurrentLecture.text = "1";
					SetupSections(Curriculum.Lectures[currentPageLectures].Sections, Curriculum.Lectures[currentPageLectures].LectureID);
					EnableButtonsNextPage();
					EnableButtonsPreviousPage();
					break;

				case Page.Current:
					SetupSections(Curriculum.Lectures[currentPageLectures].Sections, Curriculum.Lectures[currentPageLectures].LectureID);
					EnableButtonsNextPage();
					EnableButtonsPreviousPage();
					textCurrentLecture.text = (currentPageLectures + 1).ToString();
					break;

				default:
					break;
			}
		}

		public void NextPage()
		{
			// Checks the page about to open (index + 1). Development builds skip the check;
			// otherwise a refused page shows the lecture pack panel and the index stays put.
			if (!isDevelopmentBuild && !saveManager.CanOpenNextPage(currentPageLectures + 1))
			{
				goLecturePackInfo.SetActive(true);
				return;
			}

			// No bounds check here: this relies on the next button being shown only when another
			// lecture exists.
			currentPageLectures++;
			textCurrentLecture.text = (currentPageLectures + 1).ToString();

			SetupSections(Curriculum.Lectures[currentPageLectures].Sections, Curriculum.Lectures[currentPageLectures].LectureID);

			EnableButtonsNextPage();
			EnableButtonsPreviousPage();
		}

		public void PreviousPage()
		{
			// Likewise relies on the back button being shown only while the index is at least 1.
			currentPageLectures--;

			SetupSections(Curriculum.Lectures[currentPageLectures].Sections, Curriculum.Lectures[currentPageLectures].LectureID);

			EnableButtonsNextPage();
			EnableButtonsPreviousPage();

			textCurrentLecture.text = (currentPageLectures + 1).ToString();
		}

		private void SetupSections(SectionScr[] _sections, int _lectureID)
		{
			// Hides any buy offer left over from the previous page.
			buttonBuySection.gameObject.SetActive(false);
			sections = _sections;
			currentLectureID = _lectureID;

			stickyNoteLength = stickyNotes.Length;

			// Each sticky note reads sections[i], so every lecture needs at least as many sections
			// as there are notes.
			for (int i = 0; i < stickyNoteLength; i++)
			{
				// Unlock state, medal and answer count are read for this lecture's ID and the
				// current curriculum type.
				stickyNotes[i].Setup(sections[i].SectionID, saveManager.IsSectionUnlocked(currentLectureID, sections[i].SectionID, currentCurriculumType), saveManager.GetSectionMedal(currentLectureID, sections[i].SectionID, currentCurriculumType), saveManager.GetSectionAnswers(currentLectureID, sections[i].SectionID, currentCurriculumType), sections[i].IsChallenge);
			}
		}

		private void EnableButtonsNextPage()
		{
			goLecturePackInfo.SetActive(false);

			// With 3 lectures, index 1 gives 3 > 2 and shows the button; index 2 hides it.
			if (Curriculum.Lectures.Length > currentPageLectures + 1)
			{
				ButtonPageNext.SetActive(true);
			}
			else
			{
				ButtonPageNext.SetActive(false);
			}
		}

		private void EnableButtonsPreviousPage()
		{
			goLecturePackInfo.SetActive(false);

			// Index 0 hides the back button; any index from 1 up shows it.
			if (currentPageLectures - 1 >= 0)
			{
				ButtonPageBack.SetActive(true);
			}
			else
			{
				ButtonPageBack.SetActive(false);
			}
		}

		public override void ExamFinished(bool _passed, float _answerPercentage, float _grade, int _correctAnswers, PassMedal _medal)
		{
			// SaveTime runs even when UnlockSection returned early without saving. A normal section
			// below its pass percentage is not recorded; a challenge always is.
			if (_passed || curriculum.Lectures[currentPageLectures].Sections[currentSection].IsChallenge)
			{
				UnlockSection(_answerPercentage, _grade, _correctAnswers, _medal);
			}
			saveManager.SaveTime();
		}

		private void UnlockSection(float _percentage, float _grade, int _correctAnswers, PassMedal _medal)
		{
			bool unlocked = false;

			// IDs come from the curriculum data, while the page and section indices are what
			// UnlockSection and the sticky notes use for position.
			int lectureID = curriculum.Lectures[currentPageLectures].LectureID;
			int sectionID = curriculum.Lectures[currentPageLectures].Sections[currentSection].SectionID;
			bool isChallenge = curriculum.Lectures[currentPageLectures].Sections[currentSection].IsChallenge;

			// && binds tighter than ||, so this is true when a normal section has not been passed
			// yet or the section is a challenge.
			if (!saveManager.IsSectionPassed(lectureID, sectionID, currentCurriculumType) && !isChallenge || isChallenge)
			{
				Debug.Log("_isChallenge " + isChallenge);
				unlocked = true;
				saveManager.SetSectionPassed(lectureID, sectionID, _percentage, (int)_grade, _correctAnswers, currentCurriculumType, _medal);

				if (curriculum.Lectures[currentPageLectures].Sections.Length > currentSection + 1 && !isChallenge)
				{
					// Opens the following section by index in the same lecture, unless this is the
					// last section.
					saveManager.UnlockSection(currentPageLectures, currentSection + 1, currentCurriculumType);
				}

				// Fires when the section after this one is the lecture's last, its challenge, e.g. 5
				// sections and currentSection 3 gives 5 - 1 == 3 + 1, so passing the last normal
				// section opens the next lecture's first section.
				if (curriculum.Lectures[currentPageLectures].Sections.Length - 1 == currentSection + 1 && !isChallenge)
				{
					saveManager.UnlockSection(currentPageLectures + 1, 0, currentCurriculumType);
				}
			}
			else  //don't save anything, because we wouldn't save higher anyway by only 1 answer since it was already saved
			{
				return;
			}

			// Once the save reports the whole lecture passed, the next lecture is unlocked by its
			// LectureID, if there is one.
			if (saveManager.IsLecturePassed(lectureID, currentCurriculumType) && !isChallenge)
			{
				Debug.Log("_lectureID " + lectureID + " currentCurriculumType " + currentCurriculumType);
				if (curriculum.Lectures.Length > currentPageLectures + 1)
				{
					saveManager.UnlockNextLecture(curriculum.Lectures[currentPageLectures + 1].LectureID, currentCurriculumType);
				}
			}

			if (unlocked)
			{
				// Persists the recorded result and any unlocks made above.
				saveManager.Save();
			}
		}
	}
}
