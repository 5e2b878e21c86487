using CustomUtilities;
using System;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Saved level pack state. Pages from LecturePassMin on need the pack.
    /// </summary>
    [Serializable]
    public class LevelPackData
    {
        [SerializeField] private bool isBought;
        [SerializeField] private int lecturePassMin;

        public LevelPackData(int _lecturePassMin)
        {
            lecturePassMin = _lecturePassMin;
        }

        public bool IsBought { get { return isBought; } }
        public int LecturePassMin { get { return lecturePassMin; } }

        public void Buy()
        {
            isBought = true;
        }

        /// <summary>
        /// Writes itself to the file SaveManager loads it from.
        /// </summary>
        public void Save()
        {
            SaveUtility.SaveData(Application.persistentDataPath, SaveManager.pathLevelPack, this);
        }
    }
}
