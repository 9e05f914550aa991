// Stand-in for Unity Ads (UnityEngine.Advertisements.ShowResult), an ad service: no ads are fetched or shown.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
