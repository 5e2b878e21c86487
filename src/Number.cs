/*
 * Represents an integer operand whose originalValue becomes PrecalculatedValue after optional
 * runtime randomization, power or square root. It can then be turned into numerator/denominator
 * form and converted to a measurement unit. GetCopy snapshots the computed state for arithmetic.
 * The fraction fields support checks for wholeness, sign and mixed form, and drive the generation
 * of plausible wrong answers and ratio-scaled correct ones. Character helpers expose the original
 * value as digits or Roman numerals.
 */
using SchoolProject.Math;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [System.Serializable]
    public class Number : Variable
    {
        [SerializeField] private bool useRandomMinMax = false;

        public bool FoldoutSpecial;

        [SerializeField] private bool isRoman = false;

        [SerializeField] private UnitType unitType;
        [SerializeField] private UnitLength unitLength;
        [SerializeField] private UnitWeight unitWeight;
        [SerializeField] private UnitVolume unitVolume;

        [SerializeField] private bool CalculateAsMeasurement = false;

        // Original value for 
        // 1. Randomizer
        // 2. Root
        // 3. Power
        [SerializeField] private int originalValue = 1;

        [SerializeField] private int randomMin = 1;
        [SerializeField] private int randomMax = 10;

        // Properties
        public int OriginalValue 
        { 
            get
            {
                return originalValue;
            }
            set
            {
                // Only writes through this property map 0 to 1; the constructors, Randomize and
                // CalculateRoot write the field directly.
                if(value == 0)
                {
                    value = 1;
                }
                originalValue = value;
            }
        }
        public bool IsAnswerCorrect { get; set; }
        public bool UseRandomMinMax { get => useRandomMinMax; set => useRandomMinMax = value; }
        public int RandomMin { get => randomMin; set => randomMin = value; }
        public int RandomMax { get => randomMax; set => randomMax = value; }
        public bool CalculateAsFraction { get; set; }
        public int NumeratorValue { get; set; }
        public bool IsZeroValue { get; set; }
        public int DenominatorValue { get; set; }
        /// <summary>
        /// Set only by CheckMixedFraction, together with IsMixedFraction, and carried over by
        /// GetCopy.
        /// </summary>
        public int MixedValue { get; private set; }
        public bool IsFractionPositive { get; set; }
        public bool IsMixedFraction { get; private set; }
        public bool IsRoman { get => isRoman; set => isRoman = value; }
        public UnitType UnitType { get => unitType; set => unitType = value; }
        public UnitLength UnitLength { get => unitLength; set => unitLength = value; }
        public UnitWeight UnitWeight { get => unitWeight; set => unitWeight = value; }
        public UnitVolume UnitVolume { get => unitVolume; set => unitVolume = value; }


        public Number()
        {

        }

        public Number(int _value)
        {
            originalValue = _value;
        }

        public Number(int _value, float _precalculatedValue, bool _calculateAsFraction, int _numeratorValue, int _denominatorValue)
        {
            originalValue = _value;
            PrecalculatedValue = _precalculatedValue;
            CalculateAsFraction = _calculateAsFraction;
            NumeratorValue = _numeratorValue;
            DenominatorValue = _denominatorValue;
        }

        /// <summary>
        /// Full-state constructor used by GetCopy; the last flag becomes CalculateAsMeasurement.
        /// </summary>
        private Number(int _value, float _precalculatedValue, bool _calculateAsFraction, int _numeratorValue, int _denominatorValue, 
            bool _useRoot, bool _usePower, int _root, int _power, 
            UnitType _unitType, UnitLength _unitLength, UnitWeight _unitWeight, UnitVolume _unitVolume, bool _convertedToMeasurementUnit)
        {
            originalValue = _value;
            PrecalculatedValue = _precalculatedValue;
            CalculateAsFraction = _calculateAsFraction;
            NumeratorValue = _numeratorValue;
            DenominatorValue = _denominatorValue;
            UseRoot = _useRoot;
            UsePower = _usePower;
            Root = _root;
            Power = _power;
            UnitType = _unitType;
            UnitLength = _unitLength;
            UnitWeight = _unitWeight;
            UnitVolume = _unitVolume;
            CalculateAsMeasurement = _convertedToMeasurementUnit;
        }

        /// <summary>
        /// Recomputes before copying so the snapshot holds the current PrecalculatedValue. The copy
        /// keeps units, fraction and mixed state, but not IsRoman or the randomization settings, so
        /// its RandomRuntime is false.
        /// </summary>
        public Number GetCopy()
        {
            PreCalculateValue();
            Number copy = new Number(originalValue, PrecalculatedValue, CalculateAsFraction, NumeratorValue, DenominatorValue, UseRoot, UsePower, 
                Root, Power, UnitType, UnitLength, UnitWeight, UnitVolume, CalculateAsMeasurement);
            copy.MixedValue = MixedValue;
            copy.IsMixedFraction = IsMixedFraction;
            return copy;
        }

        /// <summary>
        /// base.ResetRuntime clears isRandomized first, so with RandomRuntime set, the
        /// PreCalculateValue call at the end draws a new value immediately.
        /// </summary>
        public override void ResetRuntime()
        {
            base.ResetRuntime();
            CalculateAsFraction = false;
            CalculateAsMeasurement = false;
            NumeratorValue = 0;
            DenominatorValue = 0;
            PreCalculateValue();
        }

        /// <summary>
        /// Uses this number's own bounds when useRandomMinMax is set, otherwise MathBook's global
        /// bounds.
        /// </summary>
        public override void Randomize()
        {
            if(useRandomMinMax)
            {
                originalValue = MathBook.GetRandomNumber(randomMin, randomMax);
            }
            else
            {
                originalValue = MathBook.GetRandomNumber(MathBook.RandomMin, MathBook.RandomMax);
            }
        }

        public void PreCalculateValue()
        {
            if(RandomRuntime && !isRandomized)
            {
                isRandomized = true;
                Randomize();
            }

            // Power runs before root, but each applies only when the other flag is off; with both
            // set, the value stays originalValue. For example, Power 3 on 2 gives 8.
            PrecalculatedValue = originalValue;
            CalculatePower();
            CalculateRoot();
        }

        private void CalculatePower()
        {
            if (UsePower && !UseRoot)
            {
                PrecalculatedValue = Mathf.Pow(PrecalculatedValue, Power);
            }
        }

        private void CalculateRoot()
        {
            // n^1/2 = square root
            if (!UsePower && UseRoot)
            {
                // Replaces the stored value only; PrecalculatedValue already holds the negative
                // number, whose root is NaN. NaN fails the equality test below, so the loop swaps
                // in a perfect square as well.
                if(originalValue < 0)
                {
                    originalValue = 4;
                }

                // A non-square such as 10 gives about 3.16, so the loop replaces originalValue
                // with a square like 36. The stored number therefore changes as well as the
                // result.
                PrecalculatedValue = Mathf.Sqrt(PrecalculatedValue);
                // If not whole number
                while (Mathf.Floor(PrecalculatedValue) != Mathf.Ceil(PrecalculatedValue))
                {
                    // Get Possible Number, so the values is whole number when root.
                    originalValue = GetSqrtableNumber();
                    // Holds the square itself, which always passes the test, so the loop ends
                    // after one pass and the root is taken below.
                    PrecalculatedValue = originalValue;
                }
                // Roots the possibly replaced originalValue: 36 gives 6, and an untouched 49 gives
                // 7.
                PrecalculatedValue = Mathf.Floor(Mathf.Sqrt(originalValue));
            }
        }

        private int GetSqrtableNumber()
        {
            List<int> numberList = new List<int>();

            // Squares of 2 through 9, i.e. 4 up to 81, each equally likely.
            for (int i = 2; i < 10; i++)
            {
                numberList.Add((int)Mathf.Pow(i, 2));
            }

            return numberList[Random.Range(0, numberList.Count)];
        }

        public char[] GetCharacters()
        {
            return originalValue.ToString().ToCharArray();
        }

        public char[] GetCharactersRomanOriginalValue()
        {
            return Converter.GetRomanNumerator(originalValue);
        }

        public override int GetSignCount()
        {
            // If positive
            int value;
            // Zero and negatives take the else branch: "-5" counts 2 + 2 = 4 and "0" counts 1 + 2
            // = 3.
            if (originalValue > 0)
            {
                value = originalValue.ToString().Length;
            }
            // If Negative
            else
            {
                value = originalValue.ToString().Length + 2;
            }
            return value;
        }

        public bool IsWholeNumber()
        {
            // Uses the fraction fields, not PrecalculatedValue: 6/3 gives true and 7/2 gives
            // false. A zero denominator yields infinity (true) for a non-zero numerator and NaN
            // (false) for 0/0.
            float value = (float)NumeratorValue / (float)DenominatorValue;
            if (Mathf.Ceil(value) == Mathf.Floor(value))
            {
                return true;
            }
            return false;
        }

        public void ConvertToFraction()
        {
            // Guards against re-converting, so the numerator set here and any later changes to it
            // are not overwritten.
            if (CalculateAsFraction)
            {
                return;
            }

            CalculateAsFraction = true;
            // The int cast truncates toward zero, so a precalculated 2.7 becomes 2/1.
            NumeratorValue = (int)PrecalculatedValue;
            DenominatorValue = 1;

            ConvertToMeasurementUnit();
        }

        private void ConvertToMeasurementUnit()
        {
            // Returns early once the number is already flagged as converted.
            if (CalculateAsMeasurement)
            {
                return;
            }

            // Conversion happens only while MathBook has a global unit type. A differing type
            // adopts that type and MathBook's target unit for it before Converter.ConvertUnit
            // runs.
            if (MathBook.UnitType != UnitType.Nothing)
            {
                // If Type Changed
                if (UnitType != MathBook.UnitType)
                {
                    UnitType = MathBook.UnitType;
                    // Change Convert Unit
                    switch (MathBook.UnitType)
                    {
                        case UnitType.Nothing:
                            break;
                        case UnitType.Length:
                            UnitLength = MathBook.LengthConvertTo;
                            break;
                        case UnitType.Weight:
                            UnitWeight = MathBook.WeightConvertTo;
                            break;
                        case UnitType.Volume:
                            UnitVolume = MathBook.VolumeConvertTo;
                            break;
                        default:
                            break;
                    }
                }

                Converter.ConvertUnit(this);
            }
        }

        public bool IsFractionNegative()
        {
            // True only when the signs differ; a zero in either field gives false.
            if ((NumeratorValue < 0 && DenominatorValue > 0) || (NumeratorValue > 0 && DenominatorValue < 0))
            {
                return true;
            }
            return false;
        }

        public bool IsDenominatorNegative()
        {
            if (NumeratorValue > 0 && DenominatorValue < 0)
            {
                return true;
            }
            return false;
        }

        public void CheckMixedFraction()
        {
            // Integer % keeps the dividend's sign, so only positive remainders split. For 7/3, the
            // remainder is 1, giving MixedValue 2 and numerator 1 (2 1/3). A zero denominator
            // throws.
            int hasFraction = NumeratorValue % DenominatorValue;
            if (hasFraction > 0)
            {
                Debug.Log("Is Mixed Fraction");
                MixedValue = NumeratorValue / DenominatorValue;
                NumeratorValue = hasFraction;
                IsMixedFraction = true;
            }
        }

        public void RandomizeIncorrectAnswer()
        {
            if (CalculateAsFraction)
            {
                if (IsWholeNumber())
                {
                    // Random.Range(-5, 5) yields -5..4, and zero is redrawn, leaving nine non-zero
                    // offsets; for example, 3/4 shifted by +2 becomes 5/4.
                    int randomizedValue = Random.Range(-5, 5);
                    while (randomizedValue == 0)
                    {
                        randomizedValue = Random.Range(-5, 5);
                    }
                    NumeratorValue += randomizedValue;
                }
                else
                {
                    int randomizedValue = Random.Range(-5, 5);
                    while (randomizedValue == 0)
                    {
                        randomizedValue = Random.Range(-5, 5);
                    }
                    NumeratorValue += randomizedValue;
                }
            }
            else
            {
                // Outside fraction form, the wrong answer is the precalculated value shifted by
                // the same kind of non-zero offset.
                int randomizedValue = Random.Range(-5, 5);
                while (randomizedValue == 0)
                {
                    randomizedValue = Random.Range(-5, 5);
                }
                PrecalculatedValue += randomizedValue;
            }
        }

        public void RandomizeIncorrectAnswerUnitTypes()
        {
            if (CalculateAsFraction)
            {
                // A zero MathBook.UnitMultipliedBy is set to 10 in that shared static state, and
                // the numerator is scaled by 10 to match before the offset is applied.
                if (MathBook.UnitMultipliedBy == 0)
                {
                    MathBook.UnitMultipliedBy = 10;
                    NumeratorValue *= 10;
                }

                int randomizedValue = Random.Range(-5, 5);
                while (randomizedValue == 0)
                {
                    randomizedValue = Random.Range(-5, 5);
                }
                NumeratorValue += randomizedValue;
            }
            else
            {
                // Random.Range(4, 10) yields 4..9, so three of the six values divide by 10 and
                // three multiply, producing an answer wrong by a factor of ten.
                if(Random.Range(4, 10) % 2 == 0)
                {
                    PrecalculatedValue /= 10;
                }
                else
                {
                    PrecalculatedValue *= 10;
                }
            }
        }

        public void RatioRandomizeCorrectAnswerMultiply(int _value)
        {
            NumeratorValue *= _value;
        }

        public bool RatioRandomizeCorrectAnswerDivide(int _value)
        {
            // Divides only when exact, returning false and leaving the numerator unchanged
            // otherwise; a _value of 0 throws.
            if (NumeratorValue % _value == 0)
            {
                NumeratorValue /= _value;
                return true;
            }

            return false;
        }

        public float GetTotalAnswer()
        {
            float value = 0;
            // The whole case uses integer division. The mixed case rebuilds an improper fraction:
            // 2 1/3 gives (3*2 + 1)/3 ≈ 2.333.
            if (IsWholeNumber())
            {
                value = NumeratorValue / DenominatorValue;
            }
            else if (IsMixedFraction && MixedValue != 0)
            {
                value = (float)((DenominatorValue * MixedValue) + NumeratorValue) / (float)DenominatorValue;
            }
            else
            {
                value = (float)NumeratorValue / (float)DenominatorValue;
            }
            return value;
        }
    }
}
