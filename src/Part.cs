using UnityEngine;

namespace SchoolProject
{
    /// <summary>
    /// One term of an equation: a Number, a Brace or a Fraction chosen by VariableType, followed by
    /// the operation that joins it to the next term (Solve after the last).
    /// </summary>
    [System.Serializable]
    public class Part
    {
        [SerializeField] private VariableType variableType;
        [SerializeField] private OperationType nextOperation = OperationType.Solve;

        [SerializeField] private Number number = new Number();
        [SerializeField] private Brace brace = new Brace();
        [SerializeField] private Fraction fraction = new Fraction();

        // Properties
        public VariableType VariableType { get => variableType; set => variableType = value; }
        public OperationType NextOperation { get => nextOperation; set => nextOperation = value; }
        public Number Number { get => number; set => number = value; }
        public Brace Brace { get => brace; set => brace = value; }
        public Fraction Fraction { get => fraction; set => fraction = value; }

        /// <summary>
        /// Deep copy through a JsonUtility round trip, so runtime values never write back into the
        /// shared asset.
        /// </summary>
        public Part GetClone()
        {
            return JsonUtility.FromJson<Part>(JsonUtility.ToJson(this));
        }

        public void Randomize()
        {
            GetVariable().Randomize();
        }

        public void ResetRuntime()
        {
            GetVariable().ResetRuntime();
        }

        private Variable GetVariable()
        {
            switch (variableType)
            {
                case VariableType.Number: return number;
                case VariableType.Brace: return brace;
                default: return fraction;
            }
        }
    }
}
