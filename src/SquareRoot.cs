/*
 * Declares an empty serializable class with no members.
 */
namespace SchoolProject
{
    [System.Serializable]
    public class SquareRoot
    {
    }
}
