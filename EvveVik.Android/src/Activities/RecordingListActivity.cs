/*
 * Fetches the recordings available to the school and lets the user pick one, returning its ID,
 * title and list position to the caller. OnCreate shows shimmer placeholders, hides the list and
 * the empty view, and starts the fetch without awaiting it. The adapter calls back through
 * IRecordingSelection when a row is chosen. That callback sets an Ok result and finishes. The
 * voice-call row opens the phone dialer with the number shown on screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using EvveVik.Android.Adapters;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Facebook.Shimmer;
using Java.Util;
using Xamarin.Essentials;
using static EvveVik.Android.Common.Variables;
using AlertDialog = Android.App.AlertDialog;
using Android.Provider;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Select Recording",
       Theme = "@style/MyTheme.NoActionBar",
      ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class RecordingListActivity : BaseActivity, IRecordingSelection
    {

        /// <summary>
        /// Extra keys for the result intent. The caller reads the chosen recording with these same
        /// names.
        /// </summary>
        public const String REC_ID = "recodingId";
        public const String REC_TITLE = "recodingTitle";
        public const String REC_POSITION = "recodingPostition";

        ISharedPreferences prefs;
        private AndroidX.RecyclerView.Widget.RecyclerView mRecyclerView;
        /// <summary>
        /// Backs the adapter. The positions passed to recording_selection_click index into this
        /// list, so it must keep the adapter's row order.
        /// </summary>
        private List<RecordingData> rContent;
        LinearLayout shimmerlayout;
        LinearLayout noDatalayout;
        TextView txt_voicecall;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // base.OnCreate sits outside the try, so a failure there is not logged here.
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.recordinglist);
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                FindViewById<ImageView>(Resource.Id.img_close).Click += OnCancelClick;
                shimmerlayout = FindViewById<LinearLayout>(Resource.Id.ShimmerLayout);
                shimmerlayout.Visibility = ViewStates.Visible;
                noDatalayout = FindViewById<LinearLayout>(Resource.Id.NodataLayout);
                noDatalayout.Visibility = ViewStates.Gone;
                FindViewById<LinearLayout>(Resource.Id.layout_voicecall).Click += OnVoiceCallClicked;
                txt_voicecall = FindViewById<TextView>(Resource.Id.txt_voicecall);
                // The three placeholders shimmer until the fetch completes. The fetch then hides
                // their container.
                FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_z1).StartShimmer();
                FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_z2).StartShimmer();
                FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_z3).StartShimmer();
                mRecyclerView = FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.mRecyclerView);
                mRecyclerView.Visibility = ViewStates.Gone;
                AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager mLayoutManager = new AndroidX.RecyclerView.Widget.LinearLayoutManager(this);
                mRecyclerView.SetLayoutManager(mLayoutManager);
                rContent = new List<RecordingData>();
                // Not awaited. GetRecordingData catches and logs its own errors.
                GetRecordingData();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private async Task GetRecordingData()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    // The school notify type is used in both school and district mode. Only the
                    // school code passed to it changes.
                    INotify iNotify = NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.SchoolNotify);

                    // Example: in district mode the call gets ("baseSchoolCode" value, current
                    // school code). In school mode both arguments are the current school code.
                    string schoolCode = prefs.GetBoolean(KEY_DISTRICNOTIFY, false) ? prefs.GetString("baseSchoolCode", "") : prefs.GetString(KEY_SCHOOLCODE, "");

                    BaseEntity<List<RecordingResponse>> recordingDetails = await iNotify.GetRecordingList(schoolCode, prefs.GetString(KEY_SCHOOLCODE, ""));

                    if (recordingDetails.IsResponseSuccess)
                    {
                        try
                        {
                            // A null or empty list shows the no-data view instead of the list.
                            if (recordingDetails.Response != null && recordingDetails.Response.Count > 0)
                            {
                                foreach (var item in recordingDetails.Response)
                                {
                                    // IDs and dates are stored as strings because that is the form
                                    // RecordingData holds and returns to the caller.
                                    rContent.Add(new RecordingData
                                    {
                                        ID = item.RecordingId.ToString(),
                                        Title = item.FileName,
                                        ModifiedDate = item.LastModified.ToString(),
                                        UsedDate = item.LastUsed.ToString()
                                    });
                                }
                                // This activity is passed as the selection listener, so row taps
                                // come back to recording_selection_click.
                                mRecyclerView.SetAdapter(new RecordingListAdapter(this, rContent, this));
                                mRecyclerView.Visibility = ViewStates.Visible;
                                shimmerlayout.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                noDatalayout.Visibility = ViewStates.Visible;
                                mRecyclerView.Visibility = ViewStates.Gone;
                                shimmerlayout.Visibility = ViewStates.Gone;
                            }
                        }
                        catch (Exception ex)
                        {
                            Utils.LogException(this, ex);
                        }
                    }
                    else if (recordingDetails.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        try
                        {
                            // The alert cannot be cancelled, so the user has to press Close. Close
                            // also leaves this screen without a result.
                            AlertDialog.Builder alert = new AlertDialog.Builder(this, Resource.Style.MyAlertDialogTheme);
                            AlertDialog stNotAlert = alert.Create();
                            stNotAlert.SetTitle("Unexpected Error");
                            stNotAlert.SetMessage(recordingDetails.ResponseMessage);
                            stNotAlert.SetCancelable(false);
                            stNotAlert.SetButton(this.Resources.GetString(Resource.String.close_title), (c, ev) =>
                            {
                                stNotAlert.Dismiss();
                                base.OnBackPressed();
                                Finish();
                            });                      
                            stNotAlert.Show();
                        }
                        catch (Exception ex)
                        {
                            Utils.LogException(this, ex);
                        }
                    }
                }
                else
                {
                    // When offline, only the network message is shown and the placeholders stay on
                    // screen.
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }


        }

        /// <summary>
        /// A position outside rContent throws. The exception is logged, no result is set, and the
        /// screen stays open.
        /// </summary>
        public void recording_selection_click(int position)
        {
            try
            {

                string Id = rContent[position].ID;
                string Name = rContent[position].Title;

                SetReturnResult(Id, Name, position);
                Finish();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// The result is set here, before Finish, so the caller receives the ID, title and position
        /// as extras.
        /// </summary>
        private void SetReturnResult(string dataID, string dataTitle, int position)
        {
            Intent resultIntent = new Intent();
            resultIntent.PutExtra(REC_ID, dataID);
            resultIntent.PutExtra(REC_TITLE, dataTitle);
            resultIntent.PutExtra(REC_POSITION, position);
            SetResult(Result.Ok, resultIntent);
        }
        private void OnVoiceCallClicked(object sender, EventArgs e)
        {
            try
            {
                // The number is whatever text the view shows. An empty text does nothing.
                string voicenumber = txt_voicecall.Text;
                if (voicenumber.Length > 0)
                {
                    // ActionDial opens the dialer with the number filled in but does not place the
                    // call.
                    Intent callIntent = new Intent(Intent.ActionDial);
                    callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + voicenumber));
                    this.StartActivity(callIntent);

                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// Closes through the back handling and then Finish, without setting a result.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                this.OnBackPressed();
                Finish();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

    }
}
