namespace UnityEngine
{
    /// <summary>
    /// The game's own log calls, written to the engine's log.
    /// </summary>
    public static class LKDebug
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
