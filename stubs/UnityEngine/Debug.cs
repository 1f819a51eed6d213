// Stand-in for the Unity engine (UnityEngine): Debug.Log* hand their text to the host's log.
namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// The context object is ignored here; Unity's console uses it to highlight that object.
        /// </summary>
        public static void Log(object message, Object context = null) => Host.Log(LogType.Log, message?.ToString() ?? "Null");
        public static void LogWarning(object message, Object context = null) => Host.Log(LogType.Warning, message?.ToString() ?? "Null");
        public static void LogError(object message, Object context = null) => Host.Log(LogType.Error, message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Host.Log(LogType.Log, string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Host.Log(LogType.Warning, string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => Host.Log(LogType.Error, string.Format(format, args));
    }
}
