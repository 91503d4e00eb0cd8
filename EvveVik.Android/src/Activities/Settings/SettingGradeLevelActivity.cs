/*
 * Shows the settings screen where the user picks grade levels, keeping the selection in the shared
 * SettingsViewModel and saving it through the base class after each change. A row tap or the
 * select-all button changes the IsSelected flags, refreshes the list and the count label, and then
 * goes through UpdateSettings. UpdateSettings refuses to save an empty selection and otherwise
 * starts the save. When UpdateUIAfterAPICall receives false, it reverts the change, and the fields
 * tempData and selectedPosition decide whether that revert undoes a select-all or a single row.
 */
using EvveVik.Android.Adapters.SettingsScreens;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvveVik.Android.Activities.SettingsScreens;
using EvveVik.Android.Common;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;

namespace EvveVik.Android.Activities.Settings
{
    [Activity(Label = "SettingGradeLevelActivity", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingGradeLevelActivity : BaseSettingActivity
    {
        
        private RecyclerView recyclerView;
        private TextView txtSelected;
        private TextView btnSelectAll;
        private SettingsGradeLevelAdapter gradeLevelAdapter;
        /// <summary>
        /// Index of the last tapped row, which the single-row revert uses; before any tap it points
        /// at the first row.
        /// </summary>
        private int selectedPosition = 0;
        /// <summary>
        /// Non-null only between a select-all and the next row tap; it holds the grades that were
        /// selected before the select-all.
        /// </summary>
        private List<GradeLevelDTO> tempData;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.colorWhite)));
            SetContentView(Resource.Layout.activity_setting_grade);
            Prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
            // Taken from a ViewModelProvider scoped to this activity, so this must run before
            // SetRecyclerView, which reads ViewModel.UserAppSettingDetailsDTO.
            ViewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Class.FromType(typeof(SettingsViewModel))) as SettingsViewModel;
            GetArguments();            
            // InitViews must run before SetEventListeners and SetRecyclerView, because they use
            // btnSelectAll and recyclerView, which InitViews assigns.
            InitViews();
            SetEventListeners();
            SetRecyclerView();
        }

        private void SetRecyclerView()
        {
            
            // The tap handler looks rows up by index in
            // ViewModel.UserAppSettingDetailsDTO.GradeLevels, so adapter positions are expected to
            // line up with that list.
            gradeLevelAdapter = new SettingsGradeLevelAdapter(ViewModel.UserAppSettingDetailsDTO.GradeLevels, this);
            gradeLevelAdapter.ItemClick += AdapterItemClick;
            recyclerView.SetAdapter(gradeLevelAdapter);
            CheckForSelectedItemUI();
        }

        private void AdapterItemClick(object sender, int e)
        {
            selectedPosition = e;
            // Clearing tempData makes a failed save after this tap revert only this row, not an
            // earlier select-all.
            tempData = null;
            GradeLevelDTO gradeLevel = ViewModel.UserAppSettingDetailsDTO.GradeLevels[e];

            if (gradeLevel.IsSelected)
            {
                gradeLevel.IsSelected = false;
            }
            else
            {
                gradeLevel.IsSelected = true;
            }

            ViewModel.UserAppSettingDetailsDTO.GradeLevels[e] = gradeLevel;
            gradeLevelAdapter.NotifyDataSetChanged();
            CheckForSelectedItemUI();
            UpdateSettings();
        }

        private void UpdateSettings()
        {
            // Counts after the toggle. For example, if one grade was selected and the user taps it
            // off, the count is 0: the alert shows and no save is attempted.
            int gradeCount = gradeLevelAdapter.GetSelectedGradeCount();
            
            if (gradeCount == 0)
            {
                string message = Resources.GetString(Resource.String.setting_select_one);
                string title = Resources.GetString(Resource.String.setting_deselect_grades);
                Common.Utils.AlertMessageWithTitle(this, title, message);
                // A single tap cleared tempData, so this reaches the single-row branch and flips
                // the remembered row back on.
                UpdateUIAfterAPICall(false);                
                return;
            }

            string errorMessage = GetString(Resource.String.setting_error_grade_update);
            // The message is handed to the base save routine, which reports failure through
            // UpdateUIAfterAPICall(false).
            CheckForAPIConditionAsync(errorMessage);
        }

        public override void UpdateUIAfterAPICall(bool status)
        {
            // A true status needs no action, because the list already shows the new selection.
            if (!status)
            {
                // tempData is kept only by a select-all (a single tap clears it), so a failure
                // here is undone as a select-all rather than as a single tap.
                if (tempData != null)
                {
                    foreach (var data in ViewModel.UserAppSettingDetailsDTO.GradeLevels)
                    {
                        // A grade missing from tempData was switched on by the select-all, so it
                        // is cleared. Grades that were already selected stay on. For example, if 3
                        // of 5 grades were selected, the other 2 are turned back off.
                        var tempGrade = tempData.Find(x => x.Id == data.Id);
                        if (tempGrade == null)
                        {
                            data.IsSelected = false;
                        }
                    }
                    gradeLevelAdapter.NotifyDataSetChanged();
                    CheckForSelectedItemUI();
                }
                else
                {
                    // Toggles the remembered row again, which restores the state it had before the
                    // tap.
                    GradeLevelDTO gradeLevel = ViewModel.UserAppSettingDetailsDTO.GradeLevels[selectedPosition];

                    if (gradeLevel.IsSelected)
                    {
                        gradeLevel.IsSelected = false;
                    }
                    else
                    {
                        gradeLevel.IsSelected = true;
                    }

                    ViewModel.UserAppSettingDetailsDTO.GradeLevels[selectedPosition] = gradeLevel;
                    gradeLevelAdapter.NotifyDataSetChanged();
                    CheckForSelectedItemUI();
                } 
            }
        }        

        private void CheckForSelectedItemUI()
        {
            int count = gradeLevelAdapter.GetSelectedGradeCount();

            // With every row selected the label reads "All". If the list is empty, 0 equals 0, so
            // it also reads "All".
            if(count == gradeLevelAdapter.ItemCount)
            {
                // The "All" prefix is a literal string, while the rest of the label comes from a
                // resource.
                txtSelected.Text = "All " + Resources.GetString(Resource.String.setting_num_of_grades);
            }
            else if (count > 0)
            {
                txtSelected.Text = $"{count} " + Resources.GetString(Resource.String.setting_num_of_grades);
            }
            else
            {
                // With nothing selected, the label is blank instead of showing "0".
                txtSelected.Text = "";
            }
        }        

        private void InitViews()
        {
            FindViewById<TextView>(Resource.Id.txtSchoolScreenTitle).Text = GetString(Resource.String.setting_grades);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            LinearLayoutManager llm = new LinearLayoutManager(this);
            // A separate LinearLayoutManager is given to the list, and llm is used only for its
            // orientation, which is vertical by default, so the dividers run between rows.
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            DividerItemDecoration divider = new DividerItemDecoration(this, llm.Orientation);
            recyclerView.AddItemDecoration(divider);
            txtSelected = FindViewById<TextView>(Resource.Id.txtSelected);
            btnSelectAll = FindViewById<TextView>(Resource.Id.btnSelectAll);
            Progress = FindViewById<LinearLayout>(Resource.Id.progress);
            // The progress overlay is partly transparent and starts hidden.
            Progress.Alpha = 0.7f;
            Progress.Visibility = global::Android.Views.ViewStates.Gone;            
        }

        private void SetEventListeners()
        {
            FindViewById<LinearLayout>(Resource.Id.ll_BackButton).Click += delegate
            {
                OnBackPressed();
            };

            btnSelectAll.Click += ImgSelectAllClick;
        }

        private void ImgSelectAllClick(object sender, EventArgs e)
        {
            int gradeCount = gradeLevelAdapter.GetAllData().Where(x => x.IsSelected == true).ToList().Count;
            int totalCount = gradeLevelAdapter.GetAllData().Count;
            // If every grade is already selected, the button does nothing, so no save is made and
            // tempData keeps its previous value.
            if (gradeCount != totalCount)
            {
                // Keeps the grades selected before the select-all, so a failed save can undo it.
                tempData = gradeLevelAdapter.GetAllData().Where(x => x.IsSelected).ToList();
                gradeLevelAdapter.GetAllData().ForEach(y => y.IsSelected = true);
                gradeLevelAdapter.NotifyDataSetChanged();
                CheckForSelectedItemUI();
                UpdateSettings();
            }
        }

        /// <summary>
        /// Calls the base back handling and then Finish. An exception from either is logged and
        /// swallowed instead of crashing the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                base.OnBackPressed();
                this.Finish();
            }
            catch (System.Exception e)
            {
                EvveVik.Android.Common.Utils.LogException(this, e);
            }
        }
    }
}
