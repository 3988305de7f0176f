// Stand-in for the Facebook SDK (Facebook.Unity): Init marks it initialised and calls back.
using System;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(string appId, string clientToken, bool cookie, bool logging, bool status, bool xfbml,
            bool frictionlessRequests, string authResponse, string javascriptSDKLocale, Action<bool> onHideUnity, Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }
    }
}
