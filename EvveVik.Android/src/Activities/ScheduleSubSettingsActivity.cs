/*
 * Lets the user edit one part of a schedule setting, either a set of rotations or a single course
 * length, picked by the "scheduleSelectionType" extra. OnCreate reads both lists and the current
 * selection from the Intent into the view model, marks the matching DTOs as selected and binds one
 * of the lists to a RecyclerView through a GenericAdapter. Each tap changes the tapped DTO's
 * IsSelected flag. When a connection is available, the selection is then copied into the view
 * model's ScheduleSettingSelection and sent to the server. After a successful update, the lists
 * and the selection are packed into a result Intent under the same keys they were read from.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using EvveVik.Entity;
using EvveVik.Android.ViewModels;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Schedule Settings",
   Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ScheduleSubSettingsActivity : BaseActivity
    {
        /// <summary>
        /// Obtained through ViewModelProvider; holds the parsed lists, the current selection and
        /// the server update call.
        /// </summary>
        ScheduleSettingViewModel viewModel;
        RecyclerView mRecyclerView;
        ISharedPreferences prefs;
        /// <summary>
        /// Ids to mark as selected when the list is first bound: several rotation ids when Type is
        /// 0, otherwise the single course length id.
        /// </summary>
        List<int> SelectedItem;
        /// <summary>
        /// 0 means rotations, shown with check images and allowing several choices; any other value
        /// means course lengths, shown with radio buttons and allowing one choice.
        /// </summary>
        int Type;
        private LinearLayout Progress;
        /// <summary>
        /// Only the adapter that matches Type is created; the other one stays null.
        /// </summary>
        GenericAdapter<ScheduleRotationDto, GradeMarkingPeriodViewHolder> RotationAdapter;
        GenericAdapter<ScheduleRotationDto, GradeMarkingPeriodViewHolder> SectionAdapter;
        bool isStudent;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimaryDark)));
                SetContentView(Resource.Layout.activity_schedule_Sub_Setting);
                // The view model must exist before GetArguments, which stores the parsed lists in
                // it.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(ScheduleSettingViewModel))) as ScheduleSettingViewModel;
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                // GetArguments sets Type and SelectedItem, which InitViews and SetAdapters read.
                // InitViews creates the RecyclerView that SetAdapters binds to, so this order is
                // required.
                GetArguments();
                InitViews();
                SetListeners();
                SetAdapters();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SetAdapters()
        {
            // Selection flags are written into the DTOs themselves, so the adapter, the click
            // handlers and the server update all read the same objects.
            if (Type == 0)
            {
                //set selected value
                foreach (ScheduleRotationDto item in viewModel.ScheduleRotations)
                {
                    if (SelectedItem.Contains(item.Id))
                        item.IsSelected = true;
                }
                SetRotationAdapter();
            }
            else
            {
                //set selected value
                foreach (ScheduleRotationDto item in viewModel.CourseLengthNames)
                {
                    if (SelectedItem.Contains(item.Id))
                        item.IsSelected = true;
                }
                SetSectionAdapter();
            }
        }
        private void SetRotationAdapter()
        {
            RotationAdapter = new GenericAdapter<ScheduleRotationDto, GradeMarkingPeriodViewHolder>(viewModel.ScheduleRotations,
                        (item, viewHolder, position) =>
                        {
                            viewHolder.Name.Text = item.Name;
                            viewHolder.RadioSelection.Visibility = ViewStates.Gone;
                            viewHolder.ImgCheck.Visibility = ViewStates.Visible;
                            if (item.IsSelected)
                                viewHolder.ImgCheck.SetImageResource(Resource.Drawable.ic_check_blue);
                            else
                                viewHolder.ImgCheck.SetImageResource(Resource.Drawable.ic_add_checkbox);
                            // The position is kept in the row's Tag so the shared click handler
                            // can find the bound item. Removing the handler before adding it keeps
                            // a recycled row from firing it more than once.
                            viewHolder.ItemView.Tag = position;
                            viewHolder.ItemView.Click -= Rotation_Click;
                            viewHolder.ItemView.Click += Rotation_Click;


                        }, Resource.Layout.grade_marking_row);
            mRecyclerView.SetAdapter(RotationAdapter);
        }
        private void Rotation_Click(object sender, EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var item = RotationAdapter.GetData()[position];
            if (item.IsSelected)
                item.IsSelected = false;
            else
                item.IsSelected = true;
            //if all the value are removed show alert.
            if (Type == 0)
            {
                // At least one rotation must stay selected. With A and B selected, tapping A
                // leaves one selected and saves. Tapping B after that leaves zero, so B is
                // reselected, an alert is shown and no update is sent.
                var selected = RotationAdapter.GetData().Count(x => x.IsSelected);
                if (selected == 0)
                {
                    item.IsSelected = true;
                    RotationAdapter.NotifyDataSetChanged();
                    Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.caution), Resources.GetString(Resource.String.schedule_change_must_be_select_at_least_one_rotation));
                    return;
                }
            }
            RotationAdapter.NotifyDataSetChanged();
            CheckForAPICondition();
        }
        private void SetSectionAdapter()
        {
            SectionAdapter = new GenericAdapter<ScheduleRotationDto, GradeMarkingPeriodViewHolder>(viewModel.CourseLengthNames,
                       (item, viewHolder, position) =>
                       {
                           viewHolder.Name.Text = item.Name;
                           viewHolder.ImgCheck.Visibility = ViewStates.Gone;
                           viewHolder.RadioSelection.Visibility = ViewStates.Visible;
                           if (item.IsSelected)
                               viewHolder.RadioSelection.Checked = true;
                           else
                               viewHolder.RadioSelection.Checked = false;
                           viewHolder.ItemView.Tag = position;
                           viewHolder.ItemView.Click -= Section_Click;
                           viewHolder.ItemView.Click += Section_Click;

                       }, Resource.Layout.grade_marking_row);
            mRecyclerView.SetAdapter(SectionAdapter);
        }
        /// <summary>
        /// Behaves like a radio group: every item is cleared and only the tapped one is set.
        /// Exactly one course length is selected afterwards, which GetSelectedSection relies on.
        /// </summary>
        private void Section_Click(object sender, EventArgs e)
        {
            int position = (int)((View)sender).Tag;
            var oldSelectedItems = SectionAdapter.GetData();
            foreach (var oldItem in oldSelectedItems)
            {
                oldItem.IsSelected = false;
            }
            var item = oldSelectedItems[position];
            item.IsSelected = true;

            SectionAdapter.NotifyDataSetChanged();
            CheckForAPICondition();
        }
        private void GetArguments()
        {
            try
            {
                if (Intent.Extras != null)
                {
                    Type = Intent.GetIntExtra("scheduleSelectionType", 0);
                    isStudent = Intent.Extras.GetBoolean("isStudent");
                    // Rotations arrive wrapped in ScheduleRotationDtoParceble and course lengths
                    // in QuarterSemesterDtoParceble. Both are unwrapped to ScheduleRotationDto, so
                    // one adapter type can show either list.
                    var parcel = Intent.GetParcelableArrayListExtra("scheduleRotation");
                    var cast = new List<ScheduleRotationDto>();
                    foreach (var item in parcel)
                    {
                        var v = (ScheduleRotationDtoParceble)item;
                        cast.Add(v.ScheduleRotationDto);
                    }
                    viewModel.ScheduleRotations = cast;

                    var parcel1 = Intent.GetParcelableArrayListExtra("scheduleSection");
                    var cast1 = new List<ScheduleRotationDto>();
                    foreach (var item in parcel1)
                    {
                        var v = (QuarterSemesterDtoParceble)item;
                        cast1.Add(v.CourseLengthNames);
                    }
                    viewModel.CourseLengthNames = cast1;

                    ScheduleSettingSelectionDtoParceble parcels = (ScheduleSettingSelectionDtoParceble)Intent.GetParcelableExtra("scheduleSelection");
                    viewModel.ScheduleSettingSelection = parcels.ScheduleSettingSelectionDto;
                    // SetSelection reads the selection parcel stored just above, so it must run
                    // after that assignment.
                    SetSelection();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SetSelection()
        {
            SelectedItem = new List<int>();
            if (Type == 0)
            {
                SelectedItem.AddRange(viewModel.ScheduleSettingSelection.SelectedRotations);
            }
            else
            {
                SelectedItem.Add(viewModel.ScheduleSettingSelection.CourseLengthId);
            }
        }

        private void InitViews()
        {
            string title;
            if (Type == 0)
                title = Resources.GetString(Resource.String.title_rotations);
            else
                title = Resources.GetString(Resource.String.quarter_semester);

            FindViewById<TextView>(Resource.Id.tvbar_title).Text = title;

            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            RecyclerView.LayoutManager mLayoutManager = new LinearLayoutManager(this);
            mRecyclerView.SetLayoutManager(mLayoutManager);

            // Adds a line decoration between rows.
            ItemDecoreLine itemDecoration = new ItemDecoreLine(this, 0);
            mRecyclerView.AddItemDecoration(itemDecoration);

            Progress = FindViewById<LinearLayout>(Resource.Id.loadingLayout);
            // The loading overlay is semi-transparent and stays hidden until an update starts.
            Progress.Alpha = 0.7f;
            Progress.Visibility = ViewStates.Gone;

        }
        private void SetListeners()
        {
            FindViewById<LinearLayout>(Resource.Id.ll_back).Click += (s, e) =>
            {
                OnBackPressed();
            };
        }
        /// <summary>
        /// Without a connection, only a network message is shown; the changed IsSelected flags
        /// remain in the list.
        /// </summary>
        async Task CheckForAPICondition()
        {
            if (IsInternetAvailable())
                await UpdateScheduleSetting();
            else
                Utils.NetworkMessage(this);
        }
        /// <summary>
        /// Returns the ids of the selected rotations in list order. For example, with ids 4, 7 and
        /// 9 where 4 and 9 are selected, the result is [4, 9].
        /// </summary>
        public List<int> GetSelectedRotationsValue()
        {
            var selectedRotations = RotationAdapter.GetData().Where(x => x.IsSelected).ToList();
            List<int> ids = new List<int>();
            foreach (var item in selectedRotations)
            {
                ids.Add(item.Id);
            }
            return ids;
        }
        public int GetSelectedSection()
        {
            var selectedSection = SectionAdapter.GetData().Where(x => x.IsSelected).ToList();
            // Takes the id of the first selected item; after any Section_Click exactly one item is
            // selected.
            return selectedSection[0].Id;
        }
        async Task UpdateScheduleSetting()
        {
            Progress.Visibility = ViewStates.Visible;
            if (Type == 0)
            {
                // The chosen ids replace the matching field of the shared selection before it is
                // sent.
                viewModel.ScheduleSettingSelection.SelectedRotations = GetSelectedRotationsValue();
            }
            else
            {
                viewModel.ScheduleSettingSelection.CourseLengthId = GetSelectedSection();
            }
            // School code and user guid come from shared preferences and default to empty strings;
            // isStudent comes from the launching Intent.
            var BaseEntity = await viewModel.UpdateStudentScheduleSetting(prefs.GetString(KEY_SCHOOLCODE, ""),
                prefs.GetString(KEY_USERGUID, ""), isStudent);

            if (BaseEntity.IsResponseSuccess)
            {
                Progress.Visibility = ViewStates.Gone;
                SetReturnResult();
            }
            else if (BaseEntity.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
            }
            else
            {
                Progress.Visibility = ViewStates.Gone;
                // Retry calls CheckForAPICondition again, which rereads the adapter's current
                // selection.
                Utils.ShowErrorRetryPopup(this,
                    () => CheckForAPICondition(), GetString(Resource.String.error_occurred_while_loading));
            }
        }

        private void SetReturnResult()
        {
            // SetResult only records the result; the caller receives it when this activity
            // finishes, as OnBackPressed does.
            Intent returnIntent = new Intent();
            // These keys match the ones read in GetArguments, so the caller can parse the result
            // the same way.
            returnIntent.PutExtra("scheduleSelection", viewModel.GetScheduleSettingSelectionDtoParceble());
            returnIntent.PutParcelableArrayListExtra("scheduleRotation", viewModel.GetRotationParcebleList());
            returnIntent.PutParcelableArrayListExtra("scheduleSection", viewModel.GetSectionParcebleList());
            SetResult(Result.Ok, returnIntent);
        }


        public override void OnBackPressed()
        {
            try
            {
                // Finish follows the base handling so the activity closes and the recorded result
                // is delivered.
                base.OnBackPressed();
                Finish();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
    }
}
