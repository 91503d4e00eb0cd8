/*
 * Lets the user choose which items of one settings list are selected: demographic fields, contact
 * relationships or contact fields, picked by the integer extra under DEMO_TYPE. The list is loaded
 * through the settings contract from the student factory and shown in a RecyclerView. Each tap on
 * an item or on select-all changes IsSelected in the adapter's list, refreshes the count label and
 * sends the whole list back through the matching update call. fieldTypeState selects the load
 * call, the update call, the titles and the messages, and a successful save sets an Ok result with
 * isUpdateRequire so the opening screen reloads its counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "DemographicsAndContactFieldActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class DemographicsAndContactFieldActivity : BaseActivity
    {
        StudentFactory studentFactory = StudentFactory.GetInstance;

        /// <summary>
        /// progressBar covers the initial load and retry; progressBarBlack covers saves in
        /// UpdateFields.
        /// </summary>
        private LinearLayout progressBar, progressBarBlack;
        private DemographicsAndContactAdapter adapter;
        private List<StudentDemoFieldResponse> demoFieldResponses;
        private TextView textCount;
        private TextView textHeader, textLabel;

        private TextView taptoretry, taptoretrymsg, btnSelectAll;
        IStudent studetContract;
        /// <summary>
        /// Holds DEMO_FIELDS, CONTACT_RELATIONS or CONTACT_FIELDS as read from the intent; it is
        /// assigned once in InitViews and not changed afterwards.
        /// </summary>
        int fieldTypeState;

        /// <summary>
        /// Result of the most recent save; read only within UpdateFields.
        /// </summary>
        private BaseEntity<string> updateFieldRequest;
        private LinearLayout tapToRetry;
        private RelativeLayout relListHeader;
        private RecyclerView recyclerView;

        public const string DEMO_TYPE = "demoType";
        /// <summary>
        /// These values equal the row positions in DemographicsSettingsActivity, which passes the
        /// tapped position under DEMO_TYPE.
        /// </summary>
        public const int DEMO_FIELDS = 0, CONTACT_RELATIONS = 1, CONTACT_FIELDS = 2;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.tab_selected)));
                SetContentView(Resource.Layout.demo_and_contact_fields_layout);

                studentFactory = StudentFactory.GetInstance;
                // The same contract instance serves both loading and saving, for every field type.
                studetContract = studentFactory.CreateSearchInstance(StudentTypeEnum.Settings);
                InitViews();
                LoadTitle();
                GetRelatedData();
                // Wired after InitViews, because btnSelectAll is only looked up there.
                btnSelectAll.Click += Img_check_Click;
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }
        private void InitViews()
        {
            // Without the extra the value defaults to 1, so the screen treats itself as the
            // contact relationships list.
            fieldTypeState = Intent.GetIntExtra(DEMO_TYPE, 1);
            textHeader = FindViewById<TextView>(Resource.Id.statustextview);
            textLabel = FindViewById<TextView>(Resource.Id.txtLabel);
            textCount = FindViewById<TextView>(Resource.Id.textCount);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            var layoutManager = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(layoutManager);
            var dividerItemDecoration = new DividerItemDecoration(this, layoutManager.Orientation);
            recyclerView.AddItemDecoration(dividerItemDecoration);
            progressBarBlack = FindViewById<LinearLayout>(Resource.Id.progresslayblack);
            progressBarBlack.Visibility = ViewStates.Gone;
            progressBar = FindViewById<LinearLayout>(Resource.Id.progresslay);
            // The load progress shows from the start; ProcessResponse and the error helpers hide
            // it when a reply succeeds or fails.
            progressBar.Visibility = ViewStates.Visible;
            relListHeader = FindViewById<RelativeLayout>(Resource.Id.rellistheader);
            relListHeader.Visibility = ViewStates.Visible;

            tapToRetry = FindViewById<LinearLayout>(Resource.Id.taptoretry_lay);
            tapToRetry.Visibility = ViewStates.Gone;
            taptoretrymsg = FindViewById<TextView>(Resource.Id.taptoretrymsg);
            taptoretry = FindViewById<TextView>(Resource.Id.taptoretry);
            taptoretry.Click += TapToRetry_Click;
            btnSelectAll = FindViewById<TextView>(Resource.Id.img_menudot);
            FindViewById<LinearLayout>(Resource.Id.imgBtn_back).Click += delegate
                 {
                     OnBackPressed();
                 };
        }

        private void TapToRetry_Click(object sender, EventArgs e)
        {
            if (progressBar != null)
            {
                // Shows the load progress again before the new request; the retry panel stays
                // until ProcessResponse or an error helper sets its state.
                progressBar.Visibility = ViewStates.Visible;
            }

            GetRelatedData();
        }

        private void SetRecyclerView()
        {
            // A new adapter is built on each successful non-empty load, so the ItemClick handler
            // is attached to each new instance.
            adapter = new DemographicsAndContactAdapter(demoFieldResponses, this);
            recyclerView.SetAdapter(adapter);
            adapter.ItemClick += AdapterItemClick;
        }

        /// <summary>
        /// Called without await from OnCreate and retry; errors are logged here and show the
        /// retry option.
        /// </summary>
        private async Task GetRelatedData()
        {
            if (Utils.IsConnected(this))
            {
                try
                {
                    BaseEntity<List<StudentDemoFieldResponse>> baseEntity = null;
                    // A fieldTypeState outside the three constants leaves baseEntity null;
                    // ProcessResponse then throws inside its own try and shows the load error.
                    switch (fieldTypeState)
                    {
                        case CONTACT_RELATIONS:
                            baseEntity = await studetContract.GetContactRelationshipSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
                            break;

                        case CONTACT_FIELDS:
                            baseEntity = await studetContract.GetContactFieldSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
                            break;

                        case DEMO_FIELDS:
                            baseEntity = await studetContract.GetDemoFieldSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
                            break;
                    }
                    ProcessResponse(baseEntity);
                }
                catch (Exception ex)
                {
                    Utils.LogException(this, ex);
                    ShowLoadError();
                }
            }
            else
            {
                ShowNetWorkError();
            }
        }

        private void ProcessResponse(BaseEntity<List<StudentDemoFieldResponse>> baseEntity)
        {
            try
            {
                if (baseEntity.IsResponseSuccess)
                {
                    progressBar.Visibility = ViewStates.Gone;
                    demoFieldResponses = baseEntity.Response;
                    // A null or empty list is a successful reply with nothing to pick: the panel
                    // shows the no-data text without the retry button, and no new adapter is
                    // built.
                    if (demoFieldResponses != null && demoFieldResponses.Count > 0)
                    {
                        SetRecyclerView();
                        CheckForSelectedItemUI();
                        tapToRetry.Visibility = ViewStates.Gone;
                        relListHeader.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        taptoretrymsg.Text = GetNoDataMessage();
                        taptoretry.Visibility = ViewStates.Gone;
                        tapToRetry.Visibility = ViewStates.Visible;
                        relListHeader.Visibility = ViewStates.Gone;
                    }
                }
                else if (baseEntity.IsUnauthorized)
                {
                    // An unauthorized reply only raises the alert; the progress and list panels
                    // are left as they are.
                    Utils.UnAuthorizedAlert(this);
                }
                else
                {
                    // A server-reported failure shows the type-specific error text with the retry
                    // button, the same layout ShowLoadError produces.
                    progressBar.Visibility = ViewStates.Gone;
                    taptoretrymsg.Text = GetErrorMessage(); ;
                    taptoretry.Visibility = ViewStates.Visible;
                    tapToRetry.Visibility = ViewStates.Visible;
                    relListHeader.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
                ShowLoadError();
            }
        }

        private void ShowLoadError()
        {
            // Used for exceptions thrown while loading or processing; shows the error text with
            // the retry button and hides the list header.
            progressBar.Visibility = ViewStates.Gone;
            taptoretrymsg.Text = GetErrorMessage();
            taptoretry.Visibility = ViewStates.Visible;
            tapToRetry.Visibility = ViewStates.Visible;
            relListHeader.Visibility = ViewStates.Gone;
        }

        private void ShowNetWorkError()
        {
            // Same panel state as ShowLoadError, plus the network message.
            progressBar.Visibility = ViewStates.Gone;
            Utils.NetworkMessage(this);
            taptoretrymsg.Text = GetErrorMessage();
            taptoretry.Visibility = ViewStates.Visible;
            tapToRetry.Visibility = ViewStates.Visible;
            relListHeader.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Sends adapter.GetData(), the full list with each IsSelected flag, so the server receives
        /// the complete selection rather than one change. The final else covers DEMO_FIELDS and any
        /// other value. The adapter exists only after a non-empty load; before that the call
        /// throws, and the catch logs the error.
        /// </summary>
        public async System.Threading.Tasks.Task UpdateFields()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    progressBarBlack.Visibility = ViewStates.Visible;
                    if (fieldTypeState == CONTACT_RELATIONS)
                        updateFieldRequest = await studetContract.UpdateContactRelationshipSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), adapter.GetData());
                    else if (fieldTypeState == CONTACT_FIELDS)
                        updateFieldRequest = await studetContract.UpdateContactFieldSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), adapter.GetData());
                    else
                        updateFieldRequest = await studetContract.UpdateDemoFieldSettings(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), adapter.GetData());

                    if (updateFieldRequest.IsResponseSuccess)
                    {
                        progressBarBlack.Visibility = ViewStates.Gone;
                        Intent intent = new Intent();
                        // Only sets the result, and the screen stays open; the opening screen
                        // reads isUpdateRequire in OnActivityResult and reloads its counts.
                        intent.PutExtra("isUpdateRequire", true);
                        SetResult(Result.Ok, intent);
                    }
                    else if (updateFieldRequest.IsUnauthorized)
                    {
                        progressBarBlack.Visibility = ViewStates.Gone;
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        progressBarBlack.Visibility = ViewStates.Gone;
                        // The retry action calls UpdateFields again with the adapter's current
                        // list, so any taps made in the meantime are included.
                        Utils.ShowErrorRetryPopup(this, () => UpdateFields(), GetErrorMessage());
                    }
                    progressBarBlack.Visibility = ViewStates.Gone;
                }
                else
                {
                    progressBarBlack.Visibility = ViewStates.Gone;
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                progressBarBlack.Visibility = ViewStates.Gone;
                Utils.LogException(this, ex);
            }
        }

        private void Img_check_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs only when at least one item is unselected; if all are already selected, the
                // tap does nothing and nothing is saved. For example, with 3 of 5 selected, all 5
                // become selected, the label reads All plus the selected text, and the full list
                // is saved.
                if (adapter.GetData().Where(x => x.IsSelected).ToList().Count != adapter.GetData().Count)
                {
                    adapter.GetData().ForEach(y => y.IsSelected = true);
                    adapter.NotifyDataSetChanged();
                    CheckForSelectedItemUI();
                    // Not awaited: the handler returns while the save runs, and the save's errors
                    // are handled inside UpdateFields.
                    UpdateFields();
                }

            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void AdapterItemClick(object sender, int position)
        {
            try
            {
                var array = adapter.GetData();

                // At least one item must stay selected, so tapping the only selected item shows
                // the alert and leaves it selected. For example, with one of four selected,
                // tapping that one changes nothing, while tapping any other makes two selected.
                if (array[position].IsSelected)
                {
                    if (adapter.GetData().Where(x => x.IsSelected).ToList().Count == 1)
                    {
                        string msg = this.Resources.GetString(EvveVik.Android.Resource.String.atleast_one_error);
                        Utils.AlertMessageWithTitle(this, Resources.GetString(EvveVik.Android.Resource.String.info), msg);
                    }
                    else
                    {
                        array[position].IsSelected = false;
                    }
                }
                else
                    array[position].IsSelected = true; ;

                // These run in every branch, including the refused deselect, so the item is
                // redrawn and the list is still saved even when unchanged.
                adapter.NotifyItemChanged(position);
                CheckForSelectedItemUI();
                UpdateFields();

            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }

        private void CheckForSelectedItemUI()
        {
            // The label has three states. For example, with 5 items, 5 selected gives All plus the
            // selected text, 2 selected gives 2 plus that text, and 0 gives an empty label. An
            // empty list would meet the first test, but this runs only after a non-empty load or
            // on a tap.
            var count = adapter.GetData().Count(x => x.IsSelected);

            if (count == adapter.GetData().Count)
                textCount.Text = "All " + this.Resources.GetString(Resource.String.selected);
            else if (count > 0)
                textCount.Text = $"{count} " + this.Resources.GetString(Resource.String.selected);
            else
                textCount.Text = "";
        }

        private void LoadTitle()
        {
            try
            {
                // Uses the same three-way choice as the messages below, with DEMO_FIELDS and any
                // other value falling to the demographic title; the ?? operators turn a null
                // resource string into an empty label.
                if (fieldTypeState == CONTACT_RELATIONS)
                {
                    textHeader.Text = this.Resources.GetString(Resource.String.contact_relation_ship) ?? "";
                    textLabel.Text = this.Resources.GetString(Resource.String.CONTACT_RELATIONS) ?? "";
                }
                else if (fieldTypeState == CONTACT_FIELDS)
                {
                    textHeader.Text = this.Resources.GetString(Resource.String.contact_field_title) ?? "";
                    textLabel.Text = this.Resources.GetString(Resource.String.fields) ?? "";
                }
                else
                {
                    textHeader.Text = this.Resources.GetString(Resource.String.student_demographic_field) ?? "";
                    textLabel.Text = this.Resources.GetString(Resource.String.fields) ?? "";
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private string GetErrorMessage()
        {
            // Error text is chosen per list type; the else case serves DEMO_FIELDS and any other
            // value.
            if (fieldTypeState == CONTACT_RELATIONS)
                return this.Resources.GetString(Resource.String.select_relationship_text);
            else if (fieldTypeState == CONTACT_FIELDS)
                return this.Resources.GetString(Resource.String.label_text);
            else
                return this.Resources.GetString(Resource.String.loading_text);
        }

        private string GetNoDataMessage()
        {
            // No-data text follows the same mapping and is shown without a retry button.
            if (fieldTypeState == CONTACT_RELATIONS)
                return this.Resources.GetString(Resource.String.no_relations_available);
            else if (fieldTypeState == CONTACT_FIELDS)
                return this.Resources.GetString(Resource.String.no_contact_fields);
            else
                return this.Resources.GetString(Resource.String.no_demographic_field);
        }
    }
}
