/*
 * Declares an empty Unity component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game42
{
    public class UIGame42Timer : MonoBehaviour
    {
    }
}
