/*
 * Shared enumerations: SubEquationOperations maps onto OperationType through MathBook, while
 * BasicOperators, EquationType and MoveSide sit in the global namespace, outside SchoolProject.
 */
namespace SchoolProject
{
  public enum SubEquationOperations
  {
    Add,
    Subtract,
    Multiply,
    Divide,
  }

  public enum VariableType
  {
    Number,
    Brace,
    Fraction,
  }
}

public enum BasicOperators
{
  Nothing,
  Addition,
  Subtraction,
  Multiplication,
  Division,
  Square,
  Sqrt,
  Modulo,
  LeftBrace,
  RightBrace
}

public enum EquationType
{
  AddSubtract,
  MultiplyDivide,
  Square,
  Sqrt,
  Modulo
}

internal enum MoveSide
{
  Horizontal,
  Vertical,
  Both,
}
