/*
 * Shows the name format choices as a single-choice list and saves the chosen format's APIKey
 * through the base class. The list comes from the view model, built for the format passed in by
 * the caller. Before changing the selection, a tap records which row was selected in
 * selectedPosition. The tap then marks the new row and writes its key into the settings DTO before
 * requesting the save. If the save fails, UpdateUIAfterAPICall selects that recorded row again and
 * restores its key.
 */
using EvveVik.Android.Adapters.SettingsScreens;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.AppCompat.App;
using Android;
using Newtonsoft.Json;
using EvveVik.Android.Common;
using Xamarin.Essentials;
using Android.Content.PM;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;

namespace EvveVik.Android.Activities.SettingsScreens
{
    [Activity(Label = "SettingsNameFormat", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    class SettingsNameFormatActivity : BaseSettingActivity
    {
        private RecyclerView recyclerView;
        private SettingsNameFormatAdapter SettingsNameFormatAdapter;
        /// <summary>
        /// Row selected before the latest tap; it starts at 0 and keeps its old value when no row
        /// was selected at tap time.
        /// </summary>
        private int selectedPosition = 0;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);
            Window.SetStatusBarColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.colorWhite)));
            SetContentView(Resource.Layout.activity_settings_nameformat);
            ViewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(typeof(SettingsViewModel))) as SettingsViewModel;
            Prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
            GetArguments();
            InitViews();
            SetEventListeners();
            SetRecyclerView();
        }

        private void SetRecyclerView()
        {
            // The adapter's rows come from GetNameFormatList for the current format, so the
            // caller's format is the row marked as selected.
            SettingsNameFormatAdapter = new SettingsNameFormatAdapter(ViewModel.GetNameFormatList(ViewModel.UserAppSettingDetailsDTO.NameFormat), this);
            SettingsNameFormatAdapter.ItemClick += AdapterItemClick;
            recyclerView.SetAdapter(SettingsNameFormatAdapter);
        }

        private void AdapterItemClick(object sender, int e)
        {
            // The previously selected position is stored before the save, and the failure path reads it back.
            List<NameFormat> nameFormats = SettingsNameFormatAdapter.GetAllData();
            // Example: with rows 0 to 2 and row 1 selected, tapping row 2 sets selectedPosition to
            // 1, marks row 2 and stores row 2's key; if the save fails, row 1 is selected again.
            int previousPosition = nameFormats.FindIndex(x => x.IsSelected);
            if (previousPosition >= 0)
            {
                selectedPosition = previousPosition;
            }

            // Clearing every row before marking the tapped one keeps exactly one row selected.
            foreach (var item in nameFormats)
            {
                item.IsSelected = false;
            }
            nameFormats[e].IsSelected = true;
            SettingsNameFormatAdapter.NotifyDataSetChanged();
            // The DTO holds the new format before the save is requested.
            ViewModel.UserAppSettingDetailsDTO.NameFormat = nameFormats[e].APIKey;

            string errorMessage = GetString(Resource.String.setting_error_name_redirect);
            
            // Not awaited; the handler returns once the request starts, and the outcome arrives
            // through UpdateUIAfterAPICall.
            CheckForAPIConditionAsync(errorMessage);
        }

        private void SetEventListeners()
        {
            FindViewById<LinearLayout>(Resource.Id.ll_BackButton).Click += delegate
            {
                OnBackPressed();
            };
        }

        /// <summary>
        /// The failure path re-selects selectedPosition, which holds the row that was selected
        /// before the tap. So the earlier format is restored rather than the tapped
        /// one.
        /// </summary>
        public override void UpdateUIAfterAPICall(bool status)
        {
            if (!status)
            {

                List<NameFormat> nameFormats = SettingsNameFormatAdapter.GetAllData();

                foreach (var item in nameFormats)
                {
                    item.IsSelected = false;
                }
                nameFormats[selectedPosition].IsSelected = true;
                SettingsNameFormatAdapter.NotifyDataSetChanged();
                // Restoring the key as well keeps later saves and the activity result in step with
                // the row shown.
                ViewModel.UserAppSettingDetailsDTO.NameFormat = nameFormats[selectedPosition].APIKey;
            }
        }        

        private void InitViews()
        {
            FindViewById<TextView>(Resource.Id.txtSchoolScreenTitle).Text = GetString(Resource.String.settings_student_name);
            recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            // This layout manager is used only to read the orientation for the divider.
            LinearLayoutManager llm = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this));
            DividerItemDecoration divider = new DividerItemDecoration(this, llm.Orientation);
            recyclerView.AddItemDecoration(divider);
            // Progress is the overlay the base class toggles during a save.
            Progress = FindViewById<LinearLayout>(Resource.Id.progress);
            Progress.Alpha = 0.7f;
            Progress.Visibility = global::Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// Exceptions while closing are logged rather than thrown.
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
