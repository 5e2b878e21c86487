/*
 * Holds all player progress in memory and moves it between the game's components and the save
 * files. Awake builds default objects from the serialized scriptable lists, then queues one
 * SaveUtility.LoadData read per save type. Missing files are created from those defaults, so the
 * defaults must be built before the reads are queued. Update polls the queue through Load, which
 * decodes finished reads, swaps in parsed data or keeps the defaults, and hands the results to UI
 * components. Once the queue empties, Load opens the main menu and sets up GDPR and ads, after
 * which the public methods read and change state and the Save methods write single files back.
 */
using CustomUtilities;
using System.Collections.Generic;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Advertisements;

namespace SchoolProject
{
    public class SaveManager : MonoBehaviour
    {
        /// <summary>
        /// When set, Awake builds the bank with true and shows the development label, every section
        /// starts unlocked, and every theme gets true as its fifth constructor argument.
        /// </summary>
        [Header("Development Build")]
        [SerializeField] bool isDevelopmentBuild;
        [SerializeField] GameObject textDevelopmentBuild;
        [Header("ADs")]
        [SerializeField] ADManager adManager;
        [Header("Basic")]
        [SerializeField] EquationPositioner equationPositioner;
        [SerializeField] UIMainMenu uiMainMenu;
        [Header("IAP")]
        [Tooltip("Button used to return to Main Menu from Shop Menu")]
        [SerializeField] GameObject buttonMainMenuFromShop;

        /// <summary>
        /// Set only after Awake's setup completes, and checked by Update.
        /// </summary>
        private bool isInitialized = false;

        //Stuff to load and where
        private Dictionary<SaveType, WWW> currentlyLoading = new Dictionary<SaveType, WWW>();

        //Tab0. Curriculum
        [Header("Curriculum")]
        [SerializeField] private List<CurriculumScr> curriculumSO = new List<CurriculumScr>();
        /// <summary>
        /// The object written to pathCurriculumProgress; the three dictionaries below are handed to
        /// it through SetupForSaving before each write.
        /// </summary>
        private Curriculums curriculums = new Curriculums();
        /// <summary>
        /// Lecture lookups use keys of the form "type-lecture", and section lookups use
        /// "type-lecture-section", e.g. "1-4-2".
        /// </summary>
        private Dictionary<string, SaveData> curriculumDictionary = new Dictionary<string, SaveData>();
        private Dictionary<string, SaveData> lectureDictionary = new Dictionary<string, SaveData>();
        private Dictionary<string, SaveData> sectionDictionary = new Dictionary<string, SaveData>();
        /// <summary>
        /// Each save type has its own file name under Application.persistentDataPath. The .data
        /// extension is what makes GetCleanPath treat the last segment as a file.
        /// </summary>
        private const string pathCurriculumProgress = "unityBuiltInExtra_0.data";

        //Tab1. Bank
        [Header("Bank")]
        [SerializeField] UIBank uIBank;
        /// <summary>
        /// Built in Awake rather than here because its constructor takes the development flag.
        /// </summary>
        private Bank bank;
        private const string pathBank = "unityBuiltInExtra_1.data";

        //Tab2. Settings
        [Header("Settings")]
        [SerializeField] UISettings uISettings;
        private SettingsData settingsData = new SettingsData();
        private const string pathSettings = "unityBuiltInExtra_2.data";

        //Tab3. LevelPack
        [Header("Level Pack")]
        [SerializeField] LevelPackComponent levelPackComponent;
        /// <summary>
        /// Built in Awake from the level pack component's LecturePassMin.
        /// </summary>
        private LevelPackData levelPackData;
        public const string pathLevelPack = "unityBuiltInExtra_3.data";

        //Tab4. Time
        private TimeData timeData;
        public const string pathTimeData = "unityBuiltInExtra_4.data";
        [Header("Time")]
        [SerializeField] TimeComponent timeComponent;
        [SerializeField] UITime uITime;
        [SerializeField]
        private List<TimeScriptable> timeScriptableList = new List<TimeScriptable>();

