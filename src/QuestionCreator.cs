using UnityEngine;

public class QuestionCreator : MonoBehaviour
{

    /// <summary>
    /// Each step is a quarter, so 0, 1, 2, 3 stand for 0.25, 0.5, 0.75 and 1.
    /// </summary>
    public int[] allowedNumbersZero; //To decide what numbers are allowed in the question AFTER 0. Example (0,1,2,3) is the same as: (.25, .5, .75, 1). So the lower numbers == lower decimals
    public int[] allowedNumbersOne; //To decide what numbers are allowed in the question AFTER ONE. Example (0,1,2,3) is the same as: (.25, .5, .75, 1). So the lower numbers == lower decimals
    [Header("How many operations to perform in a function. Ex: 2 -> 3 + 2 + 2 = 7")]
    public int operations;
}
