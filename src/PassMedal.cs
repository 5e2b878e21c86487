/*
 * Declares medal levels, listed from NotPassed through Bronze and Silver to Gold.
 */
namespace SchoolProject
{
  public enum PassMedal
  {
    NotPassed,
    Bronze,
    Silver,
    Gold,
  }
}