        //Tab5. Themes
        [Header("Themes")]
        [SerializeField] UIThemes uIThemes;
        /// <summary>
        /// Holds the current theme ID and the record written to pathThemes; themesDictionary is
        /// passed into it through SetupForSaving.
        /// </summary>
        private Themes themes = new Themes();
        private Dictionary<string, Theme> themesDictionary = new Dictionary<string, Theme>();
        [SerializeField] List<ThemeScriptable> themesSO = new List<ThemeScriptable>();
        public List<ThemeScriptable> ThemesSO { get { return themesSO; } }

        private Theme currentTheme;
        private const string pathThemes = "unityBuiltInExtra_5.data";

        //Tab6. GDPR
        private GDPRData gdprData = new GDPRData();
        private const string pathGDPR = "unityBuiltInExtra_6.data";
        [SerializeField] Privacy gDPRForm;

        #region Checks and Initiailze
        /// <summary>
        /// The order matters here: the defaults built first are what LoadData writes for any
        /// missing file.
        /// </summary>
        private void Awake()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Answers every OnTextGetTheme event with the current theme ID.
            EventManager.OnTextGetTheme += OnTextGetTheme;

            if (isDevelopmentBuild)
            {
                bank = new Bank(true);
                textDevelopmentBuild.SetActive(true);
            }
            else
            {
                bank = new Bank(false);
                textDevelopmentBuild.SetActive(false);
            }

            AddCurriculumToDictionaries();
            AddThemesToDictionary();
            CreateLevelPack();
            CreateTimeData();

            isInitialized = true;
            // Enables Update so it can poll the reads queued below.
            enabled = true;

