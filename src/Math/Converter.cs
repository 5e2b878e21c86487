/*
 * Converts numbers between metric units and turns integers into Roman numerals. ConvertUnit reads
 * the unit type and target units from MathBook's static fields. It then scales a Number's
 * numerator or denominator by per-step factors, so a converted value becomes an unreduced
 * fraction. GetRomanNumerator builds a value-to-symbol table just large enough for its input and
 * consumes it greedily. CharToRomanNumerator parses one symbol character back into its enum.
 */
namespace SchoolProject.Math
{
  using System.Collections.Generic;
  using UnityEngine;

  public static class Converter
  {
    /// <summary>
    /// Entry i is how many of unit i make one of unit i-1, in the unit enum's order. Entry 0 is
    /// never read by ConvertMeasurement.
    /// </summary>
    private static List<int> lengthUnits = new List<int>
    {
      1,      // km
      1000,   // m
      100,    // cm
      10,     // mm
    };

    private static List<int> weightUnits = new List<int>
    {
      1,      // t
      1000,   // kg
      100,    // dag
      10,     // g
    };

    private static List<int> volumeUnits = new List<int>
    {
      1,      // m3
      1000,   // l
      10,     // dl
      100,    // ml 
    };

    private static List<List<int>> measurementUnits = new List<List<int>>
    {
      lengthUnits,    // 0
      weightUnits,    // 1
      volumeUnits,    // 2
    };

    /// <summary>
    /// Returns the numeral as characters. Symbols such as IV stay two characters, so the result is
    /// not one character per table entry.
    /// </summary>
    public static char[] GetRomanNumerator (int _value)
    {
      List<int> numbersToSubtract = new List<int> ()
      {
        1,
      };

      List<string> numbersInRomanNumeratorCharacters = new List<string> ()
      {
        "I",
      };

      string[] romanSymbols =
      {
        "I",
        "IV",
        "V",
        "IX",
        "X",
        "XL",
        "L",
        "XC",
        "C",
        "CD",
        "D",
        "CM",
        "M",
      };

      int index = 0;
      int charNumber = 1;
      int multiply = 5;

      // Grows the table while the input is at least the largest value so far. Because multiply
      // alternates between 5 and 2, charNumber runs 1, 5, 10, 50, 100, 500, 1000, and each step
      // adds the subtractive pair before the new symbol.
      while (_value >= charNumber)
      {
        charNumber *= multiply;
        index++;

        if (index > romanSymbols.Length - 1)
        {
          index = 0;
        }

        if (multiply == 5)
        {
          multiply = 2;
          int subtraction = charNumber - charNumber / 5;
          numbersToSubtract.Add (subtraction);
          numbersInRomanNumeratorCharacters.Add (romanSymbols[index]);
        }
        else
        {
          multiply = 5;
          // Three entries back is the previous power of ten, which gives 10 - 1 = 9, 100 - 10 = 90
          // and 1000 - 100 = 900.
          int subtraction = charNumber - numbersToSubtract[numbersToSubtract.Count - 1 - 2];
          numbersToSubtract.Add (subtraction);
          numbersInRomanNumeratorCharacters.Add (romanSymbols[index]);
        }

        index++;

        if (index > romanSymbols.Length - 1)
        {
          index = 0;
        }

        numbersToSubtract.Add (charNumber);
        numbersInRomanNumeratorCharacters.Add (romanSymbols[index]);
      }

      // Largest value first, so the greedy pass below tries big symbols before small ones.
      numbersToSubtract.Reverse ();
      numbersInRomanNumeratorCharacters.Reverse ();

      string numeratorValue = string.Empty;

      // Each pass takes the first entry not above the remaining value, then restarts from the top.
      // For 14, the table 50, 40, 10, 9, 5, 4, 1 yields X and then IV. Zero or a negative input
      // returns an empty array.
      while (_value > 0)
      {
        for (int i = 0; i < numbersToSubtract.Count; ++i)
        {
          if (_value >= numbersToSubtract[i])
          {
            numeratorValue += numbersInRomanNumeratorCharacters[i];
            _value -= numbersToSubtract[i];
            break;
          }
        }
      }

      return numeratorValue.ToCharArray ();
    }

    public static RomanNumerator CharToRomanNumerator (char _character)
    {
      // Enum.Parse throws for any character that is not one of the seven symbol names.
      return (RomanNumerator) System.Enum.Parse (typeof (RomanNumerator), _character.ToString ());
    }

    public static void ConvertUnit (Number _number)
    {
      switch (MathBook.UnitType)
      {
        // With no unit type selected, the number is left unchanged.
        case UnitType.Nothing:
        {
          return;
        }

        case UnitType.Length:
        {
          ConvertMeasurement (_number, (int) _number.UnitLength,
            (int) MathBook.LengthConvertTo, 0);

          break;
        }

        case UnitType.Weight:
        {
          ConvertMeasurement (_number, (int) _number.UnitWeight,
            (int) MathBook.WeightConvertTo, 1);

          break;
        }

        case UnitType.Volume:
        {
          ConvertMeasurement (_number, (int) _number.UnitVolume,
            (int) MathBook.VolumeConvertTo, 2);

          break;
        }
      }
    }

    /// <summary>
    /// Moving to a larger unit multiplies the denominator, and moving to a smaller one multiplies
    /// the numerator. For example, 3 m to km multiplies the denominator by 1000, and 2 km to cm
    /// multiplies the numerator by 100 and then 1000. Equal units change nothing.
    /// </summary>
    private static void ConvertMeasurement (Number _number, int _unitMeasure, int _convertToMeasure, int _listIndex)
    {
      if (_unitMeasure > _convertToMeasure)
      {
        for (int index = _unitMeasure; index > _convertToMeasure; --index)
        {
          _number.DenominatorValue *= measurementUnits[_listIndex][index];
        }
      }
      else if (_unitMeasure < _convertToMeasure)
      {
        for (int index = _convertToMeasure; index > _unitMeasure; --index)
        {
          _number.NumeratorValue *= measurementUnits[_listIndex][index];
        }
      }
    }
  }
}
