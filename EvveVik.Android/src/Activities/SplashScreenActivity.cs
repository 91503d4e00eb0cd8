/*
 * Startup screen. On creation it starts App Center analytics and crash reporting, creates the
 * local database and registers the Android user-preference implementation with Platform, logging
 * any failure instead of rethrowing it. On each resume it queues a background task that opens
 * LoginActivity and then finishes this screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Factory;
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace EvveVik.Android.Activities
{
    public class SplashScreenActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                AppCenterInitilization();

                Utility.DataAccess.EvveVikDBBL evveVikDB = new Utility.DataAccess.EvveVikDBBL();
                evveVikDB.CreateEvveVikDB();

                Platform.Init(new Classes.AndroidUserPreference());
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        private void AppCenterInitilization()
        {
            AppCenter.Start("YOUR_APPCENTER_APP_SECRET",
                      typeof(Analytics), typeof(Crashes));
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on a thread-pool thread, so OnResume returns at once and the login screen is
            // started from there.
            Task.Factory.StartNew(() => { SimulateStartup(); });
        }

        void SimulateStartup()
        {
            try
            {
                StartActivity(new Intent(Application.Context, typeof(LoginActivity)));
                // Finishing removes the splash screen from the back stack, so pressing back from
                // the login screen does not return here.
                Finish();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }
    }
}
