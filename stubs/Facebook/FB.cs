// Stand-in for the Facebook SDK (Facebook.Unity): no sign-in and no network. Init marks it
// initialized; ShareLink answers its callback with an error saying sharing is not available here.
using System;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        class ShareResult : IShareResult
        {
            public bool Cancelled { get { return false; } }
            public string Error { get { return "sharing is not available here"; } }
            public string PostId { get { return null; } }
        }

        public static bool IsInitialized { get; private set; }

        public static void Init() { IsInitialized = true; }

        public static void ActivateApp() { }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            callback?.Invoke(new ShareResult());
        }
    }
}
