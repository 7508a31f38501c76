// Stand-in for the Invector third-person controller package: only the types and members that src/ uses.
using UnityEngine;

namespace Invector
{
    public class v3rdPersonCamera : MonoBehaviour
    {
        public Transform target;
    }

    // The AI of a living guard; destroying it is what kills him.
    public class v_AIController : MonoBehaviour { }

    public class InvectorJoystick : MonoBehaviour { }
}
