// Stand-in for Android.Webkit.WebView, WebViewClient and WebSettings (phone stand-in): keeps the loaded URL; the page "loads" on the next turn of the queue.
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebView : ViewGroup
    {
        private WebViewClient client;

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient webViewClient) { client = webViewClient; }

        public void LoadUrl(string url)
        {
            Url = url;
            // No page is fetched; the client only gets the start and finish callbacks.
            Post(() =>
            {
                client?.OnPageStarted(this, url, null);
                client?.OnPageFinished(this, url);
            });
        }
    }
}
