/*
 * Carries either a theme ID or a callback that applies one; each constructor sets one property and
 * leaves the other null.
 */
namespace SchoolProject
{
  using System;

  public class ThemeArgs : EventArgs
  {
    public ThemeArgs (string _themeID)
    {
      ThemeID = _themeID;
    }

    public ThemeArgs (Action<string> _changeColor)
    {
      ChangeColor = _changeColor;
    }

    public string ThemeID       { get; private set; }
    public Action<string> ChangeColor { get; private set; }
  }
}
