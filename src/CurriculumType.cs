/*
 * Declares curriculum kinds, of which Math is the only one.
 */
namespace SchoolProject
{
  public enum CurriculumType
  {
    Math,
  }
}
