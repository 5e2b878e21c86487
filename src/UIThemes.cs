using UnityEngine;
using UnityEngine.UI;

namespace SchoolProject
{
    /// <summary>
    /// The theme shop. Its buttons pass a theme ID; the three images are the themed background.
    /// </summary>
    public class UIThemes : MonoBehaviour
    {
        [SerializeField] private SaveManager saveManager;
        [SerializeField] private Image imageBackground;
        [SerializeField] private Image imageEdge;
        [SerializeField] private Image imageMask;

        public void UIOpen()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Puts the theme in use back on the images, undoing any preview.
        /// </summary>
        public void UIClose()
        {
            saveManager.CloseThemesUI(imageBackground, imageEdge, imageMask);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Makes the theme current (saved) and recolours every TextColorizer.
        /// </summary>
        public void ActivateTheme(string _id)
        {
            saveManager.ActivateTheme(_id, imageBackground, imageEdge, imageMask);
            EventManager.RaiseOnThemeChange(this, new ThemeArgs(_id));
        }

        public void PreviewTheme(string _id)
        {
            saveManager.PreviewTheme(_id, imageBackground, imageEdge, imageMask);
        }

        public void BuyTheme(string _id)
        {
            if (saveManager.ThemeBuy(_id))
            {
                ActivateTheme(_id);
            }
        }

        public void UseTheme(string _id)
        {
            if (saveManager.IsThemeBought(_id))
            {
                ActivateTheme(_id);
            }
        }
    }
}
