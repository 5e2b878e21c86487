/*
 * Shows or hides the main menu by switching its own GameObject on or off, and quits the
 * application on request.
 */
using UnityEngine;

namespace SchoolProject
{
    //Handles UI of the main menu
    public class UIMainMenu : UIBasic
    {
        public void OpenMainMenu()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// This and each later navigation method just deactivates this menu object; nothing here
        /// activates another screen.
        /// </summary>
        public void StartGame()
        {
            gameObject.SetActive(false);
        }

        public void OpenCredits()
        {
            gameObject.SetActive(false);
        }

        public void OpenSettings()
        {
            gameObject.SetActive(false);
        }

        public void OpenLeaderboards()
        {
            gameObject.SetActive(false);
        }

        public void OpenStatistics()
        {
            gameObject.SetActive(false);
        }

        public void OpenUnlocks()
        {
            gameObject.SetActive(false);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Application.Quit is ignored while running inside the Unity editor.
        /// </summary>
        public void ExitGame()
        {
            Application.Quit();
        }
    }
}
