/*
 * Declares unit kinds and units; each unit enum runs from largest to smallest, matching
 * Converter's factor-list indexes.
 */
namespace SchoolProject.Math
{
  using System;

  public enum UnitType
  {
    Nothing,
    Length,
    Weight,
    Volume,
  }

  public enum UnitLength { km, m, cm, mm }
  public enum UnitWeight { t, kg, dag, g }
  public enum UnitVolume { CubicMeter, l, dl, ml }

  public enum RomanNumerator
  {
    I,
    V,
    X,
    L,
    C,
    D,
    M,
  }
}
