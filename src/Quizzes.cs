/*
 * Quiz enumerations: OperationType drives MathBook's arithmetic, where Solve entries are dropped,
 * and the rest name quiz options.
 */
namespace SchoolProject
{
  public enum Page
  {
    Start,
    Next,
    Back,
    Current,
  }

  public enum RewardedType
  {
    Answers,
    Bronze,
    Silver,
    Gold,
  }

  public enum MathAssignment
  {
    Calculate,
    Compare,
    Prime,
    Composite,
    Ratios,
  }

  public enum OperationType
  {
    Add,
    Subtract,
    Multiply,
    Divide,
    Solve,
  }

  public enum ComparisonType
  {
    Larger,
    LargerEqual,
    Less,
    LessEqual,
    Equal,
  }
}
