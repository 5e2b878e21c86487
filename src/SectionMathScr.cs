/*
 * Builds math assignments for one authored section asset. Before each build, the section copies
 * its Roman-numeral and unit settings into the static MathBook state. It then picks a builder by
 * the runtime type of the authored entry: prime/composite, ratios, comparison or plain arithmetic.
 * The equation builders write a random range into MathBook and make Equation objects from the
 * entry's parts, which are wrapped in an AssignmentMath. Because these settings are static, each
 * build overwrites whatever an earlier section set.
 */
using SchoolProject.Math;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "SectionMath_", menuName = "SchoolProject/Curriculum/Sections/Math")]
    public class SectionMathScr : SectionScr
    {
        [HideInInspector] public bool FoldoutSpecial;
        [HideInInspector] public bool UseRomanResult;
        /// <summary>
        /// SetUnitTypes reads this; only the unit enum that matches this type is copied to
        /// MathBook.
        /// </summary>
        [HideInInspector] public UnitType ResultUnitType;
        [HideInInspector] public UnitLength UnitLength;
        [HideInInspector] public UnitWeight UnitWeight;
        [HideInInspector] public UnitVolume UnitVolume;

        #region Interface
        public override int GetAssignmentCount()
        {
            // In loop mode the count comes from LoopAssignmentCount and GetAssignment always reads
            // entry 0, so a count of 10 yields ten assignments built from the first entry.
            if (LoopAssignment) return LoopAssignmentCount;
            return Assignments.Count;
        }

        public override Assignment GetAssignmentRandom()
        {
            // Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count
            // - 1.
            return GetAssignment(UnityEngine.Random.Range(0, Assignments.Count));
        }

        public override Assignment GetAssignment(int _index)
        {
            // This runs on every call, so MathBook holds this section's settings even if another
            // section built an assignment in between.
            SetRomanNumerators();
            SetUnitTypes();
            if (LoopAssignment)
                _index = 0;
            Assignment assignment;
            // Entries are dispatched by runtime type; anything that is not one of the three
            // special kinds is cast to ArithmeticScr, and the cast throws for any other type.
            if (Assignments[_index] is PrimeCompositeScr)
            {
                PrimeCompositeScr primeComposite = (PrimeCompositeScr)Assignments[_index];
                if (primeComposite.IsArithmetic)
                {
                    assignment = new AssignmentMath(CurriculumType.Math, GetArithmeticPrimeCompositeEquation(primeComposite.Assignment),
                    primeComposite.GetAssignmentType(), string.Empty);
                }
                else
                {
                    // A non-arithmetic prime/composite entry builds no equation and writes no
                    // range.
                    assignment = new AssignmentMath(CurriculumType.Math, primeComposite.GetAssignmentType(), string.Empty);
                }
            }
            else if (Assignments[_index] is RatiosScr)
            {
                RatiosScr ratiosScr = (RatiosScr)Assignments[_index];
                assignment = new AssignmentMath(CurriculumType.Math, GetRatiosEquation(ratiosScr), MathAssignment.Ratios, string.Empty);
            }
            else if (Assignments[_index] is ComparisonScr)
            {
                ComparisonScr comparisonScr = (ComparisonScr)Assignments[_index];
                // The assignment carries two equations, A then B, plus the comparison type from
                // the asset.
                assignment = new AssignmentMath(CurriculumType.Math, GetCompareEquation(comparisonScr), 
                    MathAssignment.Compare, comparisonScr.GetComparisonType(), string.Empty);
            }
            else
            {
                assignment = new AssignmentMath(CurriculumType.Math,
                    GetArithmeticEquation((ArithmeticScr)Assignments[_index]), MathAssignment.Calculate, string.Empty);
            }
            return assignment;
        }

        public override List<Assignment> GetAssignments()
        {
            int count = GetAssignmentCount();
            List<Assignment> assertions = new List<Assignment>();
            for (int i = 0; i < count; i++)
                assertions.Add(GetAssignment(i));
            return assertions;
        }
        #endregion

        private Equation GetArithmeticEquation(ArithmeticScr _arithmetic, bool _isRangeOverridden = false)
        {
            // RandomMin and RandomMax are written into static MathBook state, so the last equation
            // built decides the range seen by later readers. A comparison or ratio that overrides
            // the range has written its own already.
            if (!_isRangeOverridden)
            {
                MathBook.RandomMin = _arithmetic.RandomMin;
                MathBook.RandomMax = _arithmetic.RandomMax;
            }

            // Each authored part passes through GetClone and then ResetRuntime before joining the
            // equation, and the parts keep their authored order.
            List<Part> parts = new List<Part>();
            for (int p = 0; p < _arithmetic.PartList.Count; p++)
            {
                Part part = _arithmetic.PartList[p].GetClone();
                parts.Add(part);
                parts[p].ResetRuntime();
            }
            Equation equation = new Equation(_arithmetic.ForceWholeNumber, parts, false);
            return equation;
        }

        /// <summary>
        /// Unlike GetArithmeticEquation, this always writes the asset's range and passes true for
        /// both Equation flags, whatever ForceWholeNumber says.
        /// </summary>
        private Equation GetArithmeticPrimeCompositeEquation(ArithmeticScr _arithmetic)
        {
            MathBook.RandomMin = _arithmetic.RandomMin;
            MathBook.RandomMax = _arithmetic.RandomMax;

            List<Part> parts = new List<Part>();
            for (int p = 0; p < _arithmetic.PartList.Count; p++)
            {
                Part part = _arithmetic.PartList[p].GetClone();
                parts.Add(part);
                parts[p].ResetRuntime();
            }
            Equation equation = new Equation(true, parts, true);
            return equation;
        }

        private void SetRomanNumerators()
        {
            // The flag is written in both branches, so a previous section's value never carries
            // over.
            if (UseRomanResult)
                MathBook.UseRomanResult = true;
            else
                MathBook.UseRomanResult = false;
        }

        private void SetUnitTypes()
        {
            MathBook.UnitType = ResultUnitType;
            // The multiplier is reset on every call. For UnitType.Nothing only the type and this
            // reset are written, and the convert-to fields of the other unit kinds keep their
            // earlier values.
            MathBook.UnitMultipliedBy = 0;
            switch (ResultUnitType)
            {
                case UnitType.Nothing:
                    break;

                case UnitType.Length:
                    MathBook.LengthConvertTo = UnitLength;
                    break;

                case UnitType.Weight:
                    MathBook.WeightConvertTo = UnitWeight;
                    break;

                case UnitType.Volume:
                    MathBook.VolumeConvertTo = UnitVolume;
                    break;
            }
        }

        private List<Equation> GetCompareEquation(ComparisonScr _comparisonScr)
        {
            List<Equation> equations = new List<Equation>();
            // The override is applied before both equations are built, so they draw from the
            // comparison's range.
            if (_comparisonScr.OverrideArithmeticRandomMixMax)
            {
                MathBook.RandomMin = _comparisonScr.RandomMin;
                MathBook.RandomMax = _comparisonScr.RandomMax;
            }
            // Both calls receive the override flag, so when it is off each equation writes its own
            // asset's range, and B's range is the one left in MathBook.
            equations.Add(GetArithmeticEquation(_comparisonScr.AssignmentA, _comparisonScr.OverrideArithmeticRandomMixMax));
            equations.Add(GetArithmeticEquation(_comparisonScr.AssignmentB, _comparisonScr.OverrideArithmeticRandomMixMax));

            return equations;
        }
        private List<Equation> GetRatiosEquation(RatiosScr _ratiosScr)
        {
            List<Equation> equations = new List<Equation>();
            // As with comparisons, this runs before every ratio equation is built.
            if (_ratiosScr.OverrideArithmeticRandomMixMax)
            {
                MathBook.RandomMin = _ratiosScr.RandomMin;
                MathBook.RandomMax = _ratiosScr.RandomMax;
            }
            // There is one equation per ratio entry, in list order, and an empty list gives no
            // equations.
            for (int i = 0; i < _ratiosScr.Assignments.Count; i++)
                equations.Add(GetArithmeticEquation(_ratiosScr.Assignments[i], _ratiosScr.OverrideArithmeticRandomMixMax));
            return equations;
        }
        
        private string GetQuestion(int _index)
        {
            return string.Empty;
        }
    }
}
