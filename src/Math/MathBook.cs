/*
 * Evaluates chains of fractions. CalculateValue copies the operands and operators, collapses
 * multiplications and divisions from left to right, then additions and subtractions, and reduces
 * the single fraction that remains. Operator i always joins operands i and i+1, so both lists
 * shrink together as pairs collapse. Public static fields hold the unit type and conversion
 * targets that Converter.ConvertUnit reads. MathBook also maps sub-equation operations onto
 * OperationType and supplies nonzero random integers and a primality test.
 */
namespace SchoolProject.Math
{
  using System;
  using System.Collections.Generic;
  using UnityEngine;

  public static class MathBook
  {
    public static bool UseRomanResult = false;

    public static UnitType UnitType = UnitType.Nothing;

    public static UnitLength LengthConvertTo = UnitLength.km;
    public static UnitWeight WeightConvertTo = UnitWeight.t;
    public static UnitVolume VolumeConvertTo = UnitVolume.CubicMeter;

    public static int UnitMultipliedBy;

    private static int multiplyMaxClamp = 10;

    public static int RandomMin = 1;
    public static int RandomMax = 5;

    public static OperationType GetEquationTypeFromSubEquation (SubEquationOperations _operation)
    {
      switch (_operation)
      {
        case SubEquationOperations.Add:
        {
          return OperationType.Add;
        }
        case SubEquationOperations.Subtract:
        {
          return OperationType.Subtract;
        }
        case SubEquationOperations.Multiply:
        {
          return OperationType.Multiply;
        }
        case SubEquationOperations.Divide:
        {
          return OperationType.Divide;
        }
      }

      // Reached only for values outside the four named members; it logs the problem and falls back
      // to Add.
      Debug.LogError ("MISTAKE");
      return OperationType.Add;
    }

    public static List<OperationType> ConvertSubEquationOperations (List<SubEquationOperations> _operations)
    {
      List<OperationType> returnOperations = new List<OperationType> ();

      if (_operations.Count == 0)
      {
        return returnOperations;
      }

      for (int index = 0; index < _operations.Count; ++index)
      {
        returnOperations.Add (GetEquationTypeFromSubEquation (_operations[index]));
      }

      return returnOperations;
    }

    /// <summary>
    /// Requires _valueList to have exactly one more entry than _operationList. Example: values 1,
    /// 2, 3 with Add, Multiply become 1, 6 with Add after the first pass, then 7.
    /// </summary>
    public static Number CalculateValue (List<Number> _valueList, List<OperationType> _operationList)
    {
      List<Number> values       = new List<Number> ();
      // PreCalculateValue runs on each of the caller's Numbers, and this list then holds their
      // GetCopy results converted to fractions. The passes below remove and edit entries in this
      // list, not in the caller's list.
      CopyValueList (_valueList, values);

      List<OperationType> operations = new List<OperationType> ();
      // Copied because both passes remove entries from it.
      CopyOperationList (_operationList, operations);

      Number returnNumber  = new Number ();

      // This order gives multiplication and division precedence over addition and subtraction.
      CalculateMultiplications (values, operations);
      CalculateAdditions (values, operations);

      returnNumber = values[0];

      GetLowestTerm (returnNumber);
      returnNumber.CalculateAsFraction = true;

      // A zero numerator or a zero denominator marks the result as zero.
      if (returnNumber.NumeratorValue == 0 || returnNumber.DenominatorValue == 0)
      {
        returnNumber.IsZeroValue = true;
      }

      return returnNumber;
    }

    private static void CalculateMultiplications (List<Number> _values, List<OperationType> _operations)
    {
      for (int index = 0; index < _operations.Count; ++index)
      {
        // A Solve entry is removed without consuming any value.
        if (_operations[index] == OperationType.Solve)
        {
          _operations.RemoveAt (index);
          continue;
        }

        Number numberToModify = new Number ();

        if (_operations[index] == OperationType.Multiply)
        {
          numberToModify.NumeratorValue   = _values[index].NumeratorValue     * _values[index + 1].NumeratorValue;
          numberToModify.DenominatorValue = _values[index].DenominatorValue   * _values[index + 1].DenominatorValue;
        }
        else if (_operations[index] == OperationType.Divide)
        {
          numberToModify.NumeratorValue   = _values[index].NumeratorValue     * _values[index + 1].DenominatorValue;
          // Division multiplies by the reciprocal, so 1/2 divided by 3/4 gives 4/6.
          numberToModify.DenominatorValue = _values[index].DenominatorValue   * _values[index + 1].NumeratorValue;
        }

        // The pair collapses into one value, and the index steps back so the entry that slid into
        // this slot is checked next.
        if (_operations[index] == OperationType.Multiply || _operations[index] == OperationType.Divide)
        {
          _values[index] = numberToModify;
          _values.RemoveAt (index + 1);
          _operations.RemoveAt (index);
          --index;
        }
      }
    }

