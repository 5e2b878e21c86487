/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;

namespace School
{
    public class DynamicBackground : MonoBehaviour
    {
    }
}