            // Each save type is added once; Load removes it after its read has been applied.
            currentlyLoading.Add(SaveType.Settings, SaveUtility.LoadData(pathSettings, settingsData));
            currentlyLoading.Add(SaveType.Themes, SaveUtility.LoadData(pathThemes, themes));
            currentlyLoading.Add(SaveType.Curriculum, SaveUtility.LoadData(pathCurriculumProgress, curriculums));
            currentlyLoading.Add(SaveType.Bank, SaveUtility.LoadData(pathBank, bank));
            currentlyLoading.Add(SaveType.LevelPack, SaveUtility.LoadData(pathLevelPack, levelPackData));
            currentlyLoading.Add(SaveType.TimeData, SaveUtility.LoadData(pathTimeData, timeData));
            currentlyLoading.Add(SaveType.GDPR, SaveUtility.LoadData(pathGDPR, gdprData));
        }
        /// <summary>
        /// Runs Load every frame while reads are pending. Load turns the component off once the
        /// queue is empty, and if Awake threw before setting isInitialized, the component turns
        /// itself off here.
        /// </summary>
        private void Update()
        {
            if (isInitialized)
            {
                if (currentlyLoading.Count > 0)
                {
                    Load();
                }
            }
            else
            {
                enabled = false;
            }
        }
        private void CreateLevelPack()
        {
            levelPackData = new LevelPackData(levelPackComponent.LecturePassMin);
        }
        private void OnTextGetTheme(object _sender, ThemeArgs _args)
        {
            _args.ChangeColor(themes.CurrentThemeID);
        }
        /// <summary>
        /// Copies each TimeScriptable into a TimeLevel, keeping list order.
        /// </summary>
        private void CreateTimeData()
        {
            List<TimeLevel> levels = new List<TimeLevel>();

            int count = timeScriptableList.Count;
            for (int i = 0; i < count; i++)
            {
                int price = timeScriptableList[i].SingleTimeUnitPrice;
                float addTime = timeScriptableList[i].AddTime;
                int upgradeAnswers = timeScriptableList[i].UpgradeLevelAnswers;
                int upgradeMedals = timeScriptableList[i].UpgradeLevelMedals;
                int level = timeScriptableList[i].Level;
                PassMedal passMedal = timeScriptableList[i].PassMedal;
                levels.Add(new TimeLevel(price, addTime, upgradeAnswers, upgradeMedals, level, passMedal));
            }
            timeData = new TimeData(levels);
        }
        /// <summary>
        /// Every curriculum and the first lecture of each curriculum start unlocked. In release
        /// builds only section 0 of lecture 0 starts unlocked, while in development builds every
        /// section does. The Section constructor also unlocks challenge sections. A duplicate key
        /// is skipped along with everything below it, so a repeated lecture ID drops that lecture's
        /// sections.
        /// </summary>
        private void AddCurriculumToDictionaries()
        {
            //Run through all curriculums
            int curriculumCount = curriculumSO.Count;
            for (int i = 0; i < curriculumCount; i++)
            {
                Curriculum curriculum;
                if (i == 0)
                {
                    curriculum = new Curriculum(curriculumSO[i].CurriculumType, curriculumSO[i].Lectures, true);
                }
                else
                {
                    curriculum = new Curriculum(curriculumSO[i].CurriculumType, curriculumSO[i].Lectures, true);
                }
                if (!curriculumDictionary.ContainsKey(curriculum.GetDictionaryID()))
                {
                    curriculumDictionary.Add(curriculum.GetDictionaryID(), curriculum);
                }
                else
                    continue;

                //Run through all lectures in curriculum
                int lectureCount = curriculumSO[i].Lectures.Length;
                for (int j = 0; j < lectureCount; j++)
                {
                    Lecture lecture = null;
                    if (j == 0)
                    {
                        lecture = new Lecture(curriculum.CurriculumType, curriculumSO[i].Lectures[j].LectureID, true, curriculumSO[i].Lectures[j].Sections);
                    }
                    else
                    {
                        lecture = new Lecture(curriculum.CurriculumType, curriculumSO[i].Lectures[j].LectureID, false, curriculumSO[i].Lectures[j].Sections);
                    }
                    if (!lectureDictionary.ContainsKey(lecture.GetDictionaryID()))
                    {
                        lectureDictionary.Add(lecture.GetDictionaryID(), lecture);
                    }
                    else
                        continue;

                    //Run through all sections in lecture
                    int sectionCount = curriculumSO[i].Lectures[j].Sections.Length;
                    for (int k = 0; k < sectionCount; k++)
                    {
                        Section section = null;
                        if (!isDevelopmentBuild)
                        {
                            if (k == 0 && j == 0)
                            {
                                section = new Section(curriculum.CurriculumType, lecture.ID, curriculumSO[i].Lectures[j].Sections[k].SectionID, true, curriculumSO[i].Lectures[j].Sections[k].IsChallenge);
                            }
                            else
                            {
                                section = new Section(curriculum.CurriculumType, lecture.ID, curriculumSO[i].Lectures[j].Sections[k].SectionID, false, curriculumSO[i].Lectures[j].Sections[k].IsChallenge);
                            }
                        }
                        else
                        {
                            section = new Section(curriculum.CurriculumType, lecture.ID, curriculumSO[i].Lectures[j].Sections[k].SectionID, true, curriculumSO[i].Lectures[j].Sections[k].IsChallenge);
                        }
                        if (!sectionDictionary.ContainsKey(section.GetDictionaryID()))
                        {
                            sectionDictionary.Add(section.GetDictionaryID(), section);
                        }
                        else
                            continue;
                    }
                }
            }
            curriculums.SetupForSaving(curriculumDictionary, lectureDictionary, sectionDictionary);
        }
        /// <summary>
        /// A repeated ID keeps its first entry. In release builds the fifth Theme argument is the
        /// IsDefaultTheme flag, and the last default theme in the list becomes current. In
        /// development builds every theme gets true, and the first theme in the list becomes
        /// current.
        /// </summary>
        private void AddThemesToDictionary()
        {
            int count = themesSO.Count;
            for (int i = 0; i < count; i++)
            {
                if (!themesDictionary.ContainsKey(themesSO[i].ID))
                {
                    if (!isDevelopmentBuild)
                    {
                        themesDictionary.Add(themesSO[i].ID, new Theme(themesSO[i].ID, themesSO[i].Medals, themesSO[i].RequiredAnswers, themesSO[i].PassMedal, themesSO[i].IsDefaultTheme));
                        if (themesSO[i].IsDefaultTheme)
                        {
                            themes.CurrentThemeID = themesSO[i].ID;
                        }
                    }
                    else
                    {
                        themesDictionary.Add(themesSO[i].ID, new Theme(themesSO[i].ID, themesSO[i].Medals, themesSO[i].RequiredAnswers, themesSO[i].PassMedal, true));
                        if (i == 0)
                        {
                            themes.CurrentThemeID = themesSO[i].ID;
                        }
                    }
                }
            }
            themes.SetupForSaving(themesDictionary);
        }
        #endregion

