/*
 * Drives the settings panel. Language buttons forward their LanguageInput to
 * UISettings.SetLanguage. Setup must run first, because SetLanguage, ToggleMusicButton and UIClose
 * use the SettingsData and SaveManager it stores. Changes are written into that shared
 * SettingsData and saved through the SaveManager when the panel closes.
 */
namespace SchoolProject
{
  using UnityEngine;
  using UnityEngine.UI;
  using Languages;

  /// <summary>
  /// Settings data that the panel edits in place. MusicToggle starts on, and LanguageInput starts
  /// at the enum's first member.
  /// </summary>
  [System.Serializable]
  public class SettingsData
  {
    public LanguageInput LanguageInput;
    public bool MusicToggle = true;
  }

  [RequireComponent (typeof (Button))]
  public class SettingsLanguageToggle : MonoBehaviour
  {
    [SerializeField] private LanguageInput languageInput;
    [SerializeField] private UISettings uISettings = null;

    private void Awake ()
    {
      // Without the reference, no listener is added and the button does nothing.
      if (uISettings != null)
      {
        GetComponent<Button> ().onClick.AddListener (() =>
        {
          uISettings.SetLanguage (languageInput);
        });
      }
      else
      {
        Debug.LogError ("UI Settings reference not set");
      }
    }
  }

  public class UISettings : MonoBehaviour
  {
    private SettingsData settingsData;
    private SaveManager saveManager;

    [SerializeField] private TextTranslator textMainMenuTranslator;
    [SerializeField] private TextTranslator textMusicTranslator;

    [SerializeField] private Toggle toggleMusic = null;

    public void UIOpen ()
    {
      gameObject.SetActive (true);
    }

    public void UIClose ()
    {
      gameObject.SetActive (false);
      saveManager.SaveSettings ();
    }

    public void Setup (SettingsData _settingsData, SaveManager _saveManager)
    {
      settingsData = _settingsData;
      saveManager = _saveManager;

      SetLanguage (settingsData.LanguageInput);
      toggleMusic.isOn = settingsData.MusicToggle;
    }

    public void ToggleMusicButton ()
    {
      // AudioListener.volume is global, so turning the toggle off mutes all audio, not just the
      // music.
      if (toggleMusic.isOn)
      {
        AudioListener.volume = 1.0f;
      }
      else
      {
        AudioListener.volume = 0.0f;
      }

      // Records the choice so that UIClose saves it.
      settingsData.MusicToggle = toggleMusic.isOn;
    }

    public void SetLanguage (LanguageInput _languageInput)
    {
      // The global language is set first, then the two translators are asked to refresh.
      LanguageManager.SetLanguage (_languageInput);

      settingsData.LanguageInput = _languageInput;

      textMainMenuTranslator.ChangeLanguage ();
      textMusicTranslator.ChangeLanguage ();
    }
  }
}
