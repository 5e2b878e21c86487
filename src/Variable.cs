/*
 * Abstract base for Number and Fraction that stores the runtime-randomization flag, power and root
 * settings, and the cached PrecalculatedValue. Subclasses supply Randomize and GetSignCount.
 * isRandomized records that the one-per-cycle randomization has already happened, and ResetRuntime
 * clears it.
 */
using UnityEngine;

namespace SchoolProject
{
    [System.Serializable]
    public abstract class Variable
    {
        [SerializeField] private bool randomRuntime;
        protected bool isRandomized;

        public bool UsePower;
        public bool UseRoot;

        [SerializeField] private int power = 1;
        [SerializeField] private int root = 1;

        private float precalculatedValue;

        // Properties
        public bool RandomRuntime { get => randomRuntime; set => randomRuntime = value; }
        /// <summary>
        /// Negative powers are clamped to 0.
        /// </summary>
        public int Power { get => power; set { if(value < 0) { value = 0; } power = value; } }
        public int Root { get => root; protected set => root = value; }
        public float PrecalculatedValue { get => precalculatedValue; set => precalculatedValue = value; }

        public virtual void ResetRuntime()
        {
            isRandomized = false;
        }

        /// <summary>
        /// The default returns a fresh Number; Fraction overrides this with its computed quotient.
        /// </summary>
        public virtual Number GetValue(bool _forceWholeNumber)
        {
            return new Number();
        }

        public abstract void Randomize();

        public abstract int GetSignCount();
    }
}
