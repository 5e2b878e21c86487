/*
 * Colours a Text from a per-theme table. On Awake the component subscribes to OnThemeChange and
 * raises OnTextGetTheme with its ChangeTheme callback, so a listener can apply the current theme
 * at once. Later changes arrive through OnThemeChange. Both lookups apply the first entry whose ID
 * matches and leave the colour unchanged when none does.
 */
namespace SchoolProject
{
  using UnityEngine;
  using UnityEngine.UI;
  using System;

  /// <summary>
  /// Pairs a theme ID with the text colour used under that theme, both set in the inspector.
  /// </summary>
  [Serializable]
  public class TextThemeColor
  {
    [SerializeField] private string themeID;
    [SerializeField] private Color textColor;

    public string ThemeID { get { return themeID; } }
    public Color TextColor { get { return textColor; } }
  }

  [RequireComponent (typeof (Text))]
  public class TextColorizer : MonoBehaviour
  {
    [SerializeField] private TextThemeColor[] themeColor = null;

    private Text text = null;

    private void Awake ()
    {
      // Subscribed to a static event until OnDestroy unsubscribes it.
      EventManager.OnThemeChange += OnThemeChange;
      // Fetched before the request below, because a listener may call ChangeTheme synchronously
      // and write text.color.
      text = GetComponent<Text> ();

      EventManager.RaiseOnTextGetTheme (this, new ThemeArgs (ChangeTheme));
    }

    private void OnDestroy ()
    {
      EventManager.OnThemeChange -= OnThemeChange;
    }

    private void OnThemeChange (object _sender, ThemeArgs _args)
    {
      for (int count = themeColor.Length, index = 0; index < count; ++index)
      {
        if (themeColor[index].ThemeID == _args.ThemeID)
        {
          text.color = themeColor[index].TextColor;
          return;
        }
      }
    }

    public void ChangeTheme (string _themeID)
    {
      for (int count = themeColor.Length, index = 0; index < count; ++index)
      {
        if (themeColor[index].ThemeID == _themeID)
        {
          text.color = themeColor[index].TextColor;
          return;
        }
      }
    }
  }
}
