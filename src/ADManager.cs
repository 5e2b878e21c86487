/*
 * Shows rewarded Unity Ads on one placement and turns a fully watched ad into an effect: a view
 * recorded in the GDPR data, an exam unlock callback, or bank rewards added through the
 * SaveManager. Setup must run first, because it stores the GDPRData that every show method
 * requires and starts SDK initialization. Each public show method follows the same pattern. If the
 * SDK is initialized and GDPR data exists, it shows the ad with its own result handler. Otherwise
 * it only retries initialization and shows nothing, so the caller has to try again later.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace SchoolProject
{
    public class ADManager : MonoBehaviour
    {
        private string placement = "rewardedVideo";
        private string gameID = "YOUR_GAME_ID";
        private bool testMode = false;
        private GDPRData gdpr;
        [SerializeField] private SaveManager saveManager;
        /// <summary>
        /// These are kept in fields because the show call returns before the ad ends, and
        /// HandleResultUnlockExam reads them later. A second WatchUnlockExam before the first ad
        /// finishes replaces the pending callback and indices.
        /// </summary>
        Action<int, int> callbackUnlockExam;
        int lecture;
        int section;

        /// <summary>
        /// Must be called before any show method, since until then gdpr is null and even an
        /// initialized SDK shows nothing.
        /// </summary>
        public void Setup(GDPRData _gdpr)
        {
            gdpr = _gdpr;
            Advertisement.Initialize(gameID, testMode);
        }

        public void PlayAD()
        {
            // An initialized SDK with no GDPRData, or with GDPRData whose WatchAD returns false,
            // shows nothing and does not reinitialize.
            if (Advertisement.isInitialized)
            {
                if (gdpr != null)
                {
                    if (gdpr.WatchAD())
                    {
                        var options = new ShowOptions()
                        {
                            resultCallback = HandleResult
                        };
                        Advertisement.Show(placement, options);
                    }
                }
            }
            else
            {
                Advertisement.Initialize(gameID, testMode);
            }
        }

        /// <summary>
        /// Called after an ad is shown, registers it when fully watched
        /// </summary>
        private void HandleResult(ShowResult result)
        {
            // Only a Finished result records the view and saves it, so skipped or failed ads leave
            // the GDPR data unchanged.
            if (result == 
                ShowResult.Finished)
            {
                gdpr.ADWatched();
                gdpr.Save();
            }
        }

        /// <summary>
        /// Reports whether the shared placement has an ad ready to show; it does not check
        /// initialization or GDPR data.
        /// </summary>
        public bool HasADAvailable()
        {
            return Advertisement.IsReady(placement);
        }

        /// <summary>
        /// When watched, it unlocks a lock on a exam
        /// </summary>
        /// <param name="_callback"></param>
        /// <param name="_lecture"></param>
        /// <param name="_section"></param>
        public void WatchUnlockExam(Action<int, int> _callback, int _lecture, int _section)
        {
            if (Advertisement.isInitialized)
            {
                if (gdpr != null)
                {
                    callbackUnlockExam = _callback;
                    lecture = _lecture;
                    section = _section;
                    // Show the rewarded Ad
                    var options = new ShowOptions
                    {
                        resultCallback = HandleResultUnlockExam
                    };
                    Advertisement.Show(placement, options);
                }
            }
            else
            {
                Advertisement.Initialize(gameID, testMode);
            }
        }

        private void HandleResultUnlockExam(ShowResult result)
        {
            // Hands the stored lecture and section back to whoever asked for the unlock. Nothing
            // happens if no callback was stored or the ad was not finished.
            if (result == 
                ShowResult.Finished) callbackUnlockExam?.Invoke(lecture, section);
        }

        /// <summary>
        /// When watched, it rewards player with 50 bank answers
        /// </summary>
        public void RewardADAnswers()
        {
            // The reward methods differ only in the handler they pass. Unlike PlayAD they do not
            // consult WatchAD, so they show the ad whatever it would return.
            if (Advertisement.isInitialized)
            {
                if (gdpr != null)
                {
                    // Show the rewarded Ad
                    var options = new ShowOptions
                    {
                        resultCallback = HandleAnswers
                    };
                    Advertisement.Show(placement, options);
                }
            }
            else
            {
                Advertisement.Initialize(gameID, testMode);
            }
        }


        //REWARDS
        private void HandleAnswers(ShowResult result)
        {
            // The reward is added only on Finished, and it is skipped without error when the
            // saveManager reference is not assigned.
            if (result == 
                ShowResult.Finished) saveManager?.ShopAddToBankAnswers(50);
        }

        /// <summary>
        /// When watched, it rewards player with 2 bank bronze medals
        /// </summary>
        public void RewardADBronze()
        {
            if (Advertisement.isInitialized)
            {
                if (gdpr != null)
                {
                    // Show the rewarded Ad
                    var options = new ShowOptions
                    {
                        resultCallback = HandleBronze
                    };
                    Advertisement.Show(placement, options);
                }
            }
            else
            {
                Advertisement.Initialize(gameID, testMode);
            }
        }

        //REWARDS
        private void HandleBronze(ShowResult result)
        {
            // The bronze, silver and gold handlers each add 2 medals of their kind, and only on
            // Finished.
            if (result == 
                ShowResult.Finished) saveManager?.ShopAddToBankMedalBronze(2);
        }

        /// <summary>
        /// When watched, it rewards player with 2 bank silver medals
        /// </summary>
        public void RewardADSilver()
        {
            if (Advertisement.isInitialized)
            {
                if (gdpr != null)
                {
                    // Show the rewarded Ad
                    var options = new ShowOptions
                    {
                        resultCallback = HandleSilver
                    };
                    Advertisement.Show(placement, options);
                }
            }
            else
            {
                Advertisement.Initialize(gameID, testMode);
            }
        }

        //REWARDS
        private void HandleSilver(ShowResult result)
        {
            if (result == 
                ShowResult.Finished) saveManager?.ShopAddToBankMedalSilver(2);
        }

        /// <summary>
        /// When watched, it rewards player with 2 bank gold medals
        /// </summary>
        public void RewardADGold()
        {
            if (Advertisement.isInitialized)
            {
                if (gdpr != null)
                {
                    // Show the rewarded Ad
                    var options = new ShowOptions
                    {
                        resultCallback = HandleGold
                    };
                    Advertisement.Show(placement, options);
                }
            }
            else
            {
                Advertisement.Initialize(gameID, testMode);
            }
        }

        //REWARDS
        private void HandleGold(ShowResult result)
        {
            if (result == 
                ShowResult.Finished) saveManager?.ShopAddToBankMedalGold(2);
        }

    }
}
