/*
 * Builds multiple-choice math assignments at runtime. The equation-based constructors store their
 * equations and call CalculateEquation. That method evaluates each equation and regenerates it
 * when the result is zero or breaks the whole-number rule. It then passes each valid result to
 * CreateAnswers, which places the solution among incorrect variants. The prime/composite
 * constructor instead fills Answers with plain number strings and marks the assignment as not
 * equation-based. Later getters build true/false or ratio answer sets from the stored equations.
 * Every answer builder writes CorrectAnswerId, so the last one called decides which slot counts as
 * correct.
 */
using SchoolProject.Math;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace SchoolProject
{
    public class AssignmentMath : Assignment
    {
        /// <summary>
        /// Number of choices offered by CreateAnswers, SetupIsPrime, SetupIsComposite and
        /// GetRatioAnswers. The correct slot is drawn with Random.Range(0, maxAnswers), and the
        /// integer overload excludes its upper bound, so the slot is 0, 1 or 2.
        /// </summary>
        static int maxAnswers = 3;
        /// <summary>
        /// Together with primeMin this limits prime/composite candidates to 3 through 99, because
        /// the integer Random.Range upper bound is exclusive.
        /// </summary>
        static int primeMax = 100;
        static int primeMin = 3;
        /// <summary>
        /// Exclusive upper bound for ratio factors, so GetRatioAnswers only ever draws 2 or 3.
        /// </summary>
        static int ratioMultiplierMax = 4;

        /// <summary>
        /// Counts regeneration attempts across this instance's recursive CalculateEquation calls.
        /// It goes back to zero only when the retry limit is passed.
        /// </summary>
        int safety = 0;

        private List<Equation> equations = new List<Equation>();

        /// <summary>
        /// Cleared by SetupIsPrime and SetupIsComposite, whose choices live in Answers rather than
        /// in equations. IsEquationAssignment returns this value.
        /// </summary>
        private bool isEquationAssignment = true;

        public List<Equation> Equations
        {
            get => equations;
            protected set => equations = value;
        }

        public ComparisonType Comparison { get; protected set; }

        /// <summary>
        /// Determines how the Assignment is calculated
        /// </summary>
        public MathAssignment MathAssignmentType { get; private set; }

        /// <summary>
        /// Adds the single equation to the list created by the field initializer, then generates
        /// its answers. Equations must be filled before CalculateEquation runs, because that method
        /// reads it.
        /// </summary>
        public AssignmentMath(CurriculumType _curriculumType, Equation _equation, MathAssignment _mathAssignmentType, string _question) : base(_curriculumType, _question)
        {
            CurriculumType = _curriculumType;

            Equations.Add(_equation);

            MathAssignmentType = _mathAssignmentType;

            CalculateEquation();
        }

        /// <summary>
        /// Keeps a reference to the caller's list, so randomized equations and their AnswersMath
        /// are also visible through it. Comparison is stored for GetAnswersComparison, which
        /// compares the first two equations.
        /// </summary>
        public AssignmentMath(CurriculumType _curriculumType, List<Equation> _equations, MathAssignment _mathAssignmentType, ComparisonType _comparison, string _question) : base(_curriculumType, _question)
        {
            CurriculumType = _curriculumType;

            Equations = _equations;
            Comparison = _comparison;

            MathAssignmentType = _mathAssignmentType;

            UnityEngine.Debug.Log($"Assignment type: {MathAssignmentType}");

            CalculateEquation();
        }

        // Prime/Composite
        public AssignmentMath(CurriculumType _curriculumType, MathAssignment _mathAssignmentType, string _question) : base(_question)
        {
            // This constructor chains to base(_question), which leaves CurriculumType unset, so it
            // is assigned here.
            CurriculumType = _curriculumType;

            MathAssignmentType = _mathAssignmentType;

            UnityEngine.Debug.Log($"Assignment type: {MathAssignmentType}");

            // Any type other than Prime takes the composite path.
            if (MathAssignmentType == MathAssignment.Prime)
            {
                SetupIsPrime();
            }
            else
            {
                SetupIsComposite();
            }
        }

        // Calculate
        public AssignmentMath(CurriculumType _curriculumType, List<Equation> _equations, MathAssignment _mathAssignmentType, string _question) : base(_curriculumType, _question)
        {
            // Same flow as the comparison constructor, except that Comparison keeps its enum
            // default.
            CurriculumType = _curriculumType;

            Equations = _equations;

            MathAssignmentType = _mathAssignmentType;

            UnityEngine.Debug.Log($"Assignment type: {MathAssignmentType}");

            CalculateEquation();
        }

        /// <summary>
        /// Based on the MathAssignment, perform a different function that calculates the numbers involved
        /// </summary>
        private void CalculateEquation()
        {
            int equationCount = Equations.Count;

            // Each equation is reduced to two index-aligned lists, one value and one NextOperation
            // per part, which MathBook.CalculateValue combines.
            for (int equationIndex = 0; equationIndex < equationCount; equationIndex++)
            {
                int partCount = Equations[equationIndex].PartList.Count;
                List<Number> numbers = new List<Number>();
                List<OperationType> operationTypes = new List<OperationType>();

                for (int partIndex = 0; partIndex < partCount; partIndex++)
                {
                    Number nm;

                    // Any part that is neither a Number nor a Brace is read as a Fraction. Braces
                    // and fractions receive the equation's whole-number flag when they evaluate.
                    if (Equations[equationIndex].PartList[partIndex].VariableType == VariableType.Number)
                    {
                        nm = Equations[equationIndex].PartList[partIndex].Number.GetCopy();
                    }
                    else if (Equations[equationIndex].PartList[partIndex].VariableType == VariableType.Brace)
                    {
                        nm = Equations[equationIndex].PartList[partIndex].Brace.GetValue(Equations[equationIndex].ForceWholeNumber);
                    }
                    else
                    {
                        nm = Equations[equationIndex].PartList[partIndex].Fraction.GetValue(Equations[equationIndex].ForceWholeNumber);
                    }

                    numbers.Add(nm);
                    operationTypes.Add(Equations[equationIndex].PartList[partIndex].NextOperation);
                }

                Number solution = MathBook.CalculateValue(numbers, operationTypes);

                // A zero result is rejected, and so is a fractional result when ForceWholeNumber
                // is set; for example, a result of 3.5 with the flag on triggers a retry. The
                // equation is then randomized and generation restarts from the first equation, so
                // answers already built for earlier equations are rebuilt.
                if (solution.IsZeroValue || (!solution.IsWholeNumber() && Equations[equationIndex].ForceWholeNumber))
                {
                    UnityEngine.Debug.LogError($"Zero value!");
                    safety++;

                    // After more than 100 attempts the method gives up. The current equation and
                    // those after it are then left without freshly built answers.
                    if (safety > 100)
                    {
                        UnityEngine.Debug.LogError($"Safety! Cannot create the equation!");
                        safety = 0;
                        return;
                    }

                    // The recursive call reruns the whole loop. The return after it stops this
                    // frame from carrying on with the rejected result.
                    Equations[equationIndex].Randomize();
                    CalculateEquation();
                    return;
                }
                else
                {
                    // Check if solution is a mixed fraction
                    solution.CheckMixedFraction();
                    // The flag is set before CreateAnswers copies the solution, which is why each
                    // incorrect copy is set back to false explicitly.
                    solution.IsAnswerCorrect = true;

                    // Create the answers for the Math Assignment
                    CreateAnswers(Equations[equationIndex], solution);
                }
            }
        }

        /// <summary>
        /// Creates the answers for a math assignment
        /// </summary>
        /// <param name="_equation">The math equation to which the answers need to be added to</param>
        /// <param name="_solution">Answer for which to create 2 more incorrect answers for</param>
        private void CreateAnswers(Equation _equation, Number _solution)
        {
            List<Number> answers = new List<Number>();

            // One slot from 0 to 2 receives the real solution; the other slots get copies changed
            // by the Number randomizers.
            int randomCorrectAnswer = UnityEngine.Random.Range(0, maxAnswers);

            for (int i = 0; i < maxAnswers; i++)
            {
                if (i == randomCorrectAnswer)
                {
                    answers.Add(_solution);
                    // With several equations each call overwrites CorrectAnswerId, so it ends up
                    // matching the slot of the last equation processed.
                    CorrectAnswerId = i;
                }
                else
                {
                    Number nm = _solution.GetCopy();
                    nm.IsAnswerCorrect = false;

                    if (MathBook.UnitType == UnitType.Nothing)
                    {
                        nm.RandomizeIncorrectAnswer();
                    }
                    else
                    {
                        nm.RandomizeIncorrectAnswerUnitTypes();
                    }

                    answers.Add(nm);
                }
            }

            // Replaces any answers left from an earlier generation attempt.
            _equation.AnswersMath = answers;
        }

        public List<bool> GetPrimeCompositeTrueFalseAnswers()
        {
            // Only the first equation is judged. Its total is truncated to an int before the prime
            // test, so 7.9 is tested as 7.
            Number solution = Equations[0].GetCorrectAnswer();

            bool answer;
            if (MathAssignmentType == MathAssignment.Prime)
            {
                answer = MathBook.IsPrime((int)solution.GetTotalAnswer());
            }
            else
            {
                answer = !(MathBook.IsPrime((int)solution.GetTotalAnswer()));
            }

            List<bool> answers = new List<bool>();
            // The two slots always hold opposite values, and CorrectAnswerId points at the slot
            // equal to the true statement. Example: a total of 9 on a Prime assignment gives
            // false; if slot 1 is chosen, the list is [true, false] and CorrectAnswerId is 1.
            int randomCorrectAnswer = UnityEngine.Random.Range(0, 2);

            for (int i = 0; i < 2; i++)
            {
                if (i == randomCorrectAnswer)
                {
                    answers.Add(answer);
                    CorrectAnswerId = i;
                }
                else
                {
                    if (answer)
                    {
                        answers.Add(false);
                    }
                    else
                    {
                        answers.Add(true);
                    }
                }
            }

            return answers;
        }

        /// <summary>
        /// Fills Answers with three numbers from 3 to 99. The correct slot is redrawn until it is
        /// prime and the other slots until they are not, so exactly one choice is prime.
        /// </summary>
        private void SetupIsPrime()
        {
            isEquationAssignment = false;

            List<string> answers = new List<string>();
            int randomCorrectAnswer = UnityEngine.Random.Range(0, maxAnswers);

            for (int i = 0; i < maxAnswers; i++)
            {
                if (i == randomCorrectAnswer)
                {
                    int result = UnityEngine.Random.Range(primeMin, primeMax);

                    while (!MathBook.IsPrime(result))
                    {
                        result = UnityEngine.Random.Range(primeMin, primeMax);
                    }

                    answers.Add(result.ToString());

                    CorrectAnswerId = i;
                }
                else
                {
                    int result = UnityEngine.Random.Range(primeMin, primeMax);

                    while (MathBook.IsPrime(result))
                    {
                        result = UnityEngine.Random.Range(primeMin, primeMax);
                    }

                    answers.Add(result.ToString());
                }
            }

            Answers = answers;
        }

        /// <summary>
        /// Mirror of SetupIsPrime: the correct slot is redrawn until it is not prime and the other
        /// two until they are prime, so exactly one listed number is non-prime.
        /// </summary>
        private void SetupIsComposite()
        {
            isEquationAssignment = false;

            List<string> answers = new List<string>();
            int randomCorrectAnswer = UnityEngine.Random.Range(0, maxAnswers);

            for (int i = 0; i < maxAnswers; i++)
            {
                if (i == randomCorrectAnswer)
                {
                    int result = UnityEngine.Random.Range(primeMin, primeMax);

                    while (MathBook.IsPrime(result))
                    {
                        result = UnityEngine.Random.Range(primeMin, primeMax);
                    }
                    UnityEngine.Debug.Log(result);
                    answers.Add(result.ToString());

                    CorrectAnswerId = i;
                }
                else
                {
                    int result = UnityEngine.Random.Range(primeMin, primeMax);

                    while (!MathBook.IsPrime(result))
                    {
                        result = UnityEngine.Random.Range(primeMin, primeMax);
                    }
                    UnityEngine.Debug.Log(result);
                    answers.Add(result.ToString());
                }
            }

            Answers = answers;
        }

        /// <summary>
        /// Returns the first equation's choices, which CreateAnswers built during construction.
        /// </summary>
        public List<Number> GetAnswers()
        {
            return Equations[0].AnswersMath;
        }

        /// <summary>
        /// Needs at least two equations. Only the first two correct answers are compared, in order,
        /// as the left and right values.
        /// </summary>
        public List<bool> GetAnswersComparison()
        {
            List<Number> answers = new List<Number>();

            for (int i = 0; i < Equations.Count; i++)
            {
                answers.Add(Equations[i].GetCorrectAnswer());
            }

            bool answer = false;
            answer = GetComparisonResult(Comparison, answers[0].GetTotalAnswer(), answers[1].GetTotalAnswer());

            List<bool> toggleComparisons = new List<bool>();

            // As with prime/composite, the two toggles are opposites. Example: Larger with totals
            // 5 and 3 gives true at the random slot and false in the other slot.
            int randomCorrectAnswer = UnityEngine.Random.Range(0, 2);

            for (int i = 0; i < 2; i++)
            {
                if (i == randomCorrectAnswer)
                {
                    toggleComparisons.Add(answer);
                    CorrectAnswerId = i;
                }
                else
                {
                    if (answer)
                    {
                        toggleComparisons.Add(false);
                    }
                    else
                    {
                        toggleComparisons.Add(true);
                    }
                }
            }

            return toggleComparisons;
        }

        private bool GetComparisonResult(ComparisonType _comparison, float _value, float _secondValue)
        {
            // Values are compared as floats, so Equal needs an exact match. Any ComparisonType not
            // listed yields false.
            switch (_comparison)
            {
                case ComparisonType.Larger: return _value > _secondValue;
                case ComparisonType.LargerEqual: return _value >= _secondValue;
                case ComparisonType.Less: return _value < _secondValue;
                case ComparisonType.LessEqual: return _value <= _secondValue;
                case ComparisonType.Equal: return _value == _secondValue;

                default:
                    return false;
            }
        }

        public override bool IsEquationAssignment()
        {
            return isEquationAssignment;
        }

        /// <summary>
        /// Returns three candidate sets, each holding one number per equation. If any correct total
        /// is odd, every number is multiplied by the same factor of 2 or 3. If all totals are even,
        /// fresh copies are instead divided by a factor until every
        /// RatioRandomizeCorrectAnswerDivide call returns true.
        /// </summary>
        public List<List<Number>> GetRatioAnswers() // start bij 2
        {
            List<Number> answers = new List<Number>();

            int randomCorrectAnswerMultiplier = UnityEngine.Random.Range(2, ratioMultiplierMax);

            for (int i = 0; i < Equations.Count; i++)
            {
                answers.Add(Equations[i].GetCorrectAnswer().GetCopy());
            }

            bool hasOddNumbers = RatioHasOddNumbers(answers);

            if (hasOddNumbers)
            {
                for (int i = 0; i < Equations.Count; i++)
                {
                    answers[i].RatioRandomizeCorrectAnswerMultiply(randomCorrectAnswerMultiplier);
                }
            }

            if (!hasOddNumbers)
            {
                // The set starts out holding false to force a first pass. Each pass redraws the
                // factor and rebuilds the copies from the equations, and the loop ends only when
                // no equation reported false. With no equations the set stays empty and the loop
                // exits at once.
                HashSet<bool> allEvenBooleans = new HashSet<bool>() { false };
                int multipleMax = ratioMultiplierMax;

                while (allEvenBooleans.Contains(false))
                {
                    randomCorrectAnswerMultiplier = UnityEngine.Random.Range(2, multipleMax);

                    allEvenBooleans.Clear();

                    if (answers.Count > 0)
                    {
                        answers.Clear();
                    }

                    for (int i = 0; i < Equations.Count; i++)
                    {
                        answers.Add(Equations[i].GetCorrectAnswer().GetCopy());

                        bool isEven = answers[i].RatioRandomizeCorrectAnswerDivide(randomCorrectAnswerMultiplier);

                        if (!allEvenBooleans.Contains(isEven))
                        {
                            allEvenBooleans.Add(isEven);
                        }
                    }
                }
            }

            List<List<Number>> randomizedAnswers = new List<List<Number>>();

            // The correct set goes into a random slot of three. Each other slot copies every
            // number and randomizes one randomly chosen position.
            int trueFalseAnswer = UnityEngine.Random.Range(0, maxAnswers);

            for (int i = 0; i < maxAnswers; i++)
            {
                if (i == trueFalseAnswer)
                {
                    // The list built above is stored as is rather than copied.
                    randomizedAnswers.Add(answers);
                    CorrectAnswerId = i;
                }
                else
                {
                    List<Number> incorrectAnswer = new List<Number>();
                    int randomIncorrectIndex = UnityEngine.Random.Range(0, answers.Count);

                    for (int j = 0; j < answers.Count; j++)
                    {
                        Number tempNum = answers[j].GetCopy();

                        if (j == randomIncorrectIndex)
                        {
                            tempNum.RandomizeIncorrectAnswer();
                        }

                        incorrectAnswer.Add(tempNum);
                    }

                    randomizedAnswers.Add(incorrectAnswer);
                }
            }

            return randomizedAnswers;
        }

        /// <summary>
        /// Each total is truncated to an int before the parity test, so 3.5 counts as odd and 4.5
        /// as even. An empty list returns false.
        /// </summary>
        private bool RatioHasOddNumbers(List<Number> _correctAnswer)
        {
            for (int i = 0; i < _correctAnswer.Count; i++)
            {
                if ((int)_correctAnswer[i].GetTotalAnswer() % 2 != 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
