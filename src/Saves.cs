/*
 * Declares the save categories and the two currency types.
 */
namespace SchoolProject
{
  public enum SaveType
  {
    Curriculum,
    Bank,
    Themes,
    Settings,
    LevelPack,
    TimeData,
    GDPR,
  }

  public enum CurrencyType
  {
    Points,
    Grades,
  }
}
