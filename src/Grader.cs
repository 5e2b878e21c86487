/*
 * Maps a percentage to a grade through fixed thresholds, and averages a list of integer grades
 * through the same mapping. GetGPA keeps its count, sum and average in static fields that every
 * call overwrites.
 */
namespace SchoolProject
{
  using System.Collections.Generic;
  using UnityEngine;

  public static class Grader
  {
    private static int gradesCount = 0;
    private static int gradesSum = 0;
    private static float percentage = 0.0f;

    public static float GetGrade (float _percentage)
    {
      // Thresholds: at least 100 gives 5, at least 90 gives 4, at least 80 gives 3, and anything
      // lower gives 1.
      if (_percentage >= 100.0f)
      {
        return 5.0f;
      }
      if (_percentage >= 90.0f)
      {
        return 4.0f;
      }
      if (_percentage >= 80.0f)
      {
        return 3.0f;
      }
      return 1.0f;
    }

    public static float GetGPA (List<int> _grades)
    {
      gradesCount = _grades.Count;
      gradesSum = 0;

      for (int index = 0; index < gradesCount; ++index)
      {
        gradesSum += _grades[index];
      }

      // Integer division truncates the mean before it is stored as a float. For example, grades 90
      // and 89 give 179 / 2 = 89, which GetGrade maps to 3.
      percentage = gradesSum / gradesCount;

      return GetGrade (percentage);
    }
  }
}
