/*
 * Models a fraction whose top and bottom are each a chain of parts, where every part is a number
 * or a brace followed by the operation that links it to the next part. GetValue evaluates each
 * side through MathBook.CalculateValue, then divides top by bottom with one more CalculateValue
 * call. When a whole result is forced, it keeps calling Randomize until the quotient is whole.
 * Randomize rebuilds both sides from scratch and writes each drawn operation both to an order list
 * and into the matching part. The count and offset methods measure how many characters each side
 * spans, using the parts' sign counts plus the numbers of parts and operations, and report
 * half-widths and the gap between them.
 */
using SchoolProject.Math;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    [System.Serializable]
    public class Fraction : Variable
    {
        public bool FoldoutUp;
        public bool FoldoutBottom;
        /// <summary>
        /// Upper bound passed to Random.Range(1, max), which excludes max for ints, so the default
        /// of 2 always yields exactly one numerator part.
        /// </summary>
        public int RandomOperationsMaxNumerator = 2;
        public int RandomOperationsMaxDenominator = 2;

        /// <summary>
        /// Numerator parts, kept index-aligned with operationOrderListNumerator: Randomize copies
        /// entry i of the order list into part i's NextOperation.
        /// </summary>
        [SerializeField] private List<FractionPart> fractionNumeratorValues = new List<FractionPart>();
        /// <summary>
        /// Consulted only by the width counts; GetValue reads operations from each part's
        /// NextOperation instead.
        /// </summary>
        [SerializeField] private List<OperationType> operationOrderListNumerator = new List<OperationType>();

        [SerializeField] private List<FractionPart> fractionDenominatorValues = new List<FractionPart>();
        [SerializeField] private List<OperationType> operationOrderListDenominator = new List<OperationType>();

        // Properties
        public List<FractionPart> FractionNumeratorValues { get => fractionNumeratorValues; set => fractionNumeratorValues = value; }
        public List<OperationType> OperationOrderListNumerator { get => operationOrderListNumerator; protected set => operationOrderListNumerator = value; }
        public List<FractionPart> FractionDenominatorValues { get => fractionDenominatorValues; set => fractionDenominatorValues = value; }
        public List<OperationType> OperationOrderListDenominator { get => operationOrderListDenominator; protected set => operationOrderListDenominator = value; }

        public Fraction() { }

        /// <summary>
        /// Builds a single-number fraction, for example Fraction(3, 4): one Solve-terminated Number
        /// part per side and one Solve entry per order list. The numerator count is then 1 + 1 - 1
        /// + 1 digit = 2.
        /// </summary>
        public Fraction(int _numerator, int _denominator)
        {
            fractionNumeratorValues.Add(new FractionPart(VariableType.Number, OperationType.Solve, new Number(_numerator)));
            fractionDenominatorValues.Add(new FractionPart(VariableType.Number, OperationType.Solve, new Number(_denominator)));

            operationOrderListNumerator.Add(OperationType.Solve);
            operationOrderListDenominator.Add(OperationType.Solve);
        }

        /// <summary>
        /// Truncates the half-width of the wider side; a side counting 5 gives 2.5, which becomes
        /// 2.
        /// </summary>
        public override int GetSignCount()
        {
            return (int)GetLongerSideCount();
        }

        /// <summary>
        /// Returns half the character count of the wider side, or of either side when they are
        /// equal.
        /// </summary>
        public float GetLongerSideCount()
        {
            float numeratorCount = GetNumeratorCount();
            float denominatorCount = GetDenominatorCount();

            if (numeratorCount > denominatorCount)
            {
                return numeratorCount / 2;
            }
            else if (numeratorCount < denominatorCount)
            {
                return denominatorCount / 2;
            }
            else
            {
                return numeratorCount / 2;
            }
        }

        /// <summary>
        /// Non-zero only when the denominator is wider: a count of 2 over 6 gives 6/2 - 2/2 = 2,
        /// the half-difference that centres the shorter side.
        /// </summary>
        public float GetNumeratorOffset()
        {
            float numeratorCount = GetNumeratorCount();
            float denominatorCount = GetDenominatorCount();

            if (numeratorCount > denominatorCount)
            {
                return 0;
            }
            else if (numeratorCount < denominatorCount)
            {
                float bigger = denominatorCount/ 2;
                float smaller = numeratorCount / 2;
                return bigger - smaller;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Mirror of GetNumeratorOffset: the denominator is shifted only when the numerator is
        /// wider, for example 7 over 3 gives 3.5 - 1.5 = 2.
        /// </summary>
        public float GetDenominatorOffset()
        {
            float numeratorCount = GetNumeratorCount();
            float denominatorCount = GetDenominatorCount();

            if (numeratorCount > denominatorCount)
            {
                float bigger = numeratorCount / 2;
                float smaller = denominatorCount / 2;
                return bigger - smaller;
            }
            else if (numeratorCount < denominatorCount)
            {
                return 0;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds parts plus operations minus one, then each part's own sign count. Parts "12" and
        /// "3" with two operations give 2 + 2 - 1 + 2 + 1 = 6. Empty lists give -1.
        /// </summary>
        private float GetNumeratorCount()
        {
            int count = fractionNumeratorValues.Count + operationOrderListNumerator.Count - 1;
            for (int i = 0; i < fractionNumeratorValues.Count; i++)
            {
                count += fractionNumeratorValues[i].GetSignCount();
            }
            return count;
        }

        private float GetDenominatorCount()
        {
            int count = fractionDenominatorValues.Count + operationOrderListDenominator.Count - 1;
            for (int i = 0; i < fractionDenominatorValues.Count; i++)
            {
                count += fractionDenominatorValues[i].GetSignCount();
            }
            return count;
        }

        /// <summary>
        /// Randomizes at most once per runtime cycle when RandomRuntime is set, because
        /// isRandomized stays true until ResetRuntime clears it.
        /// </summary>
        public override Number GetValue(bool _forceWholeNumber)
        {
            if(RandomRuntime && !isRandomized)
            {
                isRandomized = true;
                Randomize();
            }

            // Values and operations are drawn from the same part list in the same order, so both
            // lists passed to CalculateValue have one entry per part.
            List<Number> valuesFractionNumeratorList = FractionPartToNumberList(fractionNumeratorValues, _forceWholeNumber);
            List<OperationType> operationFractionNumeratorList = FractionPartToOperationList(fractionNumeratorValues);
            
            Number fractionNumerator = MathBook.CalculateValue(valuesFractionNumeratorList, operationFractionNumeratorList);

            List<Number> valuesFractionDenominatorList = FractionPartToNumberList(fractionDenominatorValues, _forceWholeNumber);
            List<OperationType> operationFractionDenominatorList = FractionPartToOperationList(fractionDenominatorValues);

            Number fractionDenominator = MathBook.CalculateValue(valuesFractionDenominatorList, operationFractionDenominatorList);

            // The final quotient is computed as a two-value expression, numerator Divide
            // denominator, using the same MathBook evaluator as each side.
            List<Number> valuesFraction = new List<Number>() { fractionNumerator, fractionDenominator };
            List<OperationType> operationsFraction = new List<OperationType>() { OperationType.Divide };

            Number fractionAnswer = MathBook.CalculateValue(valuesFraction, operationsFraction);
            // If answer is not whole number
            if (_forceWholeNumber)
            {
                // Each pass fully rebuilds both sides through Randomize, even when RandomRuntime
                // is off, so authored parts are replaced. It repeats until the result's
                // NumeratorValue/DenominatorValue ratio is whole.
                while (!fractionAnswer.IsWholeNumber())
                {
                    Randomize();

                    valuesFractionNumeratorList = FractionPartToNumberList(fractionNumeratorValues, _forceWholeNumber);
                    operationFractionNumeratorList = FractionPartToOperationList(fractionNumeratorValues);

                    fractionNumerator = MathBook.CalculateValue(valuesFractionNumeratorList, operationFractionNumeratorList);

                    valuesFractionDenominatorList = FractionPartToNumberList(fractionDenominatorValues, _forceWholeNumber);
                    operationFractionDenominatorList = FractionPartToOperationList(fractionDenominatorValues);

                    fractionDenominator = MathBook.CalculateValue(valuesFractionDenominatorList, operationFractionDenominatorList);

                    valuesFraction = new List<Number>() { fractionNumerator, fractionDenominator };
                    operationsFraction = new List<OperationType>() { OperationType.Divide };

                    fractionAnswer = MathBook.CalculateValue(valuesFraction, operationsFraction);
                }
            }
            return fractionAnswer;
        }

        /// <summary>
        /// Number parts contribute a precalculated copy; Brace parts evaluate themselves with the
        /// same whole-number flag.
        /// </summary>
        private List<Number> FractionPartToNumberList(List<FractionPart> _fractionPart, bool _forceWholeNumber)
        {
            List<Number> list = new List<Number>();
            for (int i = 0; i < _fractionPart.Count; i++)
            {
                list.Add(_fractionPart[i].GetValue(_forceWholeNumber));
            }
            return list;
        }

        /// <summary>
        /// Yields one operation per part, normally ending in Solve, so it lines up with
        /// FractionPartToNumberList's output.
        /// </summary>
        private List<OperationType> FractionPartToOperationList(List<FractionPart> _fractionPart)
        {
            List<OperationType> list = new List<OperationType>();
            for (int i = 0; i < _fractionPart.Count; i++)
            {
                list.Add(_fractionPart[i].NextOperation);
            }
            return list;
        }

        public override void Randomize()
        {
            // All four lists are cleared only when the numerator already has parts; otherwise the
            // new entries are appended to whatever the denominator lists hold.
            if(FractionNumeratorValues.Count > 0)
            {
                fractionNumeratorValues.Clear();
                fractionDenominatorValues.Clear();
                operationOrderListNumerator.Clear();
                operationOrderListDenominator.Clear();
            }

            // Random.Range with int arguments excludes the upper bound, so each side gets between
            // 1 and max - 1 parts.
            int randomOperationMaxNumerator = Random.Range(1, RandomOperationsMaxNumerator);
            int randomOperationMaxDenominator = Random.Range(1, RandomOperationsMaxDenominator);

            // Operation
            for (int i = 0; i < randomOperationMaxNumerator; i++)
            {
                // Draws an index over all OperationType names and casts it back to the enum.
                int random = Random.Range(0, System.Enum.GetNames(typeof(OperationType)).Length);

                ///////////////////////
                // Make sure that last number not multiplied/divided/root()
                if (i == randomOperationMaxNumerator - 1)
                {
                    // Solve closes the last part and is barred from every earlier part.
                    random = (int)OperationType.Solve;
                }

                if (i < randomOperationMaxNumerator - 1)
                {
                    while (random == (int)OperationType.Solve)
                    {
                        random = Random.Range(0, System.Enum.GetNames(typeof(OperationType)).Length);
                    }
                }
                ///////////////////////

                operationOrderListNumerator.Add((OperationType)random);
            }

            // Operation
            for (int i = 0; i < randomOperationMaxDenominator; i++)
            {
                // Same rule as the numerator loop: the final entry is forced to Solve, and earlier
                // entries redraw until they are not Solve.
                int random = Random.Range(0, System.Enum.GetNames(typeof(OperationType)).Length);
                ///////////////////////
                // Make sure that last number not multiplied/divided/root()
                if (i == randomOperationMaxDenominator - 1)
                {
                    random = (int)OperationType.Solve;
                }

                if (i < randomOperationMaxDenominator - 1)
                {
                    while (random == (int)OperationType.Solve)
                    {
                        random = Random.Range(0, System.Enum.GetNames(typeof(OperationType)).Length);
                    }
                }
                ///////////////////////

                operationOrderListDenominator.Add((OperationType)random);
            }

            // Part i takes operation i, so each part's NextOperation matches the order list at the
            // same index.
            for (int i = 0; i < randomOperationMaxNumerator; i++)
            {
                // Five of the ten values 0..9 are even, which gives an equal chance of a random
                // Number within MathBook's global bounds or a new Brace.
                bool isValue = Random.Range(0, 10) % 2 == 0;
                if (isValue)
                {
                    fractionNumeratorValues.Add(new FractionPart(VariableType.Number, operationOrderListNumerator[i], new Number(MathBook.GetRandomNumber(MathBook.RandomMin, MathBook.RandomMax))));
                }
                else
                {
                    fractionNumeratorValues.Add(new FractionPart(VariableType.Brace, operationOrderListNumerator[i], new Brace()));
                }
            }

            for (int i = 0; i < randomOperationMaxDenominator; i++)
            {
                bool isValue = Random.Range(0, 10) % 2 == 0;
                if (isValue)
                {
                    fractionDenominatorValues.Add(new FractionPart(VariableType.Number, operationOrderListDenominator[i], new Number(MathBook.GetRandomNumber(MathBook.RandomMin, MathBook.RandomMax))));
                }
                else
                {
                    fractionDenominatorValues.Add(new FractionPart(VariableType.Brace, operationOrderListDenominator[i], new Brace()));
                }
            }
        }

        /// <summary>
        /// Clears this fraction's randomization flag and each part's runtime state, so the next
        /// GetValue with RandomRuntime set draws again.
        /// </summary>
        public override void ResetRuntime()
        {
            isRandomized = false;
            for (int i = 0; i < fractionNumeratorValues.Count; i++)
            {
                fractionNumeratorValues[i].ResetRuntime();
            }
            for (int i = 0; i < fractionDenominatorValues.Count; i++)
            {
                fractionDenominatorValues[i].ResetRuntime();
            }
        }
    }
}
