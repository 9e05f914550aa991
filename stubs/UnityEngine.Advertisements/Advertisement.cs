// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement), an ad service: no ads are fetched or shown.
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Initialize makes the service initialized; a placement is ready once it is, and Show reports
    /// Finished through the callback.
    /// </summary>
    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback(ShowResult.Finished);
        }
    }
}