        /// <summary>
        /// Reads that are not yet done stay queued and are checked again next frame. Finished reads
        /// are decoded, applied and removed, so each save is applied once.
        /// </summary>
        private void Load()
        {
            // Loops over a copy because entries are removed inside the loop, and changing a
            // Dictionary while enumerating it breaks the enumeration.
            KeyValuePair<SaveType, WWW>[] currentlyLoadingCopy = currentlyLoading.ToArray();
            foreach (KeyValuePair<SaveType, WWW> x in currentlyLoadingCopy)
            {
                if (x.Value.isDone)
                {
                    // This undoes the save format. The file text is Base64 of UTF-8 JSON wrapped
                    // in one padding character on each side, and Substring(1, Length-2) strips
                    // those two characters. For example, a decoded "a{}a" becomes "{}". A file
                    // that cannot be decoded leaves the defaults built in Awake in place.
                    string json = null;
                    try
                    {
                        json = Encoding.UTF8.GetString(Convert.FromBase64String(x.Value.text));
                        json = json.Substring(1, json.Length - 2);
                    }
                    catch (Exception _exception)
                    {
                        Debug.LogError("Unreadable save " + x.Key + ": " + _exception.Message);
                    }
                    switch (x.Key)
                    {
                        case SaveType.Curriculum:
                            {
                                // The curriculums object is not replaced; only the live
                                // dictionaries are rebuilt from the loaded object. With an
                                // unreadable file, ReadSave returns curriculums itself, so the
                                // dictionaries are parsed from its own contents.
                                Curriculums oldCurriculums = ReadSave(json, curriculums);
                                curriculumDictionary = curriculums.ParseJSONDictionary(oldCurriculums.CurriculumDictionary, TypeDictionary.Curriculum);
                                lectureDictionary = curriculums.ParseJSONDictionary(oldCurriculums.LectureDictionary, TypeDictionary.Lecture);
                                sectionDictionary = curriculums.ParseJSONDictionary(oldCurriculums.SectionDictionary, TypeDictionary.Section);
                                break;
                            }
                        case SaveType.Bank:
                            {
                                bank = ReadSave(json, bank);
                                UpdateBankUI();
                                break;
                            }
                        case SaveType.Themes:
                            {
                                themes = ReadSave(json, themes);
                                // Rebuilt from whichever themes object ReadSave returned, loaded
                                // or default.
                                themesDictionary = themes.ParseJSONDictionary(themes);
                                uIThemes.ActivateTheme(themes.CurrentThemeID);
                                break;
                            }
                        case SaveType.Settings:
                            {
                                settingsData = ReadSave(json, settingsData);
                                uISettings.Setup(settingsData, this);
                                break;
                            }
                        case SaveType.LevelPack:
                            {
                                levelPackData = ReadSave(json, levelPackData);
                                levelPackComponent.Setup(levelPackData);
                                break;
                            }
                        case SaveType.TimeData:
                            {
                                // The time component and the time UI both receive the same
                                // TimeData instance.
                                timeData = ReadSave(json, timeData);
                                timeComponent.Setup(timeData);
                                uITime.Setup(timeData, this);
                                break;
                            }
                        case SaveType.GDPR:
                            {
                                gdprData = ReadSave(json, gdprData);
                                if (gdprData == null)
                                {
                                    Debug.LogError("ERRRRRORROR");
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                    // An entry is removed only after its case has run.
                    currentlyLoading.Remove(x.Key);
                    x.Value.Dispose();
                }
            }
            // Runs in the frame the last read finishes. Setting enabled to false stops Update, so
            // this block runs once. SetSave gives the GDPR data the SaveGDPR callback before the
            // form and the ad manager receive it.
            if (currentlyLoading.Count == 0)
            {
                enabled = false;
                uiMainMenu.OpenMainMenu();
                uIThemes.ActivateTheme(themes.CurrentThemeID);
                gdprData.SetSave(SaveGDPR);
                gDPRForm.Setup(gdprData);
                adManager.Setup(gdprData);
            }
        }
        /// <summary>
        /// Parses one save. A save that cannot be read, json null, empty or broken, leaves the
        /// given defaults in place.
        /// </summary>
        private T ReadSave<T>(string _json, T _defaults)
        {
            if (_json != null)
            {
                try
                {
                    T save = JsonUtility.FromJson<T>(_json);
                    // A null result also falls back to the defaults.
                    if (save != null)
                    {
                        return save;
                    }
                }
                catch (Exception _exception)
                {
                    Debug.LogError("Unreadable save " + typeof(T).Name + ": " + _exception.Message);
                }
            }
            return _defaults;
        }
        /// <summary>
        /// Zero pending reads means loading has finished. The queue is also empty before Awake
        /// fills it, so this returns true at that point as well.
        /// </summary>
        public bool HasLoadedSaves()
        {
            return currentlyLoading.Count == 0;
        }
        private void CheckCurriculums()
        {
            int count = curriculumSO.Count;
        }
        /// <summary>
        /// Calls SetupForSaving with the live dictionaries right before the matching write, as
        /// SaveCurriculum and SaveThemes do. Settings, time and GDPR are not written here.
        /// </summary>
        public void Save()
        {
            curriculums.SetupForSaving(curriculumDictionary, lectureDictionary, sectionDictionary);
            themes.SetupForSaving(themesDictionary);

            SaveUtility.SaveData(Application.persistentDataPath, pathCurriculumProgress, curriculums);
            SaveUtility.SaveData(Application.persistentDataPath, pathBank, bank);
            SaveUtility.SaveData(Application.persistentDataPath, pathThemes, themes);
        }
        public void SaveCurriculum()
        {
            curriculums.SetupForSaving(curriculumDictionary, lectureDictionary, sectionDictionary);
            SaveUtility.SaveData(Application.persistentDataPath, pathCurriculumProgress, curriculums);
        }
        /// <summary>
        /// Refreshes the bank texts, then writes the bank file.
        /// </summary>
        public void SaveBank()
        {
            UpdateBankUI();
            SaveUtility.SaveData(Application.persistentDataPath, pathBank, bank);
        }
        public void SaveThemes()
        {
            themes.SetupForSaving(themesDictionary);
            SaveUtility.SaveData(Application.persistentDataPath, pathThemes, themes);
        }
        public void SaveSettings()
        {
            SaveUtility.SaveData(Application.persistentDataPath, pathSettings, settingsData);
        }
        /// <summary>
        /// Writes nothing through SaveUtility and leaves saving to TimeData.Save.
        /// </summary>
        public void SaveTime()
        {
            timeData.Save();
        }
        /// <summary>
        /// Passed to the GDPR data in Load, so it can be run from there as well.
        /// </summary>
        public void SaveGDPR()
        {
            SaveUtility.SaveData(Application.persistentDataPath, pathGDPR, gdprData);
        }

        #region Curriculum
        /// <summary>
        /// Builds the key from the curriculum type, a dash and the lecture ID, e.g. type 1 and
        /// lecture 4 give "1-4". An unknown key returns false.
        /// </summary>
        public bool IsLecturePassed(int _lectureID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID;
            if (lectureDictionary.ContainsKey(dictionaryID))
            {
                return lectureDictionary[dictionaryID].IsPassed();
            }
            return false;
        }
        public bool IsLectureUnlocked(int _lectureID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID;
            if (lectureDictionary.ContainsKey(dictionaryID))
            {
                return lectureDictionary[dictionaryID].IsUnlocked;
            }
            return false;
        }
        /// <summary>
        /// Unlocks exactly the lecture with the given ID. An unknown key does nothing, and nothing
        /// is saved here.
        /// </summary>
        public void UnlockNextLecture(int _lectureID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID;
            if (lectureDictionary.ContainsKey(dictionaryID))
            {
                lectureDictionary[dictionaryID].IsUnlocked = true;
            }
        }
        public float GetLectureGPA(int _lectureID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID;
            if (lectureDictionary.ContainsKey(dictionaryID))
            {
                return lectureDictionary[dictionaryID].GetGPA();
            }
            return 0;
        }
        /// <summary>
        /// Section keys add a third part, e.g. type 1, lecture 4, section 2 give "1-4-2", matching
        /// Section.GetDictionaryID.
        /// </summary>
        public bool IsSectionUnlocked(int _lectureID, int _sectionID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                return sectionDictionary[dictionaryID].IsUnlocked;
            }
            return false;
        }
        public PassMedal GetSectionMedal(int _lectureID, int _sectionID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                return sectionDictionary[dictionaryID].GetMedal();
            }
            return PassMedal.NotPassed;
        }
        /// <summary>
        /// The lecture entry is indexed without a ContainsKey check, so this relies on each section
        /// key's "type-lecture" prefix having a lecture entry. The bank is credited and its texts
        /// refreshed, but nothing is written to disk.
        /// </summary>
        public void SetSectionPassed(int _lectureID, int _sectionID, float _percentage, int _grade, int _correctAnswers, int _curriculumType, PassMedal _medal)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                sectionDictionary[dictionaryID].Pass(_medal, _grade, _correctAnswers);
                string lectureDictionaryID = _curriculumType + "-" + _lectureID;
                lectureDictionary[lectureDictionaryID].Pass(_sectionID, _grade);
                bank.AddToBank(_correctAnswers, _medal);
                UpdateBankUI();
            }
        }
        /// <summary>
        /// Unlike the other lookups, an unknown section counts as passed.
        /// </summary>
        public bool IsSectionPassed(int _lectureID, int _sectionID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                return sectionDictionary[dictionaryID].IsPassed();
            }
            return true;
        }
        public void UnlockSection(int _lectureID, int _sectionID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                sectionDictionary[dictionaryID].IsUnlocked = true;
            }
        }
        /// <summary>
        /// The float from GetGPA is truncated toward zero, e.g. 4.9 becomes 4.
        /// </summary>
        public int GetSectionGrade(int _lectureID, int _sectionID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                return (int)sectionDictionary[dictionaryID].GetGPA();
            }
            return 0;
        }
        public int GetSectionAnswers(int _lectureID, int _sectionID, int _curriculumType)
        {
            string dictionaryID = _curriculumType + "-" + _lectureID + "-" + _sectionID;
            if (sectionDictionary.ContainsKey(dictionaryID))
            {
                return sectionDictionary[dictionaryID].GetAswers();
            }
            return 0;
        }
        #endregion

        #region Bank
        public int BankGetPoints()
        {
            return bank.AvailableAnswers;
        }
        /// <summary>
        /// NotPassed and any other medal value return 0.
        /// </summary>
        public int BankGetMedals(PassMedal _medal)
        {
            switch (_medal)
            {
                case PassMedal.Bronze:
                    {
                        return bank.MedalsBronze;
                    }
                case PassMedal.Silver:
                    {
                        return bank.MedalsSilver;
                    }
                case PassMedal.Gold:
                    {
                        return bank.MedalsGold;
                    }
                default:
                    {
                        break;
                    }
            }
            return 0;
        }
        /// <summary>
        /// Copies the four bank counters into their text fields.
        /// </summary>
        public void UpdateBankUI()
        {
            uIBank.TextMedalsAnswers.text = bank.AvailableAnswers.ToString();
            uIBank.TextMedalsBronze.text = bank.MedalsBronze.ToString();
            uIBank.TextMedalsSilver.text = bank.MedalsSilver.ToString();
            uIBank.TextMedalsGold.text = bank.MedalsGold.ToString();
        }

        //Shop
        public void ShopAddToBankAnswers(int _answers)
        {
            // Each shop credit refreshes the UI and writes the bank file at once, with no separate
            // Save call.
            bank.ShopAddToBankAnswers(_answers);
            UpdateBankUI();
            SaveBank();
        }
        public void ShopAddToBankMedalBronze(int _medal)
        {
            bank.ShopAddToBankMedalBronze(_medal);
            UpdateBankUI();
            SaveBank();
        }
        public void ShopAddToBankMedalSilver(int _medal)
        {
            bank.ShopAddToBankMedalSilver(_medal);
            UpdateBankUI();
            SaveBank();
        }
        public void ShopAddToBankMedalGold(int _medal)
        {
            bank.ShopAddToBankMedalGold(_medal);
            UpdateBankUI();
            SaveBank();
        }
        #endregion

        #region Themes
        /// <summary>
        /// Restores the current theme's images, e.g. after PreviewTheme showed another theme.
        /// Nothing changes if the current ID is unknown or has no scriptable.
        /// </summary>
        public void CloseThemesUI(Image _imageBackground, Image _imageEdge, Image _imageMask)
        {
            if (themesDictionary.ContainsKey(themes.CurrentThemeID))
            {
                ThemeScriptable theme = themesSO.Find(x => x.ID == themes.CurrentThemeID);
                if (theme != null)
                {
                    theme.SetBackground(_imageBackground, _imageEdge, _imageMask);
                }
            }
        }
        /// <summary>
        /// The ID is stored and saved even when no ThemeScriptable matches it; in that case only
        /// the images and the equation colour are left unchanged.
        /// </summary>
        public void ActivateTheme(string _id, Image _imageBackground, Image _imageEdge, Image _imageMask)
        {
            ThemeScriptable theme = themesSO.Find(x => x.ID == _id);
            if (theme != null)
            {
                theme.SetBackground(_imageBackground, _imageEdge, _imageMask);
                equationPositioner.SpriteColor = theme.ColorChars;
            }
            themes.CurrentThemeID = _id;
            SaveThemes();
        }
        /// <summary>
        /// Bank.BuyTheme decides whether the purchase succeeds; the theme and bank files are
        /// written only on success.
        /// </summary>
        public bool ThemeBuy(string _id)
        {
            if (themesDictionary.ContainsKey(_id))
            {
                if (bank.BuyTheme(themesDictionary[_id]))
                {
                    SaveThemes();
                    SaveBank();
                    UpdateBankUI();
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Changes only the images; the current theme and the files stay as they are.
        /// </summary>
        public void PreviewTheme(string _id, Image _imageBackground, Image _imageEdge, Image _imageMask)
        {
            if (themesDictionary.ContainsKey(_id))
            {
                ThemeScriptable theme = themesSO.Find(x => x.ID == _id);
                if (theme != null)
                {
                    theme.SetBackground(_imageBackground, _imageEdge, _imageMask);
                }
            }
        }
        public bool IsThemeBought(string _id)
        {
            if (themesDictionary.ContainsKey(_id))
            {
                return themesDictionary[_id].IsBought;
            }
            return false;
        }
        /// <summary>
        /// Returns true only for a known ID that equals the current theme ID.
        /// </summary>
        public bool IsThemeToggled(string _id)
        {
            if (themesDictionary.ContainsKey(_id))
            {
                return themes.CurrentThemeID == _id;
            }
            return false;
        }
        #endregion

        #region LevelPack
        /// <summary>
        /// With LecturePassMin 5, page 4 opens and page 5 does not, unless the pack is bought.
        /// </summary>
        public bool CanOpenNextPage(int _nextPage)
        {
            if (levelPackData.IsBought)
            {
                return true;
            }
            if (levelPackData.LecturePassMin > _nextPage)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Time
        /// <summary>
        /// Changes the bank without saving it or refreshing its texts.
        /// </summary>
        public void BuyTime(int _answers)
        {
            bank.BuyTime(_answers);
        }
        public void BuyTime(int _answers, int _medals, PassMedal _passMedals)
        {
            bank.BuyTime(_answers, _medals, _passMedals);
        }
        #endregion

        #region IAP
        /// <summary>
        /// Invoke finds OpenAfterDelay by its name, so renaming that method breaks the delayed
        /// call. The button appears one second later.
        /// </summary>
        public void MainMenuButtonEnable() { Invoke("OpenAfterDelay", 1f); }
        private void OpenAfterDelay() { buttonMainMenuFromShop.SetActive(true); }
        public void MainMenuButtonDisable() { buttonMainMenuFromShop.SetActive(false); }
        #endregion

        /// <summary>
        /// The bank alone decides the result; nothing is saved here.
        /// </summary>
        public bool BuySection()
        {
            return bank.BuySection();
        }
    }
}
