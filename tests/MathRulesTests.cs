/*
 * Checks the math library's rules and value types directly, without a scene: precedence and lowest
 * terms, fractions and mixed numbers, powers and roots, braces, random draws, Roman numerals,
 * length units and deep clones of a part. MathBook keeps its settings in static fields, so most
 * tests reset them through UseDefaults before relying on them. GameTest's assembly attribute runs
 * these tests one at a time, so no other test changes those settings mid-run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SchoolProject.Math;
using Xunit;

namespace SchoolProject.Tests
{
    // MathBook is static, so each test sets the state it relies on.
    public class MathRulesTests
    {
        /// <summary>
        /// Copies both arguments into the lists CalculateValue takes. Value i is followed by
        /// operation i, so {2, 3, 4} with Add, Multiply, Solve reads 2 + 3 × 4, and the last
        /// operation is Solve.
        /// </summary>
        private static Number Calculate(IEnumerable<Number> _values, params OperationType[] _operations)
        {
            return MathBook.CalculateValue(_values.ToList(), _operations.ToList());
        }

        private static List<Number> Numbers(params int[] _values)
        {
            return _values.Select(v => new Number(v)).ToList();
        }

        /// <summary>
        /// Takes one operation fewer than numbers, one between each pair.
        /// </summary>
        private static Brace NewBrace(int[] _values, params SubEquationOperations[] _operations)
        {
            return new Brace { Numbers = Numbers(_values), Operations = _operations.ToList() };
        }

        private static void UseDefaults()
        {
            MathBook.UnitType = UnitType.Nothing;
            MathBook.UseRomanResult = false;
            MathBook.RandomMin = 1;
            // The empty-brace check expects draws of 1 to 4 under this maximum of 5, so the
            // maximum itself is not drawn.
            MathBook.RandomMax = 5;
        }

        /// <summary>
        /// Products and quotients come first, then the rest left to right: 2 + 3 × 4 = 14, 8 - 2 -
        /// 3 = 3, 12 ÷ 3 ÷ 2 = 2. Quotients stay exact fractions in lowest terms, so 6 ÷ 4 = 3/2
        /// and 4 ÷ 8 = 1/2.
        /// </summary>
        [Theory]
        [InlineData(new[] { 2, 3, 4 }, new[] { OperationType.Add, OperationType.Multiply, OperationType.Solve }, 14, 1)]
        [InlineData(new[] { 2, 3, 4 }, new[] { OperationType.Multiply, OperationType.Add, OperationType.Solve }, 10, 1)]
        [InlineData(new[] { 8, 2, 3 }, new[] { OperationType.Subtract, OperationType.Subtract, OperationType.Solve }, 3, 1)]
        [InlineData(new[] { 2, 5 }, new[] { OperationType.Subtract, OperationType.Solve }, -3, 1)]
        [InlineData(new[] { 12, 3, 2 }, new[] { OperationType.Divide, OperationType.Divide, OperationType.Solve }, 2, 1)]
        [InlineData(new[] { 2, 3 }, new[] { OperationType.Divide, OperationType.Solve }, 2, 3)]
        [InlineData(new[] { 6, 4 }, new[] { OperationType.Divide, OperationType.Solve }, 3, 2)]
        [InlineData(new[] { 4, 8 }, new[] { OperationType.Divide, OperationType.Solve }, 1, 2)]
        public void CalculateValue_KeepsPrecedenceAndLowestTerms(int[] _values, OperationType[] _operations, int _numerator, int _denominator)
        {
            UseDefaults();

            Number result = Calculate(Numbers(_values), _operations);

            Assert.Equal(_numerator, result.NumeratorValue);
            Assert.Equal(_denominator, result.DenominatorValue);
        }

        [Fact]
        public void Fractions_AddInLowestTermsAndSplitIntoMixedFractions()
        {
            UseDefaults();

            // 1/2 + 1/3 = 3/6 + 2/6 = 5/6, and 1/4 + 1/4 = 2/4 reduces to 1/2. The test also
            // expects GetValue(true) to give a whole number even from 3/4.
            Number sixths = Calculate(new[] { new Fraction(1, 2).GetValue(false), new Fraction(1, 3).GetValue(false) }, OperationType.Add, OperationType.Solve);
            Number half = Calculate(new[] { new Fraction(1, 4).GetValue(false), new Fraction(1, 4).GetValue(false) }, OperationType.Add, OperationType.Solve);
            Assert.Equal((5, 6), (sixths.NumeratorValue, sixths.DenominatorValue));
            Assert.Equal((1, 2), (half.NumeratorValue, half.DenominatorValue));
            Assert.True(new Fraction(3, 4).GetValue(true).IsWholeNumber());

            // 7/3 splits as 7 = 2 × 3 + 1 into 2 1/3, while the total stays 7/3, about 2.3333,
            // checked to four places.
            Number mixed = new Number(0, 0, true, 7, 3);
            mixed.CheckMixedFraction();
            Assert.True(mixed.IsMixedFraction);
            Assert.Equal((2, 1, 3), (mixed.MixedValue, mixed.NumeratorValue, mixed.DenominatorValue));
            Assert.Equal(7f / 3f, mixed.GetTotalAnswer(), 4);
        }

        [Fact]
        public void TotalAnswer_KeepsTheSignOfANegativeDivisor()
        {
            UseDefaults();

            // 6 ÷ (2 - 5) is -2; comparison and prime answers read it through GetTotalAnswer.
            Number result = Calculate(new[] { new Number(6), NewBrace(new[] { 2, 5 }, SubEquationOperations.Subtract).GetValue(false) }, OperationType.Divide, OperationType.Solve);
            Assert.Equal(-2f, result.GetTotalAnswer());
        }

        [Fact]
        public void PowerAndRoot_ApplyBeforeTheOperations()
        {
            UseDefaults();

            Number cube = new Number(2) { UsePower = true, Power = 3 };
            Number root = new Number(16) { UseRoot = true };
            // 2 cubed is 8 and the root of 16 is 4, so the sum is 12.
            Assert.Equal(12, Calculate(new[] { cube, root }, OperationType.Add, OperationType.Solve).NumeratorValue);

            // 10 has no whole root; the test asks only that the precalculated root, squared and
            // truncated to an int, give back 10.
            Number notSquare = new Number(10) { UseRoot = true };
            notSquare.PreCalculateValue();
            Assert.Equal(notSquare.OriginalValue, (int)(notSquare.PrecalculatedValue * notSquare.PrecalculatedValue));
        }

        [Fact]
        public void Brace_EvaluatesCountsSignsAndRedraws()
        {
            UseDefaults();

            Brace sum = NewBrace(new[] { 3, 4 }, SubEquationOperations.Add);
            // 2 × (3 + 4) = 14, and inside a brace 2 + 3 × 4 is 14 too, so precedence holds within
            // braces.
            Assert.Equal(14, Calculate(new[] { new Number(2), sum.GetValue(false) }, OperationType.Multiply, OperationType.Solve).NumeratorValue);
            Assert.Equal(14, NewBrace(new[] { 2, 3, 4 }, SubEquationOperations.Add, SubEquationOperations.Multiply).GetValue(false).NumeratorValue);

            // The expected counts are 6 for 12 + 3 and 9 for 12 minus -5.
            Assert.Equal(6, NewBrace(new[] { 12, 3 }, SubEquationOperations.Add).GetSignCount());
            Assert.Equal(9, NewBrace(new[] { 12, -5 }, SubEquationOperations.Subtract).GetSignCount());

            Brace half = NewBrace(new[] { 1, 2 }, SubEquationOperations.Divide);
            // 1 ÷ 2 is no whole number on its own; with true, the brace is expected to give one.
            Assert.False(half.GetValue(false).IsWholeNumber());
            Assert.True(half.GetValue(true).IsWholeNumber());

            // A brace with nothing set fills itself on GetValue with two numbers between 1 and 4
            // and one operation.
            Brace empty = new Brace();
            empty.GetValue(false);
            Assert.Equal(2, empty.Numbers.Count);
            Assert.Single(empty.Operations);
            Assert.All(empty.Numbers, n => Assert.InRange(n.OriginalValue, 1, 4));

            Brace random = NewBrace(new[] { 2, 3 }, SubEquationOperations.Add);
            // With RandomRuntime set, a second GetValue returns the same Number object; only after
            // ResetRuntime is a new one drawn.
            random.RandomRuntime = true;
            random.GetValue(false);
            Number drawn = random.Numbers[0];
            random.GetValue(false);
            Assert.Same(drawn, random.Numbers[0]);
            random.ResetRuntime();
            random.GetValue(false);
            Assert.NotSame(drawn, random.Numbers[0]);
        }

        [Fact]
        public void RandomNumber_NeverDrawsZeroAndEndsWhenTheRangeHoldsOnlyZero()
        {
            // The range 0 to 1 holds only zero. Running on the thread pool lets the test fail
            // after 5 s instead of hanging, and the draw is expected to give 1 or 2.
            Task<int> onlyZero = Task.Run(() => MathBook.GetRandomNumber(0, 1));

            Assert.True(onlyZero.Wait(5000), "the draw never ends");
            Assert.InRange(onlyZero.Result, 1, 2);
        }

        [Theory]
        [InlineData(1, "I")]
        [InlineData(4, "IV")]
        [InlineData(9, "IX")]
        [InlineData(14, "XIV")]
        [InlineData(40, "XL")]
        [InlineData(1994, "MCMXCIV")]
        public void Converter_WritesRomanNumerals(int _value, string _roman)
        {
            // 1994 is M + CM + XC + IV; 4, 9 and 40 check the subtractive pairs.
            Assert.Equal(_roman, new string(Converter.GetRomanNumerator(_value)));
        }

        /// <summary>
        /// 250 cm is 2.5 m, kept as 5/2; 3 m is 300 cm; 2 km is 2000 m.
        /// </summary>
        [Theory]
        [InlineData(UnitLength.cm, 250, UnitLength.m, 5, 2)]
        [InlineData(UnitLength.m, 3, UnitLength.cm, 300, 1)]
        [InlineData(UnitLength.km, 2, UnitLength.m, 2000, 1)]
        public void Converter_ConvertsLengthUnits(UnitLength _from, int _value, UnitLength _to, int _numerator, int _denominator)
        {
            UseDefaults();
            MathBook.UnitType = UnitType.Length;
            MathBook.LengthConvertTo = _to;

            Number length = new Number(_value) { UnitType = UnitType.Length, UnitLength = _from };
            Number result = Calculate(new[] { length }, OperationType.Solve);
            // UnitType is restored before the asserts, so a failing assert does not leave the
            // length unit set.
            MathBook.UnitType = UnitType.Nothing;

            Assert.Equal((_numerator, _denominator), (result.NumeratorValue, result.DenominatorValue));
        }

        [Fact]
        public void Part_CloneIsDeepSoRuntimeChangesStayInTheClone()
        {
            UseDefaults();
            Part part = new Part { VariableType = VariableType.Brace, NextOperation = OperationType.Add, Brace = NewBrace(new[] { 2, 3 }, SubEquationOperations.Multiply) };
            part.Brace.RandomRuntime = true;

            Part clone = part.GetClone();
            Assert.Equal((VariableType.Brace, OperationType.Add, true), (clone.VariableType, clone.NextOperation, clone.Brace.RandomRuntime));
            Assert.Equal(new[] { 2, 3 }, clone.Brace.Numbers.Select(n => n.OriginalValue));
            Assert.Equal(new[] { SubEquationOperations.Multiply }, clone.Brace.Operations);

            // Resetting, redrawing, randomizing and adding a number all act on the clone only, so
            // the original brace must still hold 2 and 3.
            clone.ResetRuntime();
            clone.Brace.GetValue(false);
            clone.Randomize();
            clone.Brace.Numbers.Add(new Number(7));

            Assert.Equal(new[] { 2, 3 }, part.Brace.Numbers.Select(n => n.OriginalValue));
        }
    }
}
