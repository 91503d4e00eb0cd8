/*
 * Serves as the shared base for the app's activities. It names the SharedPreferences keys and
 * rights codes used across screens, and it sets UserDetails from its singleton in OnCreate, so
 * subclasses must call base.OnCreate before using it. It pins font scale for every activity and
 * loads profile pictures with an initials badge as placeholder. It also runs the logout dialog,
 * which finishes the activity, clears Glide's disk cache off the UI thread and opens the login
 * screen. Smaller helpers convert dates, pixels and dp, copy tab flags between intents and build
 * the Base64 auth value.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AmulyaKhare.TextDrawableLib;
using AndroidX.AppCompat.App;
using Bumptech.Glide;
using Bumptech.Glide.Load.Model;
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using EvveVik.Utility.Common;
using EvveVik.Android.Common;
using EvveVik.Android.Common.Glide;

namespace EvveVik.Android.Activities
{
    public class BaseActivity : AppCompatActivity
    {
        #region Const

        /// <summary>
        /// Name of the SharedPreferences file that subclasses open in private mode with the keys
        /// below.
        /// </summary>
        public const String KEY_PREFERENCE = "APSharedPreference";
        public const String KEY_SCHOOLCODE = "schoolCode";
        public const String KEY_SCHOOLID = "schoolID";
        public const String KEY_USERGUID = "UserGuID";
        public const String KEY_EMAILID = "emailID";
        public const String KEY_YEARID = "YearID";
        public const String KEY_DISTRICNOTIFY = "DistrictNotify";
        public const String KEY_FINGERPRINT = "enabledFingerprint";
        public const String KEY_APPLOCKPOPUP = "AppLockPopUp";
        public const String KEY_SKIPTIME = "SkipTime";
        public const String KEY_SCHOOLISTVISIBIE = "schoolListvisible";
        public const String KEY_SHCOOLNAME = "schoolName";
        public const String KEY_TOKEN = "token";
        public const String KEY_TOKEN_EXPIRY = "tokenExpiry";
        public const String KEY_RS4GUID = "RS4Guid";
        public const String KEY_USERNAME = "userName";

        public const String KEY_PIC_STUDENT = "student";
        public const String KEY_PIC_STAFF = "staff";
        /// <summary>
        /// KEY_PIC_TYPE and KEY_PIC_SCHOOL are used as HTTP header names in DownloadProfilePicture,
        /// not as stored keys.
        /// </summary>
        public const String KEY_PIC_TYPE = "Type";
        public const String KEY_PIC_SCHOOL = "SchoolCode";
        public const String KEY_DEVICENAME = "deviceName";
        public const String KEY_NOTIFY_PERMISSION = "NotifyPermissionObjUDKey";


        public const String KEY_IS_BEGINS_WITH = "beginsWith";

        /// <summary>
        /// Recomputed on each access from the service base URL; DownloadProfilePicture appends the
        /// numeric id, so id 42 ends in "ids=42".
        /// </summary>
        public static String DUMMY_PIC_URL => EvveVik.ServiceAccess.Platform.ApiBaseUrl + "api/Image?type=student&ids=";
        public const String KEY_RIGHTS_DATABASE = "database";
        public const String KEY_RIGHTS_ATTENDANCE = "attendance";
        public const String KEY_RIGHTS_REPORTCARD = "reportCards";
        public const String KEY_RIGHTS_SCHEDULE = "scheduling";
        public const String KEY_RIGHTS_DISCIPLINE = "discipline";

        public const String RIGHTS_ALL = "A";
        public const String RIGHTS_NO = "N";
        public const String RIGHTS_READ = "R";

        public const string KEY_STUDENT_DAYNAME = "studentDayName";
        public const string KEY_STUDENT_DAYID = "studentDayId";
        public const string KEY_STUDENT_DATETIME = "studentDateTime";
        public const string KEY_STUDENT_ROTATIONID = "StudentRotationId";
        public const string KEY_STAFF_DAYNAME = "staffDayName";
        public const string KEY_STAFF_DAYID = "staffDayId";
        public const string KEY_STAFF_DATETIME = "staffDateTime";
        public const string KEY_STAFF_ROTATIONID = "StaffRotationId";
        public const string KEY_2AF_TIMESTAMP = "2AFTimeStamp";

        /// <summary>
        /// Background colour for both initials badge shapes.
        /// </summary>
        public const string COLOR_INITIAL = "#2193CE";

        /// <summary>
        /// Kept in a field so both button handlers can dismiss the same dialog.
        /// </summary>
        private AlertDialog alertDialogLogout;

        #endregion Const

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            UserDetails = UserDetails.Instance;
        }

        public UserDetails UserDetails { get; set; }

        public bool IsInternetAvailable()
        {
            return Utils.IsConnected(this);
        }

        /// <summary>
        /// Builds a context whose configuration has FontScale 1, so text sizes ignore the system
        /// font-size setting.
        /// </summary>
        protected override void AttachBaseContext(Context _base)
        {
            try
            {
                var config = new Configuration();
                config.SetToDefaults();
                config.FontScale = 1;
                var context = _base.CreateConfigurationContext(config);

                base.AttachBaseContext(context);
            }
            catch (System.Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        public static Drawable GetTextRoundDrawable(string initals)
        {
            TextDrawable drawable = TextDrawable.InvokeBuilder().BuildRound(initals, Color.ParseColor(COLOR_INITIAL));
            return drawable;
        }

        public static Drawable GetTextSqureDrawable(string initals)
        {
            TextDrawable drawable = TextDrawable.InvokeBuilder().BuildRect(initals, Color.ParseColor(COLOR_INITIAL));
            return drawable;
        }

        public void DownloadProfilePicture(string type, int id, ImageView imageView, string inital)
        {
            // The initials badge is set as background first, so it shows while Glide loads and
            // stays if the download fails.
            imageView.Background = GetTextRoundDrawable(inital);
            // The type travels only in the Type header; the query string from DUMMY_PIC_URL always
            // names student.
            GlideUrl url = new GlideUrl(DUMMY_PIC_URL + id.ToString(), new LazyHeaders.Builder()
                    .AddHeader(KEY_PIC_TYPE, type)
                    .AddHeader(KEY_PIC_SCHOOL, UserDetails.GetSchoolCode())
                    .Build());
            // Glide cancels any earlier request into the same ImageView, so reused views do not
            // show a stale picture.
            Glide.With(this).AsBitmap().Load(url).Listener(new ImageDownloadWithDrawableListener(imageView, inital)).Apply(Utils.ImageRequestOptions()).Into(imageView);
        }

        /// <summary>
        /// A null input gives null. ToLocalTime treats an Unspecified Kind as UTC and leaves a
        /// Local value unchanged; the text is a three-letter month and an unpadded day, with no
        /// year.
        /// </summary>
        public string UtcToLocal(DateTime? utcTime)
        {
            if (utcTime == null)
                return null;
            var newTime = utcTime.Value;
            newTime = newTime.ToLocalTime();
            return newTime.ToString(@"MMM d");
        }
        public int ConvertPixelsToDp(float pixelValue)
        {
            // Truncates: at density 2.0, 301 px gives 150 dp.
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }

        public static int ConvertToDpPixels(Context context, int dpValue)
        {
            // Truncates toward zero: 5 dp at density 1.5 gives 7 px.
            var pixelValue = (int)(dpValue * context.Resources.DisplayMetrics.Density);
            return pixelValue;
        }

        /// <summary>
        /// Copies only the three tab flags, with absent extras becoming false; data must not be
        /// null.
        /// </summary>
        public Intent SetNotifyResult(Intent data)
        {
            var returnIntent = new Intent();
            returnIntent.PutExtra("tabHis", data.GetBooleanExtra("tabHis", false));
            returnIntent.PutExtra("tabFav", data.GetBooleanExtra("tabFav", false));
            returnIntent.PutExtra("tabDraft", data.GetBooleanExtra("tabDraft", false));
            return returnIntent;
        }

        public void ShowLogoutPopup()
        {
            try
            {
                alertDialogLogout = new AlertDialog.Builder(this).Create();
                var dialogView = LayoutInflater.Inflate(Resource.Layout.alertdialog_Logout, null);
                var tvCancel = (TextView)dialogView.FindViewById(Resource.Id.tv_cancel);
                var tvLogout = (TextView)dialogView.FindViewById(Resource.Id.tv_logout);
                tvCancel.Click += (sender, e) =>
                {
                    alertDialogLogout.Dismiss();
                };
                tvLogout.Click += Tv_logout_Click;

                // Not cancelable, so only the two buttons close it.
                alertDialogLogout.SetCancelable(false);
                alertDialogLogout.SetView(dialogView);
                alertDialogLogout.Show();
                // Sized after Show to three quarters of the device width with wrapped height; the
                // transparent background lets the layout's own shape show.
                alertDialogLogout.Window.SetLayout(Reusables.DeviceWidthPixal * 3 / 4, ViewGroup.LayoutParams.WrapContent);
                alertDialogLogout.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            }
            catch (Exception e)
            {
                Utils.LogException(this, e);
            }
        }

        /// <summary>
        /// base.OnBackPressed runs AppCompatActivity's handler, skipping any subclass override,
        /// such as one that sets a return result.
        /// </summary>
        private void Tv_logout_Click(object sender, EventArgs e)
        {
            try
            {
                base.OnBackPressed();
                Finish();
                alertDialogLogout.Dismiss();
                // Glide requires ClearDiskCache to run off the main thread, hence Task.Run; the
                // task is not awaited.
                _ = Task.Run(async () =>
                {
                    Glide.Get(this).ClearDiskCache();
                });
                StartActivity(typeof(LoginActivity));
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        public void ClearScheduleSavedItems()
        {
            try
            {
                // Sets beginsWith to true, then removes the saved student and staff day, rotation
                // and date entries in one synchronous Commit.
                UserDetails.SaveItem(KEY_IS_BEGINS_WITH, true);
                var editor = UserDetails.GetEditorMode();
                editor.Remove(KEY_STUDENT_DAYID);
                editor.Remove(KEY_STUDENT_DAYNAME);
                editor.Remove(KEY_STUDENT_ROTATIONID);
                editor.Remove(KEY_STUDENT_DATETIME);
                editor.Remove(KEY_STAFF_DAYID);
                editor.Remove(KEY_STAFF_DAYNAME);
                editor.Remove(KEY_STAFF_ROTATIONID);
                editor.Remove(KEY_STAFF_DATETIME);
                editor.Commit();
                _ = Task.Run(() =>
                {
                    Glide.Get(this).ClearDiskCache();
                });
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Parses with the invariant culture and keeps only the date part, with Kind Unspecified;
        /// throws FormatException when the text does not match dateFormat.
        /// </summary>
        public static DateTime CreateDateTimeFromString(String dateTime, String dateFormat, bool appendDefaultTime)
        {
            var formattedDate = DateTime.ParseExact(dateTime, dateFormat, CultureInfo.InvariantCulture);
            var newDateTime = new DateTime(formattedDate.Year, formattedDate.Month, formattedDate.Day);
            return newDateTime;
        }

        public static DateTime ConvertToUTCTime(DateTime dateTime)
        {
            // An Unspecified Kind is treated as local time; a Utc value is returned unchanged.
            return TimeZoneInfo.ConvertTimeToUtc(dateTime);
        }

        /// <summary>
        /// Joins email, stored device name and the encrypted token with commas, then Base64-encodes
        /// the ASCII bytes, where any non-ASCII character becomes '?'.
        /// </summary>
        public string GetAuthToken(string authToken)
        {
            string emailID = UserDetails.GetEmail();
            string deviceID = UserDetails.GetItem(KEY_DEVICENAME);
            string finalAuthToken = emailID + "," + deviceID + "," + CipherUtility.Encrypt(authToken);
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(finalAuthToken));
        }
    }
}
