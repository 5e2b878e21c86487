using System;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Saved consent state and the count of fully watched ads. SaveManager hands it the action
    /// that writes it to disk.
    /// </summary>
    [Serializable]
    public class GDPRData
    {
        [SerializeField] private bool hasAccepted;
        [SerializeField] private int adsWatched;

        // Not serialized: set again by SaveManager after every load.
        private Action save;

        public bool HasAccepted { get { return hasAccepted; } set { hasAccepted = value; } }
        public int ADsWatched { get { return adsWatched; } }

        public void SetSave(Action _save)
        {
            save = _save;
        }

        public void Save()
        {
            save?.Invoke();
        }

        /// <summary>
        /// Ads are shown only once the terms are accepted.
        /// </summary>
        public bool WatchAD()
        {
            return hasAccepted;
        }

        /// <summary>
        /// Records one fully watched ad; the caller saves.
        /// </summary>
        public void ADWatched()
        {
            adsWatched++;
        }
    }
}
