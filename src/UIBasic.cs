using UnityEngine;

namespace SchoolProject
{

    /// <summary>
    /// Mother class for all UI scripts
    /// </summary>
    public abstract class UIBasic : MonoBehaviour
    {
    }



}
