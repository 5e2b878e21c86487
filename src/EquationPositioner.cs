/*
 * Turns an AssignmentMath into display strings and writes them to a question label and a row of
 * answer buttons. PositionAssignment picks a question format and an answer list by assignment
 * kind, and ShowTexts then writes both in SpriteColor. Equations are rendered term by term:
 * GetEquationText walks the parts and hands numbers, braces and fraction sides to helpers, each
 * adding its following operator. Numeric answers go through GetNumberText, which normalises sign
 * and mixed parts before applying MathBook's Roman and unit settings.
 */
using SchoolProject.Math;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// Shows a math assignment beside ExamPart: the question text and the answers on the answer
    /// buttons, in SpriteColor. A button the assignment kind does not use is hidden.
    /// </summary>
    public class EquationPositioner : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textQuestion = null;

        [Tooltip("The answer buttons' texts, in answer order")]
        [SerializeField] private TextMeshProUGUI[] textAnswers = null;

        /// <summary>
        /// ShowTexts reads textAnswers and buttonAnswers by the same index, so textAnswers must be
        /// at least as long as the number of buttons that receive an answer.
        /// </summary>
        [Tooltip("The answer buttons, in answer order")]
        [SerializeField] private GameObject[] buttonAnswers = null;

        /// <summary>
        /// Read on every ShowTexts call, so a change takes effect from the next PositionAssignment.
        /// </summary>
        public Color SpriteColor = Color.white;

        /// <summary>
        /// Each kind calls its own answer builder once, because the builder writes CorrectAnswerId.
        /// </summary>
        public void PositionAssignment(AssignmentMath _assignment)
        {
            // Starts empty because the Ratios and default cases append to it, while Compare and
            // Prime/Composite replace it.
            List<string> answers = new List<string>();
            string question;

            switch (_assignment.MathAssignmentType)
            {
                case MathAssignment.Compare:
                    // Needs at least two equations, read as left side, comparison sign, right
                    // side.
                    question = GetEquationText(_assignment.Equations[0]) + " " + GetComparisonSign(_assignment.Comparison) + " " + GetEquationText(_assignment.Equations[1]);
                    answers = GetTrueFalseTexts(_assignment.GetAnswersComparison());
                    break;

                case MathAssignment.Prime:
                case MathAssignment.Composite:
                    string word = _assignment.MathAssignmentType == MathAssignment.Prime ? "Prime?" : "Composite?";
                    // With an equation, the question is that equation over the word and the
                    // answers are True/False; without one, the word alone is asked and the
                    // assignment's own answer strings are shown as they are.
                    if (_assignment.IsEquationAssignment())
                    {
                        question = GetEquationText(_assignment.Equations[0]) + "\n" + word;
                        answers = GetTrueFalseTexts(_assignment.GetPrimeCompositeTrueFalseAnswers());
                    }
                    else
                    {
                        question = word;
                        answers = _assignment.Answers;
                    }
                    break;

                // Every equation becomes one term joined by " : ", so three equations read "a : b
                // : c"; each answer is a list of numbers joined the same way.
                case MathAssignment.Ratios:
                    List<string> terms = new List<string>();
                    for (int i = 0; i < _assignment.Equations.Count; i++)
                    {
                        terms.Add(GetEquationText(_assignment.Equations[i]));
                    }
                    question = string.Join(" : ", terms);

                    List<List<Number>> ratios = _assignment.GetRatioAnswers();
                    for (int i = 0; i < ratios.Count; i++)
                    {
                        answers.Add(GetRatioText(ratios[i]));
                    }
                    break;

                // Any other kind asks for the value of the first equation and shows numeric
                // answers.
                default:
                    question = GetEquationText(_assignment.Equations[0]) + " = ?";
                    List<Number> numbers = _assignment.GetAnswers();
                    for (int i = 0; i < numbers.Count; i++)
                    {
                        answers.Add(GetNumberText(numbers[i]));
                    }
                    break;
            }

            ShowTexts(question, answers);
        }

        private void ShowTexts(string _question, List<string> _answers)
        {
            textQuestion.text = _question;
            textQuestion.color = SpriteColor;

            // The loop runs over the buttons, not the answers: with four buttons and two answers,
            // buttons 2 and 3 are hidden, and answers past the last button are not shown.
            for (int i = 0; i < buttonAnswers.Length; i++)
            {
                bool isUsed = i < _answers.Count;
                buttonAnswers[i].SetActive(isUsed);

                if (isUsed)
                {
                    textAnswers[i].text = _answers[i];
                    textAnswers[i].color = SpriteColor;
                }
            }
        }

        /// <summary>
        /// Keeps the order of _answers, so button i still matches answer i.
        /// </summary>
        private List<string> GetTrueFalseTexts(List<bool> _answers)
        {
            List<string> texts = new List<string>();
            for (int i = 0; i < _answers.Count; i++)
            {
                texts.Add(_answers[i] ? "True" : "False");
            }
            return texts;
        }

        private string GetRatioText(List<Number> _ratio)
        {
            List<string> texts = new List<string>();
            for (int i = 0; i < _ratio.Count; i++)
            {
                texts.Add(GetNumberText(_ratio[i]));
            }
            return string.Join(" : ", texts);
        }

        #region Equation
        /// <summary>
        /// Each part appends its text, then its NextOperation; the last part's Solve maps to an
        /// empty string, so no operator trails the equation.
        /// </summary>
        private string GetEquationText(Equation _equation)
        {
            string text = string.Empty;
            for (int i = 0; i < _equation.PartList.Count; i++)
            {
                Part part = _equation.PartList[i];

                if (part.VariableType == VariableType.Number)
                {
                    text += GetVariableText(part.Number);
                }
                else if (part.VariableType == VariableType.Brace)
                {
                    text += GetBraceText(part.Brace);
                }
                else
                {
                    // No spaces around "/", unlike the spaced operators between terms.
                    text += GetFractionSideText(part.Fraction.FractionNumeratorValues) + "/" + GetFractionSideText(part.Fraction.FractionDenominatorValues);
                }

                text += GetOperationText(part.NextOperation);
            }
            return text;
        }

        /// <summary>
        /// A side of more than one term is bracketed, so (1 + 2)/4 reads as one fraction.
        /// </summary>
        private string GetFractionSideText(List<FractionPart> _parts)
        {
            string text = string.Empty;
            for (int i = 0; i < _parts.Count; i++)
            {
                // Anything that is not a Number is rendered as a Brace.
                text += _parts[i].VariableType == VariableType.Number ? GetVariableText(_parts[i].Number) : GetBraceText(_parts[i].Brace);
                text += GetOperationText(_parts[i].NextOperation);
            }
            return _parts.Count > 1 ? "(" + text + ")" : text;
        }

        /// <summary>
        /// An operator follows a number only while one exists at that index, so three numbers with
        /// two operations read "(a + b × c)" with nothing after the last.
        /// </summary>
        private string GetBraceText(Brace _brace)
        {
            string text = "(";
            for (int i = 0; i < _brace.Numbers.Count; i++)
            {
                text += GetVariableText(_brace.Numbers[i]);

                if (i < _brace.Operations.Count)
                {
                    text += GetOperationText(MathBook.GetEquationTypeFromSubEquation(_brace.Operations[i]));
                }
            }
            return text + ")";
        }

        /// <summary>
        /// A term as written: Roman or digits, a negative one bracketed, with its power or root.
        /// </summary>
        private string GetVariableText(Number _number)
        {
            string text = _number.IsRoman ? new string(_number.GetCharactersRomanOriginalValue()) : _number.OriginalValue.ToString();

            // Bracketing comes before power and root, so -2 squared reads "(-2)^2" and a root
            // reads "√(-4)".
            if (_number.OriginalValue < 0)
            {
                text = "(" + text + ")";
            }

            // Power and root are mutually exclusive here; when both are set, neither is shown.
            if (_number.UsePower && !_number.UseRoot)
            {
                text += "^" + _number.Power;
            }
            else if (_number.UseRoot && !_number.UsePower)
            {
                text = "√" + text;
            }

            return text + GetUnitText(_number.UnitType, _number.UnitLength, _number.UnitWeight, _number.UnitVolume);
        }

        private string GetOperationText(OperationType _operation)
        {
            switch (_operation)
            {
                case OperationType.Add: return " + ";
                case OperationType.Subtract: return " - ";
                case OperationType.Multiply: return " × ";
                case OperationType.Divide: return " ÷ ";
                // Solve and any other value add nothing.
                default: return string.Empty;
            }
        }

        private string GetComparisonSign(ComparisonType _comparison)
        {
            switch (_comparison)
            {
                case ComparisonType.Larger: return ">";
                case ComparisonType.LargerEqual: return ">=";
                case ComparisonType.Less: return "<";
                case ComparisonType.LessEqual: return "<=";
                // Any comparison not listed shows "=".
                default: return "=";
            }
        }
        #endregion

        #region Answer
        /// <summary>
        /// A result as a whole number, n/d or a mixed fraction "2 1/3", with the unit MathBook
        /// converts to.
        /// </summary>
        private string GetNumberText(Number _number)
        {
            // Worked case: a mixed 2 1/3 has numerator 1 and denominator 3, folded to 7/3; 7 % 3
            // is not 0 and 7 > 3, so it shows "2 1/3".
            int numerator = _number.NumeratorValue;
            int denominator = _number.DenominatorValue;

            // The mixed part is folded back first, so any value shows in the same form.
            if (_number.IsMixedFraction)
            {
                numerator += _number.MixedValue * denominator;
            }

            // Moves the sign to the numerator, so 1/-2 becomes -1/2 and the checks below only see
            // a positive denominator.
            if (denominator < 0)
            {
                numerator = -numerator;
                denominator = -denominator;
            }

            string text;
            if (numerator % denominator == 0)
            {
                text = GetValueText(numerator / denominator);
            }
            else if (System.Math.Abs(numerator) > denominator)
            {
                // The whole part carries the sign, so the fraction behind it shows unsigned.
                text = GetValueText(numerator / denominator) + " " + GetValueText(System.Math.Abs(numerator % denominator)) + "/" + GetValueText(denominator);
            }
            else
            {
                // A proper fraction keeps its sign on the numerator, as in "-1/2".
                text = GetValueText(numerator) + "/" + GetValueText(denominator);
            }

            // The unit is MathBook's conversion target, not the unit of any term.
            return text + GetUnitText(MathBook.UnitType, MathBook.LengthConvertTo, MathBook.WeightConvertTo, MathBook.VolumeConvertTo);
        }

        /// <summary>
        /// Roman numerals have no zero or negatives, so those stay digits.
        /// </summary>
        private string GetValueText(int _value)
        {
            // Each piece of a fraction is converted on its own, so a negative whole part stays
            // digits while the fraction parts beside it turn Roman.
            if (MathBook.UseRomanResult && _value > 0)
            {
                return new string(Converter.GetRomanNumerator(_value));
            }
            return _value.ToString();
        }

        /// <summary>
        /// A term shows its own unit; Converter scales a result into the unit MathBook converts to,
        /// so a result shows that one.
        /// </summary>
        private string GetUnitText(UnitType _unitType, UnitLength _length, UnitWeight _weight, UnitVolume _volume)
        {
            switch (_unitType)
            {
                case UnitType.Length: return " " + _length;
                case UnitType.Weight: return " " + _weight;
                // Cubic metres show as " m³"; every other unit shows its enum name after a space.
                case UnitType.Volume: return _volume == UnitVolume.CubicMeter ? " m³" : " " + _volume;
                default: return string.Empty;
            }
        }
        #endregion
    }
}
