/*
 * Lets the user choose which staff demographic fields are used, sending each change to the server
 * as soon as it is made. OnCreate creates the view model, loads the incoming parcelable field list
 * into it, then builds the views and an adapter over the view model's DemoFileList; the order
 * matters because the adapter binds to whatever list the view model holds at that point. Taps on a
 * row or on Select All change IsSelected on the adapter's items, refresh the count label and start
 * the update call. Each successful update sets the activity result to the current fields, so the
 * caller receives them when this screen closes. The row click never lets the last selected field
 * be cleared.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Entity;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Staff Demographics Selection ", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StaffDemoFieldsSelectionActivity : BaseActivity
    {
        public const string ALL_CHECKED = "allChecked";
        public const string FEW_CHECKED = "fewChecked";
        public const string ALL_UNCHECKED = "allUnChecked";


        RecyclerView mRecyclerView;
        global::Android.Widget.LinearLayout Progress;
        ViewModels.StaffDemoGraphicsSettingViewModel ViewModel;
        GenericAdapter<StudentDemoFieldResponse, Adapters.ViewHolders.GradeMarkingPeriodViewHolder> FieldAdapter;
        global::Android.Widget.TextView SelectedCount;
        global::Android.Widget.TextView btnSelectAll;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                this.Window.SetStatusBarColor(new global::Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.attendence_bg_color)));
                SetContentView(Resource.Layout.StaffGradeFieldSelection);
                // The view model has to exist before GetArguments, which writes the incoming
                // fields into it.
                ViewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(ViewModels.StaffDemoGraphicsSettingViewModel))) as ViewModels.StaffDemoGraphicsSettingViewModel;
                this.GetArguments();
                this.InitViews();
                this.SetListeners();
                SetAdapters();
                // The count label is refreshed here, once FieldAdapter exists.
                UpdateSelectedItem();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        void SetAdapters()
        {
            // Rows bind straight to the view model's list, so changes to IsSelected made through
            // the adapter are the same state later sent in the update.
            FieldAdapter = new GenericAdapter<StudentDemoFieldResponse, Adapters.ViewHolders.GradeMarkingPeriodViewHolder>(
                ViewModel.DemoFileList,
                (item, viewHolder, position) =>
                {
                    viewHolder.Name.Text = item.FieldName;
                    // The shared row layout also has a radio button; it is hidden so that each row
                    // acts as a checkbox.
                    viewHolder.RadioSelection.Visibility = global::Android.Views.ViewStates.Gone;
                    viewHolder.ImgCheck.Visibility = global::Android.Views.ViewStates.Visible;
                    if (item.IsSelected)
                    {
                        viewHolder.ImgCheck.SetImageResource(Resource.Drawable.CheckSelected);
                    }
                    else
                    {
                        viewHolder.ImgCheck.SetImageResource(Resource.Drawable.CheckNormal);
                    }
                    // The position stored in Tag is how the click handler finds its item;
                    // detaching before attaching keeps a recycled row from collecting duplicate
                    // handlers, which would toggle an item more than once per tap.
                    viewHolder.ItemView.Tag = position;
                    viewHolder.ItemView.Click -= FiledAdapter_Click;
                    viewHolder.ItemView.Click += FiledAdapter_Click;
                },
                Resource.Layout.row_grade_marking_period);

            mRecyclerView.SetAdapter(FieldAdapter);
        }
        void FiledAdapter_Click(object sender, EventArgs e)
        {
            try
            {
                int selectedIndex = (int)((global::Android.Views.View)sender).Tag;
                StudentDemoFieldResponse item = FieldAdapter.GetData()[selectedIndex];

                if (item.IsSelected)
                {
                    // Example: with 1 of 5 fields selected, tapping that field shows the warning
                    // alert and leaves it selected; with 2 selected, it is cleared.
                    var selectedCount = FieldAdapter.GetData().Where(x => x.IsSelected).ToList().Count;
                    if (selectedCount == 1)
                    {
                        string Negative = this.Resources.GetString(Resource.String.okText);
                        Common.Utils.AlertMessageWithTitle(this, this.Resources.GetString(Resource.String.filters_warning_title), Negative);
                    }
                    else
                        item.IsSelected = false;
                }
                else
                    item.IsSelected = true;

                // These steps run even when the alert blocked the change, so an unchanged
                // selection is still sent to the server.
                FieldAdapter.NotifyDataSetChanged();
                UpdateSelectedItem();
                // The call is not awaited; the handler returns while the update continues, and the
                // update's own catch logs its failures.
                CheckForAPICondition();
            }
            catch
              (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        void SetListeners()
        {
            FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.BackLayout).Click += (sender, e) =>
            {
                OnBackPressed();
            };
        }
        async Task CheckForAPICondition()
        {
            try
            {
                // Without a connection only the network message is shown; the selection stays
                // changed locally but is not sent.
                if (Common.Utils.IsConnected(this))
                {
                    await UpdateStaffDemoSetting();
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

        async Task UpdateStaffDemoSetting()
        {
            try
            {
                Progress.Visibility = global::Android.Views.ViewStates.Visible;
                // The adapter's list is handed to the view model so that the update sends the
                // current selections.
                ViewModel.DemoFileList = FieldAdapter.GetData();
                var Result = await ViewModel.UpdateStaffDemoSetting(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
                if (Result.IsResponseSuccess)
                {
                    Progress.Visibility = global::Android.Views.ViewStates.Gone;
                    SetReturnResult();
                }
                else
                {
                    if (Result.IsUnauthorized)
                    {
                        Common.Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        Progress.Visibility = global::Android.Views.ViewStates.Gone;
                        // Retry goes back through the connectivity check before calling the update
                        // again.
                        Common.Utils.ShowErrorRetryPopup(this, () =>
                        {
                            CheckForAPICondition();
                        }, this.GetString(Resource.String.string_error_message));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception hides the progress overlay and is only logged; no error popup is
                // shown.
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                Common.Utils.LogException(this, ex);
            }
        }

        void SetReturnResult()
        {
            Intent intent = new Intent();
            // The fields are converted back to parcelables under the same "staffDemoFields" key
            // the intent arrived with, so the caller reads them the way it sent them.
            intent.PutParcelableArrayListExtra("staffDemoFields", ViewModel.GetDemoFiledsParcebleList());
            // SetResult does not close the screen; the caller gets the most recent result when the
            // user leaves, and each later success replaces it.
            SetResult(global::Android.App.Result.Ok, intent);
        }

        void GetArguments()
        {
            try
            {
                if (Intent.Extras != null)
                {
                    var fieldsVar = Intent.GetParcelableArrayListExtra("staffDemoFields");
                    // The caller's fields are loaded into the view model here, before SetAdapters
                    // binds to ViewModel.DemoFileList.
                    ViewModel.UpdateDemoFieldFromParceble(fieldsVar);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }

        }
        void InitViews()
        {
            try
            {
                FindViewById<global::Android.Widget.TextView>(Resource.Id.ScreenTitle).Text
               = this.GetString(Resource.String.popup_demographics_fields_title);
                SelectedCount = FindViewById<global::Android.Widget.TextView>(Resource.Id.SelectedCount);
                btnSelectAll = FindViewById<global::Android.Widget.TextView>(Resource.Id.btnSelectAll);
                btnSelectAll.Click += SelectAllCheckBox_Click;

                mRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
                RecyclerView.LayoutManager mLayoutManager = new LinearLayoutManager(this);
                mRecyclerView.SetLayoutManager(mLayoutManager);
                ItemDecoreLine itemDecore = new ItemDecoreLine(this, 0);
                mRecyclerView.AddItemDecoration(itemDecore);

                Progress = FindViewById<global::Android.Widget.LinearLayout>(Resource.Id.Progress);
                // The overlay is drawn semi-transparent and starts hidden until an update is
                // running.
                Progress.Alpha = 0.7f;
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                UpdateSelectedItem();

            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }

        }
        void SelectAllCheckBox_Click(object sender, EventArgs e)
        {

            try
            {
                // This is true when at least one field is unselected. Select All only selects, so
                // when every field is already selected a tap does nothing and sends no update.
                bool anyNotSelected = FieldAdapter.GetData().Where(x => x.IsSelected).ToList().Count != FieldAdapter.GetData().Count;
                if (anyNotSelected)
                {
                    FieldAdapter.GetData().ForEach(y => { y.IsSelected = true; });
                    FieldAdapter.NotifyDataSetChanged();
                    UpdateSelectedItem();
                    CheckForAPICondition();
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }

        private void UpdateSelectedItem()
        {
            try
            {
                var credcount = FieldAdapter.GetData().Count(x => x.IsSelected);
                // Example: 5 of 5 selected gives "All " plus the field label, 3 of 5 gives "3 "
                // plus the label, and 0 gives an empty label; an empty list also takes the first
                // branch, because 0 equals 0.
                if (credcount == FieldAdapter.GetData().Count)
                { SelectedCount.Text = "All " + this.Resources.GetString(Resource.String.demographic_fields_name); }
                else if (credcount > 0)
                {
                    SelectedCount.Text = $"{credcount} " + this.Resources.GetString(Resource.String.demographic_fields_name);
                }
                else
                {
                    SelectedCount.Text = "";
                }

            }
            catch (Exception ex)
            {
                Common.Utils.LogException(this, ex);
            }
        }
    }
}
