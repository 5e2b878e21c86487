/*
 * Static hub for theme events. Each Raise method returns quietly when nothing is subscribed, and
 * otherwise calls every subscriber synchronously with the given sender and arguments.
 */
namespace SchoolProject
{
  using System;

  public static class EventManager
  {
    #region Theme
    public static EventHandler<ThemeArgs> OnThemeChange;
    public static EventHandler<ThemeArgs> OnTextGetTheme;

    public static void RaiseOnThemeChange (object _sender, ThemeArgs _args)
    {
      if (OnThemeChange == null)
      {
        return;
      }

      OnThemeChange (_sender, _args);
    }
    public static void RaiseOnTextGetTheme (object _sender, ThemeArgs _args)
    {
      if (OnTextGetTheme == null)
      {
        return;
      }

      OnTextGetTheme (_sender, _args);
    }
    #endregion


  }
}
