using SchoolProject.Math;
using System.Collections.Generic;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// A bracketed sub-expression: numbers joined by operations, one operation fewer than numbers.
    /// </summary>
    [System.Serializable]
    public class Brace : Variable
    {
        /// <summary>
        /// A Brace without numbers of its own draws this many on first use.
        /// </summary>
        private const int defaultNumberCount = 2;

        [SerializeField] private List<Number> numbers = new List<Number>();
        [SerializeField] private List<SubEquationOperations> operations = new List<SubEquationOperations>();

        // Properties
        public List<Number> Numbers { get => numbers; set => numbers = value; }
        public List<SubEquationOperations> Operations { get => operations; set => operations = value; }

        /// <summary>
        /// Randomizes at most once per runtime cycle when RandomRuntime is set, and draws again while
        /// a whole number is forced and not reached.
        /// </summary>
        public override Number GetValue(bool _forceWholeNumber)
        {
            if (RandomRuntime && !isRandomized)
            {
                isRandomized = true;
                Randomize();
            }
            else if (numbers.Count == 0)
            {
                Randomize();
            }

            Number value = CalculateValue();

            while (_forceWholeNumber && !value.IsWholeNumber())
            {
                Randomize();
                value = CalculateValue();
            }

            return value;
        }

        /// <summary>
        /// Keeps the number count (at least two) and draws new numbers in MathBook's range and new
        /// operations between them.
        /// </summary>
        public override void Randomize()
        {
            int count = numbers.Count > 1 ? numbers.Count : defaultNumberCount;

            numbers.Clear();
            operations.Clear();

            for (int i = 0; i < count; i++)
            {
                numbers.Add(new Number(MathBook.GetRandomNumber(MathBook.RandomMin, MathBook.RandomMax)));

                if (i < count - 1)
                {
                    operations.Add((SubEquationOperations)Random.Range(0, System.Enum.GetNames(typeof(SubEquationOperations)).Length));
                }
            }
        }

        public override void ResetRuntime()
        {
            base.ResetRuntime();
            for (int i = 0; i < numbers.Count; i++)
            {
                numbers[i].ResetRuntime();
            }
        }

        /// <summary>
        /// Both brackets, every number's signs and every operator: (12 + 3) counts 2 + 3 + 1 = 6.
        /// </summary>
        public override int GetSignCount()
        {
            int count = 2 + operations.Count;
            for (int i = 0; i < numbers.Count; i++)
            {
                count += numbers[i].GetSignCount();
            }
            return count;
        }

        private Number CalculateValue()
        {
            return MathBook.CalculateValue(numbers, MathBook.ConvertSubEquationOperations(operations));
        }
    }
}
