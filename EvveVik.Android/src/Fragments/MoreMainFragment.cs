using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using AndroidX.Core.Content;
namespace EvveVik.Android.Fragments
{
    public class MoreMainFragment : MainTabBaseFragment, View.IOnTouchListener
    {
        public static MoreMainFragment NewInstance()
        {
            var frag = new MoreMainFragment();
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework attaches the returned view to
            // the container.
            View view = inflater.Inflate(Resource.Layout.frag_more, container, false);

            try
            {
                InitSchoolSelectionViews(view);
                TextView version = view.FindViewById<TextView>(Resource.Id.txtVersion);
                TextView copyright = view.FindViewById<TextView>(Resource.Id.txtCopyright);
                LinearLayout ll_logout = view.FindViewById<LinearLayout>(Resource.Id.ll_logout);
                RelativeLayout rl_settings = view.FindViewById<RelativeLayout>(Resource.Id.rl_settings);
                RelativeLayout rl_AboutUs = view.FindViewById<RelativeLayout>(Resource.Id.rl_AboutUs);
                RelativeLayout rl_Privacy = view.FindViewById<RelativeLayout>(Resource.Id.rl_Privacy);
                TextView tv_Username = view.FindViewById<TextView>(Resource.Id.txt_Username);
                TextView tv_useremailid = view.FindViewById<TextView>(Resource.Id.txt_useremailid);
                // Joins the localized label, a colon and the installed package's VersionName, so
                // label Version with VersionName 2.3 shows Version: 2.3.
                version.Text =Resources.GetString(Resource.String.app_Version)+": " + global::Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(global::Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName;
                // The year is read each time the view is created, not fixed when the app is built.
                copyright.Text = Resources.GetString(Resource.String.Copyright) +" "+ DateTime.Now.Year.ToString();
                ll_logout.Click += Logout;
                rl_settings.Click += Settings_go;
                rl_AboutUs.Click += AboutUS_Click;
                rl_Privacy.Click += PrivacyPolicy_Click;
                // Missing keys fall back to empty text, so the name and e-mail rows show blank
                // rather than failing.
                var pref = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
                tv_Username.Text = pref.GetString("userName", "");
                tv_useremailid.Text = pref.GetString("emailID", "");
                fragmentMainLayout.SetOnTouchListener(this);
            }
            catch (Exception ex)
            {
                // The view is still returned, so any step after the failing one, such as a click
                // handler hookup, is simply left undone.
                Utils.LogException(Activity, ex);
            }
            return view;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return OnTouchEventHandle(v, e);
        }

        private void PrivacyPolicy_Click(object sender, EventArgs e)
        {
            try
            {
                // Taps are ignored unless llSchoolName is visible.
                if (llSchoolName.Visibility == ViewStates.Visible)
                {
                    GoToWebActivity(GetString(Resource.String.Privacy_Policy), "privacy");

                }
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        /// <summary>
        /// WebviewActivity receives the screen title and a key naming the page, privacy or about
        /// from the handlers here. RequireActivity throws if the fragment is no longer attached.
        /// </summary>
        private void GoToWebActivity(string title, string key)
        {
            Intent intent = new Intent(RequireActivity(), typeof(WebviewActivity));
            intent.PutExtra("Title", title);
            intent.PutExtra("Key", key);
            StartActivity(intent);
        }

        private void AboutUS_Click(object sender, EventArgs e)
        {
            try
            {
                if (llSchoolName.Visibility == ViewStates.Visible)
                {
                    GoToWebActivity(GetString(Resource.String.About_Us), "about");

                }
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }

        }

        private void Settings_go(object sender, EventArgs e)
        {
            try
            {
                if (llSchoolName.Visibility == ViewStates.Visible)
                {
                    Intent intent = new Intent(Activity, typeof(SettingsActivity));
                    // Request code 1031 tags this launch, though OnActivityResult acts on the
                    // returned extras without checking it or the result code.
                    StartActivityForResult(intent, 1031);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The checks short-circuit in order, so Extras is read only on non-null data and the
            // key is looked up only on non-null Extras.
            if (
                data != null &&
                data.Extras != null &&
                data.Extras.ContainsKey("dashboardUpdateRequire"))
            {
                HomeActivity.DashboardReloadRequire = true;
                HomeActivity.SearchReloadRequire = true;
                Utils.LogDebug("TAG", "we got the value=");
            }

        }

        /// <summary>
        /// The host activity must be a BaseActivity, which shows the logout popup.
        /// </summary>
        private void Logout(object sender, EventArgs e)
        {
            (Activity as BaseActivity).ShowLogoutPopup();
        }

    }
}
