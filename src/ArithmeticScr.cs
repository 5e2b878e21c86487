/*
 * Editor-created asset for an arithmetic assignment. It adds a whole-number rule and a hidden list
 * of equation parts to the random-number settings it inherits.
 */
using SchoolProject.Math;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Assignment_Arithmetic_", menuName = "SchoolProject/Curriculum/Math/Lectures/Assignments/Arithmetic", order = 0)]
    public class ArithmeticScr : OperationMathScr
    {
        [Tooltip("Forces an equation result to be a whole number and not a fraction")]
        public bool ForceWholeNumber;

        [HideInInspector]
        public List<Part> PartList = new List<Part>();
    }
}
