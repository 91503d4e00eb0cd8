/*
 * Lists three settings rows (student demographic fields, contact relationships and contact
 * fields), each labelled with how many items are selected. The rows are built locally, the counts
 * are fetched for the stored school code and user GUID, and tapping a row opens
 * DemographicsAndContactFieldActivity with the row position as its type. When that screen reports
 * isUpdateRequire as true, the rows are rebuilt and the counts fetched again. On back, the flag is
 * passed on to this screen's caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using static EvveVik.Android.Common.Constants;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "DemographicsSettingsActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class DemographicsSettingsActivity : BaseActivity
    {
        /// <summary>
        /// Request code matched in OnActivityResult to recognise the field screen's result.
        /// </summary>
        public const int ACTIVITYRESULT = 1001;
        /// <summary>
        /// Opened by KEY_PREFERENCE in private mode (0); supplies the school code and user GUID for
        /// the count request.
        /// </summary>
        private ISharedPreferences prefs;
        private DemographicsSettingsAdapter mDemographicsSettingsAdapter;
        private List<DemographicsSettingsModel> field_list;
        /// <summary>
        /// Last isUpdateRequire value read from the field screen; OnBackPressed forwards it so the
        /// caller learns whether anything was saved.
        /// </summary>
        private bool isUpdatRequire;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.tab_selected)));
                SetContentView(Resource.Layout.demo_settings_layout);
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, 0);
                this.FindViewById<TextView>(Resource.Id.statustextview).Text = GetString(Resource.String.demographics_header);
                var recyclerView = this.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                this.FindViewById<LinearLayout>(Resource.Id.imgBtn_back).Click += Img_back_Click;
                var layoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(layoutManager);
                ItemDecoreLine itemdeco = new ItemDecoreLine(this, 0);
                recyclerView.AddItemDecoration(itemdeco);
                field_list = new List<DemographicsSettingsModel>();
                // The rows must exist before the adapter is built and before the counts arrive,
                // because ProcessResponse writes into them by index.
                PrepareData();
                mDemographicsSettingsAdapter = new DemographicsSettingsAdapter(field_list, this);
                recyclerView.SetAdapter(mDemographicsSettingsAdapter);
                mDemographicsSettingsAdapter.ItemClick += MDemographicsSettingsAdapter_ItemClick;
                // Not awaited: OnCreate returns while the counts load, and errors are logged
                // inside GetDemoSettingsCount.
                GetDemoSettingsCount();
            }
            catch (Exception ex)
            {
                Utils.LogException(this,ex);
            }            
        }

        private void PrepareData()
        {
            // Row order is fixed: positions 0, 1 and 2 match DEMO_FIELDS, CONTACT_RELATIONS and
            // CONTACT_FIELDS in the field screen, and ProcessResponse uses the same indexes.
            // Counts stay blank until the reply arrives.
            this.field_list.Add(new DemographicsSettingsModel
            {
                fields = this.GetString(EvveVik.Android.Resource.String.student_demographic_field),
                selectedValues = ""
            });
            this.field_list.Add(new DemographicsSettingsModel
            {
                fields = this.GetString(EvveVik.Android.Resource.String.contact_relation_ship),
                selectedValues = ""
            });
            this.field_list.Add(new DemographicsSettingsModel
            {
                fields = this.GetString(EvveVik.Android.Resource.String.contact_field_title),
                selectedValues = ""
            });
        }

        private async Task GetDemoSettingsCount()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    var baseEntity = await EvveVik.Utility.Factory.StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Settings).GetDemoSettingsCount(prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""));
                    var contactResponse = baseEntity;
                    // A successful reply fills the counts. An unauthorized reply raises the alert,
                    // and any other failure shows the server's ResponseMessage while the rows keep
                    // blank counts.
                    if (contactResponse.IsResponseSuccess)
                        ProcessResponse(contactResponse);
                    else if (contactResponse.IsUnauthorized)
                        RunOnUiThread(() => Utils.UnAuthorizedAlert(this));
                    else
                        RunOnUiThread(() => Utils.ServiceResponseAlert(this, contactResponse.ResponseMessage));
                }
                else
                    RunOnUiThread(() => Utils.NetworkMessage(this));

            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void ProcessResponse(BaseEntity<DemoSettingsCountResponse> contactResponse)
        {
            var response = contactResponse.Response;
            if (response != null)
            {
                // A setting reads All Selected when its selected count equals its total, otherwise
                // the number plus Selected; for example, 4 of 10 gives 4 Selected and 10 of 10
                // gives All Selected.
                var demoFieldsSelectedValues = response.StudentDemographicSetting.SelectedDemographicFields == response.StudentDemographicSetting.DemographicFields ? "All Selected" : response.StudentDemographicSetting.SelectedDemographicFields.ToString() + " Selected";
                // Index 0 is the demographic row, 1 the relationships, 2 the contact fields.
                field_list[0].selectedValues = demoFieldsSelectedValues;

                var contactRelationSelectedValues = response.RelationshipSetting.SelectedRelationships == response.RelationshipSetting.Relationships ? "All Selected" : response.RelationshipSetting.SelectedRelationships.ToString() + " Selected";
                field_list[1].selectedValues = contactRelationSelectedValues;

                var contactFieldSelectedValues = response.ContactDemographicSetting.SelectedContactFields == response.ContactDemographicSetting.ContactFields ? "All Selected" : response.ContactDemographicSetting.SelectedContactFields.ToString() + " Selected";
                field_list[2].selectedValues = contactFieldSelectedValues;
            }

            // Runs even when Response is null, which leaves the rows unchanged; the refresh goes
            // through the UI thread.
            RunOnUiThread(() =>
            {
                mDemographicsSettingsAdapter.NotifyDataSetChanged();
            });
        }

        private void MDemographicsSettingsAdapter_ItemClick(object sender, int e)
        {
            var intent = new Intent(this, typeof(DemographicsAndContactFieldActivity));
            // The key equals DemographicsAndContactFieldActivity.DEMO_TYPE, and the row position
            // becomes that screen's fieldTypeState.
            intent.PutExtra("demoType", e);
            StartActivityForResult(intent, ACTIVITYRESULT);
        }

        protected override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only a result from the field screen that carries the isUpdateRequire extra is
            // handled; the shown field screen sets that extra only to true, after a successful
            // save. Without the extra, isUpdatRequire keeps its earlier value.
            if (requestCode == ACTIVITYRESULT && data != null && data.Extras != null && data.Extras.ContainsKey("isUpdateRequire"))
            {
                isUpdatRequire = data.Extras.GetBoolean("isUpdateRequire");
                if (isUpdatRequire)
                {
                    try
                    {
                        // Clearing and rebuilding blanks the counts before the new request, so old
                        // numbers are not shown while it loads.
                        field_list.Clear();
                        PrepareData();
                        mDemographicsSettingsAdapter.NotifyDataSetChanged();
                        await this.GetDemoSettingsCount();
                    }
                    catch (System.Exception ex)
                    {
                        Utils.LogException(this, ex);
                    }

                }
            }
        }

        private void Img_back_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        public override void OnBackPressed()
        {
            Intent intent = new Intent();
            // The result is set before base.OnBackPressed so that it is in place when the activity
            // finishes.
            intent.PutExtra("isUpdateRequire", isUpdatRequire);
            SetResult(Result.Ok, intent);
            base.OnBackPressed();
        }
    }
}
