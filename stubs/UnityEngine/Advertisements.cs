// Stand-in for the engine's ad service: Initialize marks it ready and Show reports its result to the
// callback at once. The result is Finished unless a test sets another one for its own next call.
// Also the empty UnityEngine.Networking namespace that SaveManager imports and does not use.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        /// <summary>
        /// The result of the next Show only; a test sets it for its own call.
        /// </summary>
        public static ShowResult NextResult { get; set; } = ShowResult.Finished;

        /// <summary>
        /// How many ads were shown in this scene.
        /// </summary>
        public static int ShownCount { get; private set; }

        public static void Initialize(string _gameId, bool _testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string _placementId)
        {
            return isInitialized;
        }

        public static void Show(string _placementId, ShowOptions _options)
        {
            ShowResult result = NextResult;
            NextResult = ShowResult.Finished;
            ShownCount++;
            Console.WriteLine("Ad shown: " + result);
            _options.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            isInitialized = false;
            NextResult = ShowResult.Finished;
            ShownCount = 0;
        }
    }
}

namespace UnityEngine.Networking
{
}
