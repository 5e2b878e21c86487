/*
 * Asset for ratio questions, holding a question text, a list of arithmetic assets and an option to
 * use this asset's own random range.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Assignment_Ratios_", menuName = "SchoolProject/Curriculum/Math/Lectures/Assignments/Ratios", order = 0)]
    public class RatiosScr : OperationMathScr
    {
        [HideInInspector]
        public String Question;

        [Tooltip("Uses ComparisonScrs RandomMin and RandomMax with random values")]
        public bool OverrideArithmeticRandomMixMax;

        public List<ArithmeticScr> Assignments = new List<ArithmeticScr>();
    }
}
