// Stand-in for Unity Ads (UnityEngine.Advertisements.ShowOptions), an ad service: no ads are fetched or shown.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
