/*
 * Lists the selectable interface languages; SettingsData stores one and UISettings passes it to
 * LanguageManager.
 */
namespace SchoolProject.Languages
{
  public enum LanguageInput
  {
    English,
    Croatian,
    Spanish,
    Italian,
    German,
    French,
    Dutch,
    Danish,
    Polish,
    Swedish,
    Russian,
    Japanese,
    Thai,
    Hindi,
    Indonesian,
    Portuguese,
  }
}
