/*
 * Shared base asset for math assignments, holding a random range and a foldout flag that are all
 * hidden from the inspector.
 */
using UnityEngine;

namespace SchoolProject
{
    public class OperationMathScr : AssignmentScr
    {
        [Header("Random number settings")]
        [HideInInspector]
        public int RandomMin;
        [HideInInspector]
        public int RandomMax;

        [HideInInspector]
        public bool Foldout;
    }
}