    private static void CalculateAdditions (List<Number> _values, List<OperationType> _operations)
    {
      // Works left to right, so 5 - 2 + 1 gives 4.
      for (int index = 0; index < _operations.Count; ++index)
      {
        if (_operations[index] == OperationType.Add)
        {
          int denominatorMultiplierL;
          int denominatorMultiplierR;

          GetDenominatorMultiplier (
            _values[index].DenominatorValue,
            _values[index + 1].DenominatorValue,
            out denominatorMultiplierL,
            out denominatorMultiplierR);

          UpdateNumberDenominatorMultiplier (_values[index],
              denominatorMultiplierL);
          UpdateNumberDenominatorMultiplier (_values[index + 1],
              denominatorMultiplierR);
          _values[index].NumeratorValue += _values[index + 1].NumeratorValue;
        }
        else
        {
          int denominatorMultiplierL;
          int denominatorMultiplierR;

          GetDenominatorMultiplier (
            _values[index].DenominatorValue,
            _values[index + 1].DenominatorValue,
            out denominatorMultiplierL,
            out denominatorMultiplierR);

          UpdateNumberDenominatorMultiplier (_values[index],
              denominatorMultiplierL);
          UpdateNumberDenominatorMultiplier (_values[index + 1],
              denominatorMultiplierR);
          // Once the multiplication pass has removed Multiply and Divide entries, this branch
          // handles Subtract. For example, 1/2 - 1/3 becomes 3/6 - 2/6 = 1/6.
          _values[index].NumeratorValue -= _values[index + 1].NumeratorValue;
        }

        if (_operations[index] == OperationType.Add ||
            _operations[index] == OperationType.Subtract)
        {
          _values.RemoveAt (index + 1);
          _operations.RemoveAt (index);
          --index;
        }
      }
    }

    private static void GetLowestTerm (Number _returnNumber)
    {
      int numerator         = _returnNumber.NumeratorValue;
      int denominator       = _returnNumber.DenominatorValue;
      int greatestCommonDivisor = -1;

      // Both loops call GreatestCommonDivisor repeatedly until it returns 1; the divisor starts at
      // -1 so the first check passes. For example, 12/8 is divided by 4 to give 3/2, and then a
      // divisor of 1 ends the loop.
      if (numerator > Mathf.Abs (denominator) && numerator != 0 && denominator != 0)
      {
        float safety    = 0.0f;
        float fallBack  = 100.0f;

        while ((Mathf.Abs (numerator) % Mathf.Abs (denominator) > 0 || Mathf.Abs (numerator) % Mathf.Abs (denominator) == 0) &&
            ((Mathf.Abs (numerator) / greatestCommonDivisor) != Mathf.Abs (numerator) &&
            (Mathf.Abs (denominator) / greatestCommonDivisor) != Mathf.Abs (denominator)))
        {
          greatestCommonDivisor = GreatestCommonDivisor (
              greatestCommonDivisor,
              Mathf.Abs (numerator),
              Mathf.Abs (denominator));

          numerator /= greatestCommonDivisor;
          denominator /= greatestCommonDivisor;
          _returnNumber.NumeratorValue     = _returnNumber.NumeratorValue / greatestCommonDivisor;
          _returnNumber.DenominatorValue   = _returnNumber.DenominatorValue / greatestCommonDivisor;

          ++safety;

          // Stops after 101 passes and logs an error.
          if (safety > fallBack)
          {
            Debug.LogError ("SAFETY");
            break;
          }
        }
      }
      else if (numerator < Mathf.Abs (denominator) && numerator != 0 && denominator != 0)
      {
        float safety    = 0.0f;
        float fallBack  = 100.0f;

        // This branch is taken when the signed numerator is below the denominator's magnitude, so
        // negative numerators come here. For example, -6/4 is divided by 2 to give -3/2.
        while ((Mathf.Abs (denominator) % Mathf.Abs (numerator) > 0 || Mathf.Abs (denominator) % Mathf.Abs (numerator) == 0) &&
            ((Mathf.Abs (numerator) / greatestCommonDivisor) != Mathf.Abs (numerator) &&
            (Mathf.Abs (denominator) / greatestCommonDivisor) != Mathf.Abs (denominator)))
        {
          greatestCommonDivisor = GreatestCommonDivisor (
              greatestCommonDivisor,
              Mathf.Abs (denominator),
              Mathf.Abs (numerator));

          numerator /= greatestCommonDivisor;
          denominator /= greatestCommonDivisor;
          _returnNumber.NumeratorValue     = _returnNumber.NumeratorValue / greatestCommonDivisor;
          _returnNumber.DenominatorValue   = _returnNumber.DenominatorValue / greatestCommonDivisor;

          ++safety;

          if (safety > fallBack)
          {
            Debug.LogError ("SAFETY");
            break;
          }
        }
      }
      else
      {
        // Reached when the numerator equals the denominator's magnitude or either is zero.
        // Dividing by the numerator turns 4/4 into 1/1, and a zero numerator leaves the fraction
        // as it is.
        greatestCommonDivisor = numerator;

        if (numerator != 0 && greatestCommonDivisor != 0)
        {
          _returnNumber.NumeratorValue = numerator / greatestCommonDivisor;
        }
        if (denominator != 0 && greatestCommonDivisor != 0)
        {
          _returnNumber.DenominatorValue = denominator / greatestCommonDivisor;
        }
      }
    }

