/*
 * Drives the consent screen: Setup receives the GDPRData and, depending on whether consent was
 * already given, shows either the close and opt-out buttons or the accept button with the
 * conditions text, and keeps the main menu hidden until consent exists. Open reapplies the same
 * layout when the screen is reopened, and Close only hides it. AcceptConditions records and saves
 * consent, then returns to the main menu. Setup must run before Open or AcceptConditions, since
 * both read data.
 */
using UnityEngine;
using UnityEngine.UI;

//Classe qui gère la page de consentement
namespace SchoolProject
{
    public class Privacy : MonoBehaviour
    {
        /// <summary>
        /// Null until Setup assigns it; Open and AcceptConditions dereference it without a check.
        /// </summary>
        private GDPRData data;
        [SerializeField]
        private GameObject buttonClosePrivacy;
        [SerializeField]
        private GameObject buttonOptOut;
        [SerializeField]
        private GameObject buttonAccept;
        [SerializeField]
        private GameObject textConditions;
        [SerializeField]
        private GameObject uiMainMenu;
        /// <summary>
        /// Fixed pages opened by the Show methods below, one constant per method.
        /// </summary>
        private const string linkCookies = "https://gamestudio.example/website/cookie-policy";
        private const string linkPrivacyPolicy = "https://gamestudio.example/website/privacy-policy";
        private const string linkTermsAndConditions = "https://gamestudio.example/website/terms-and-conditions";
        private const string linkUnityGDPR = "https://unity3d.com/legal/gdpr";
        private const string linkUnityPrivacyPolicy = "https://unity3d.com/legal/privacy-policy";

        public void Open()
        {
            gameObject.SetActive(true);

            //si on a déjà accepté les termes
            if (data.HasAccepted)
            {
                buttonClosePrivacy.SetActive(true);
                buttonOptOut.SetActive(true);
                buttonAccept.SetActive(false);
                textConditions.SetActive(false);
            }
            else
            {
                // Without consent only the accept path is visible, so the player cannot close the
                // screen or reach the menu except by accepting.
                buttonClosePrivacy.SetActive(false);
                buttonOptOut.SetActive(false);
                buttonAccept.SetActive(true);
                textConditions.SetActive(true);
                gameObject.SetActive(true);
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        public void Setup(GDPRData _data)
        {
            data = _data;

            //si on a déjà accepté les termes
            if (data.HasAccepted)
            {
                buttonClosePrivacy.SetActive(true);
                buttonOptOut.SetActive(true);
                buttonAccept.SetActive(false);
                textConditions.SetActive(false);
                // With consent already stored, the menu is shown straight away and the screen's
                // own active state is left untouched.
                uiMainMenu.SetActive(true);
            }
            else
            {
                buttonClosePrivacy.SetActive(false);
                buttonOptOut.SetActive(false);
                buttonAccept.SetActive(true);
                textConditions.SetActive(true);
                gameObject.SetActive(true);
                //on désactive le menu principal tant que le joueur n'a pas accepté les termes
                uiMainMenu.SetActive(false);
            }
        }

        public void ShowCookie()
        {
            Application.OpenURL(linkCookies);
        }
        public void ShowPrivacyPolicy()
        {
            Application.OpenURL(linkPrivacyPolicy);
        }
        public void ShowTermsAndConditions()
        {
            Application.OpenURL(linkTermsAndConditions);
        }
        public void ShowUnityGDPR()
        {
            Application.OpenURL(linkUnityGDPR);
        }
        public void ShowUnityPrivacyPolicy()
        {
            Application.OpenURL(linkUnityPrivacyPolicy);
        }

        public void AcceptConditions()
        
        {
            // The flag is set before Save so the stored data records consent, and the next Setup
            // takes the accepted branch.
            data.HasAccepted = true;
            data.Save();
            gameObject.SetActive(false);
            uiMainMenu.SetActive(true);
        }
    }

}
