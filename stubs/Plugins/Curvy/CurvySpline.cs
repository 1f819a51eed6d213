// Stand-in for the Curvy splines plug-in (FluffyUnderware.Curvy): the component type only.
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
    }
}
