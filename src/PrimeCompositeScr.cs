/*
 * Asset for prime/composite questions. It sets whether the question is arithmetic with a
 * true/false answer or a pick among three numbers. It also sets whether prime or composite is
 * asked, either fixed or chosen at random.
 */
using UnityEngine;

namespace SchoolProject
{
    [CreateAssetMenu(fileName = "Assignment_PrimeComposite_", menuName = "SchoolProject/Curriculum/Math/Lectures/Assignments/Prime And Composite", order = 0)]
    public class PrimeCompositeScr : OperationMathScr
    {
        [HideInInspector]
        public bool IsPrimeCompositeRandom;

        [HideInInspector]
        public bool IsPrime;

        [Tooltip("True: 2 solutions (True or False). Equation assignment in which the player must select is the equation result a prime/composite. False: 3 solutions with numbers. Player is asked to select the prime/composite number.")]
        public bool IsArithmetic;

        [HideInInspector]
        public ArithmeticScr Assignment;

        public MathAssignment GetAssignmentType()
        {
            if (IsPrimeCompositeRandom)
            {
                // Random.Range(0, 2) returns 0 or 1, so prime and composite are equally likely,
                // and IsPrime is ignored in this mode.
                int randomPrime = Random.Range(0, 2);

                if (randomPrime == 0)
                {
                    return MathAssignment.Prime;
                }
                else
                {
                    return MathAssignment.Composite;
                }
            }
            else
            {
                if (IsPrime)
                {
                    return MathAssignment.Prime;
                }
                else
                {
                    return MathAssignment.Composite;
                }
            }
        }
    }
}
