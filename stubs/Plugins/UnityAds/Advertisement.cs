// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): every placement is ready and every show finishes.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Ads] " + placementId + " shown");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
