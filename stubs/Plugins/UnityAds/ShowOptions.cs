// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): every placement is ready and every show finishes.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
