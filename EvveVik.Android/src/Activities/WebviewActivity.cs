/*
 * Shows a web page whose address is fetched from the server. The caller passes a title and a key
 * as extras, which OnCreate reads before binding the views. Each OnStart shows the progress bar,
 * sets the title and asks the account service for the URL stored under that key for the current
 * school. On success the page loads with JavaScript enabled and HybridWebViewClient hides the
 * progress bar when loading ends; errors show an alert or are logged.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "HomeActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebviewActivity : BaseActivity
    {
        /// <summary>
        /// Extra names a caller uses to pass the screen title and the key of the server setting
        /// that holds the URL.
        /// </summary>
        public const string TITLE = "Title";
        public const string KEY = "Key";

        global::Android.Content.ISharedPreferences prefs;
        private WebView webview;
        TextView tv_title;
        ProgressBar progressbar;
        string title, key;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_webview);
                GetArguments();
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, global::Android.Content.FileCreationMode.Private);

                webview = FindViewById<WebView>(Resource.Id.webview);
                progressbar = FindViewById<ProgressBar>(Resource.Id.progressBar);
                ImageView imgBack = FindViewById<ImageView>(Resource.Id.imgBack);
                tv_title = FindViewById<TextView>(Resource.Id.tv_title);
                imgBack.Click += Img_back_Click;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        void GetArguments()
        {
            // Without an intent, title and key stay null.
            if (this.Intent != null)
            {
                title = this.Intent.GetStringExtra(TITLE);
                key = this.Intent.GetStringExtra(KEY);
            }
        }

        /// <summary>
        /// The response's SettingValue is used directly as the URL to load; the school code comes
        /// from stored preferences.
        /// </summary>
        async System.Threading.Tasks.Task GetPrivacyURL(string key)
        {
            try
            {
                if (Common.Utils.IsConnected(this))
                {
                    var accountapi = EvveVik.Utility.Factory.AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.Service);
                    var response = await accountapi.GetPrivacyURL(key, prefs.GetString(KEY_SCHOOLCODE, ""));
                    if (response.IsResponseSuccess)
                    {
                        webview.Settings.JavaScriptEnabled = true;
                        webview.LoadUrl(response.Response.SettingValue);
                        // The client is attached after LoadUrl is called; its OnPageFinished hides
                        // the progress bar on success.
                        webview.SetWebViewClient(new HybridWebViewClient(progressbar));
                    }
                    else if (response.IsUnauthorized)
                    {
                        Common.Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        // The progress bar is hidden here before the alert; the unauthorized and
                        // offline branches leave it as it is.
                        progressbar.Visibility = ViewStates.Gone;
                        Common.Utils.ServiceResponseAlert(this, response.ResponseMessage);
                    }
                }
                else
                {
                    Common.Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }

        }
        private void Img_back_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
        /// <summary>
        /// Runs on every start, so returning to this screen fetches and loads the URL again. prefs
        /// is re-read when OnCreate failed before assigning it.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                base.OnStart();
                if (prefs == null)
                {
                    prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, global::Android.Content.FileCreationMode.Private);
                }
                progressbar.Visibility = ViewStates.Visible;
                tv_title.Text = title;
                await GetPrivacyURL(key);
            }
            catch (Exception ex)
            {
                progressbar.Visibility = ViewStates.Gone;
                Common.Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// Holds the screen's progress bar and hides it once a page finishes loading.
        /// </summary>
        public class HybridWebViewClient : WebViewClient
        {
            private readonly ProgressBar progressbar;
            public HybridWebViewClient(ProgressBar _progress)
            {
                progressbar = _progress;
            }
            public override void OnPageStarted(WebView view, String url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }


            public override void OnPageFinished(WebView view, string url)
            {
                progressbar.Visibility = ViewStates.Gone;
            }
        }

    }

}