    /// <summary>
    /// Uses Euclid's algorithm; the first argument's incoming value is ignored. The last nonzero
    /// remainder is the result: 12 and 8 give remainder 4 and then 0, so 4. A result that does not
    /// divide both inputs falls back to 1. The second input must be nonzero.
    /// </summary>
    private static int GreatestCommonDivisor (int _greatestCommonDivisor, int _numerator, int _denominator)
    {
      int dividend = _numerator;
      int divisor = _denominator;
      int remainder = 0;

      if (dividend % divisor == 0)
      {
        _greatestCommonDivisor = divisor;
      }
      else
      {
        while (dividend % divisor != 0)
        {
          remainder = dividend % divisor;
          dividend = divisor;
          divisor = remainder;
        }

        _greatestCommonDivisor = remainder;
      }

      if (_numerator % _greatestCommonDivisor != 0)
      {
        _greatestCommonDivisor = 1;
      }
      else if (_denominator % _greatestCommonDivisor != 0)
      {
        _greatestCommonDivisor = 1;
      }

      return _greatestCommonDivisor;
    }

    private static void GetDenominatorMultiplier (
      int _denLeft, int _denRight, out int _leftMultiplier, out int _rightMultiplier)
    {
      if (_denLeft == _denRight)
      {
        _leftMultiplier = 1;
        _rightMultiplier = 1;
      }

      // Each side is scaled by the other side's denominator, giving both the common denominator
      // left times right. For example, 1/2 and 1/3 become 3/6 and 2/6.
      _leftMultiplier = _denRight;
      _rightMultiplier = _denLeft;
    }

    /// <summary>
    /// Scaling the numerator and denominator alike keeps the fraction's value.
    /// </summary>
    private static void UpdateNumberDenominatorMultiplier (Number _number, int _multiplier)
    {
      _number.NumeratorValue      *= _multiplier;
      _number.DenominatorValue    *= _multiplier;
    }

    private static void CopyValueList (List<Number> _valueList, List<Number> _values)
    {
      for (int index = 0; index < _valueList.Count; ++index)
      {
        _valueList[index].PreCalculateValue ();
        _values.Add (_valueList[index].GetCopy ());
        _values[index].ConvertToFraction ();
      }
    }

    private static void CopyOperationList (List<OperationType> _operationList, List<OperationType> _operations)
    {
      for (int index = 0; index < _operationList.Count; ++index)
      {
        _operations.Add (_operationList[index]);
      }
    }

    /// <summary>
    /// Zero is redrawn, so a range that can draw only 0 is widened by two first.
    /// </summary>
    public static int GetRandomNumber (int _min, int _max)
    {
      // The int form of Random.Range excludes the maximum, so a range of 0 to 1 can only draw 0.
      // Widened to 0 to 3, it draws 1 or 2.
      if (_min == 0 && _max <= 1)
      {
        _max += 2;
      }

      int returnInt = UnityEngine.Random.Range (_min, _max);

      while (returnInt == 0)
      {
        returnInt = UnityEngine.Random.Range (_min, _max);
      }

      return returnInt;
    }

    public static bool IsPrime (int number)
    {
      if (number <= 1)
      {
        return false;
      }
      else if (number == 2)
      {
        return true;
      }
      else if (number % 2 == 0)
      {
        return false;
      }

      // Only odd divisors up to the square root need testing. 25 has boundary 5 and fails at 5; 23
      // has boundary 4 and passes.
      int boundary = (int) System.Math.Floor (System.Math.Sqrt (number));

      for (int i = 3; i <= boundary; i += 2)
      {
        if (number % i == 0)
          return false;
      }

      return true;
    }
  }
}
