// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): every placement is ready and every show finishes.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
