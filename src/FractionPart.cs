/*
 * Holds one operand of a fraction side: either a Number or a Brace, selected by variableType,
 * together with the operation that joins it to the following operand. Both a Number and a Brace
 * instance always exist; every method reads only the one matching variableType, and any type other
 * than Number is treated as Brace.
 */
using UnityEngine;

namespace SchoolProject
{
    [System.Serializable]
    public class FractionPart
    {
        [SerializeField] private VariableType variableType;
        public bool Foldout;

        /// <summary>
        /// Solve by default, which in a randomized side only ever closes the last part.
        /// </summary>
        [SerializeField] private OperationType nextOperation = OperationType.Solve;

        [SerializeField] private Number number = new Number();
        [SerializeField] private Brace brace = new Brace();

        // Properties
        public VariableType VariableType { get => variableType; set => variableType = value; }
        public OperationType NextOperation { get => nextOperation; set => nextOperation = value; }
        public Number Number { get => number; set => number = value; }
        public Brace Brace { get => brace; set => brace = value; }

        public FractionPart()
        {

        }

        /// <summary>
        /// Replaces only the Number; the Brace keeps its default new instance.
        /// </summary>
        public FractionPart(VariableType _variableType, OperationType _nextOperation, Number _number)
        {
            VariableType = _variableType;
            NextOperation = _nextOperation;
            Number = _number;
        }

        public FractionPart(VariableType _variableType, OperationType _nextOperation, Brace _brace)
        {
            VariableType = _variableType;
            NextOperation = _nextOperation;
            Brace = _brace;
        }

        public void ResetRuntime()
        {
            if (variableType == VariableType.Number)
            {
                Number.ResetRuntime();
            }
            else
            {
                Brace.ResetRuntime();
            }
        }

        public Number GetValue(bool _forceWholeNumber)
        {
            if (variableType == VariableType.Number)
            {
                // GetCopy first runs the Number's precalculation (randomization, power, root), so
                // the returned copy holds the computed value.
                return Number.GetCopy();
            }
            else
            {
                return Brace.GetValue(_forceWholeNumber);
            }
        }

        public int GetSignCount()
        {
            if (variableType == VariableType.Number)
            {
                return number.GetSignCount();
            }
            else
            {
                return brace.GetSignCount();
            }
        }
    }
}
