// Stand-in for the Cartoon FX plug-in (CFX_Demo_Translate): the component type only.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
}
