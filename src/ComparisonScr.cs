/*
 * Asset that pairs two arithmetic assets as the left and right sides of a comparison. It also
 * holds an optional random-range override, a whole-number rule and a comparison operator that is
 * either fixed or picked at random.
 */
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Assignment_Comparison_", menuName = "SchoolProject/Curriculum/Math/Lectures/Assignments/Comparison", order = 0)]
    public class ComparisonScr : OperationMathScr
    {
        [Tooltip("Uses ComparisonScrs RandomMin and RandomMax with random values")]
        public bool OverrideArithmeticRandomMixMax;

        [Tooltip("Forces an equation result to be a whole number and not a fraction")]
        public bool ForceWholeNumber;

        [Tooltip("Left side")]
        public ArithmeticScr AssignmentA;

        [Tooltip("Right side")]
        public ArithmeticScr AssignmentB;

        public bool RandomComparison;
        [HideInInspector]
        public ComparisonType ComparisonType;

        public ComparisonType GetComparisonType()
        {
            if (RandomComparison)
            {
                // Draws a value from 0 to the member count minus one. That covers every
                // ComparisonType only if the enum values run contiguously from 0.
                return (ComparisonType)Random.Range(0, System.Enum.GetNames(typeof(ComparisonType)).Length);
            }
            else
            {
                return ComparisonType;
            }
        }
    }
}
