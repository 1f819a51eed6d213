// Stand-in for the Unity IAP plug-in (UnityEngine.Purchasing): the game only names the namespace.
namespace UnityEngine.Purchasing
{
}
