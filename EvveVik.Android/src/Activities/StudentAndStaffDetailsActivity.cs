/*
 * Shows the details of one student or staff member as a header with name and identifier above a
 * tab bar, with each tab filling a shared frame with one fragment. The "Page" extra picks the
 * mode: 1 gives five student tabs and any other value gives three staff tabs. The mode also
 * decides the fragments, labels, icons and picture type used. Tab selection events are mapped to a
 * fragment id, and LoadNewFragment replaces the frame's content with a fragment that is created
 * once and reused afterwards. The interface callbacks recolor each tab's custom view, and the
 * selected tab position survives recreation through the saved instance state.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;

using Al = Android.Graphics;

using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.ViewModels;
using EvveVik.Android;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments;
using Google.Android.Material.Tabs;
using Android.Graphics;
using AndroidX.Core.Content;
using MvvmCross.Platforms.Android.Views;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "StudentAndStaffDetailsActivity",
    Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class StudentAndStaffDetailsActivity : BaseActivity, TabLayout.IOnTabSelectedListener
    {
        /// <summary>
        /// Intent extra keys used to pass the person's id, name, identifier and initial to this
        /// activity.
        /// </summary>
        public const string ID = "id";
        public const string NAME = "name";
        public const string APID = "apId";
        public const string INIT = "init";
        /// <summary>
        /// Fragments are cached after their first creation, so returning to a tab reuses the same
        /// instance.
        /// </summary>
        DemographicsFragment DemographicsFragment;
        StaffDemographicsFragment StaffDemographicsFragment;
        AttendanceFragment AttendanceFragment;
        GradesFragment GradesFragment;
        ScheduleFragment ScheduleFragment;
        DisciplineFragment DisciplineFragment;
        TabLayout tabLayout;
        View view;
        string name;
        string apId;
        int studentStaffId;
        string initial;
        /// <summary>
        /// 1 selects student mode and any other value selects staff mode. When the Intent has no
        /// extras it stays 0, so staff mode is used.
        /// </summary>
        int page;
        /// <summary>
        /// Picture type passed to the profile picture dialog; it is set from page in GetArgument.
        /// </summary>
        string type;
        /// <summary>
        /// Tab to select on creation; it is 0 unless restored from the saved state.
        /// </summary>
        int currentSelectedTabPosition;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            try
            {
                SetContentView(Resource.Layout.activity_student_and_staff_details);
                // Restored before SettingTabView, so the previously shown tab is selected again
                // after recreation.
                if (savedInstanceState != null)
                    currentSelectedTabPosition = savedInstanceState.GetInt("CurrentTab");
                // GetArgument must run first because page decides the icons, labels and handlers
                // set up after it.
                GetArgument();
                int[] navIcons = GetNavIcons();
                int[] navLables = GetNavLables();
                SettingProfileView();
                SettingTabView(navIcons, navLables);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SettingTabView(int[] navIcons, int[] navLables)
        {
            tabLayout = FindViewById<TabLayout>(Resource.Id.tabLayout);
            // The TabSelected handler is attached before any tabs are added. Adding the first tab
            // selects it, and the later Select call can move the selection; both raise
            // TabSelected, which loads the fragment to show.
            if (page == 1)
            {
                tabLayout.TabSelected += TabLayout_TabSelected;
                SettingTab(navIcons, navLables);
            }
            else
            {
                tabLayout.TabSelected += TabLayout_StaffTabSelected;
                SettingTab(navIcons, navLables);
            }
            // The listener interface is added only after SettingTab has built the custom views,
            // because its callbacks look those views up. The initial colors are set in SettingTab
            // instead.
            tabLayout.AddOnTabSelectedListener(this);
        }
        private void SettingTab(int[] navIcons, int[] navLables)
        {
            // Labels and icons are parallel arrays indexed by tab position, and both arrays have
            // the same length in each mode.
            for (int i = 0; i < navIcons.Length; i++)
            {
                tabLayout.AddTab(tabLayout.NewTab().SetText(Resources.GetString(navLables[i])));
            }
            // For example, a restored position of 2 selects the third tab, and TabSelected then
            // loads that tab's fragment.
            tabLayout.GetTabAt(currentSelectedTabPosition).Select();
            for (int i = 0; i < tabLayout.TabCount; i++)
            {
                // Each tab gets a custom view from the tabview layout. The tab at
                // SelectedTabPosition is drawn in colorPrimary and the rest in grey, matching what
                // OnTabSelected and OnTabUnselected apply later.
                View tabView = (View)LayoutInflater.Inflate(Resource.Layout.tabview, null);
                TextView title = (TextView)tabView.FindViewById(Resource.Id.tv_title);
                ImageView img_icon = (ImageView)tabView.FindViewById(Resource.Id.imageView);
                title.SetText(navLables[i]);
                img_icon.SetImageResource(navIcons[i]);
                if (i == tabLayout.SelectedTabPosition)
                {
                    title.SetTextColor(new Al.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
                    img_icon.SetColorFilter(new Al.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
                }
                else
                {
                    title.SetTextColor(new Al.Color(ContextCompat.GetColor(this, Resource.Color.color_tvgrey)));
                    img_icon.SetColorFilter(new Al.Color(ContextCompat.GetColor(this, Resource.Color.color_tvgrey)));
                }
                tabLayout.GetTabAt(i).SetCustomView(tabView);
            }
        }

        private int[] GetNavLables()
        {
            int[] navLables;
            // The order of entries must match the position switch in TabLayout_TabSelected or
            // TabLayout_StaffTabSelected.
            if (page == 1)
            {
                navLables = new int[] { Resource.String.grade, Resource.String.attendance,
               Resource.String.enroll, Resource.String.schedule, Resource.String.discipline};
            }
            else
            {
                navLables = new int[] { Resource.String.grade, Resource.String.attendance,
                   Resource.String.schedule};
            }
            return navLables;
        }

        private int[] GetNavIcons()
        {
            int[] navIcons;

            if (page == 1)
            {
                navIcons = new int[] { Resource.Drawable.ic_demographics, Resource.Drawable.ic_attention,
              Resource.Drawable.ic_gradebook, Resource.Drawable.ic_event, Resource.Drawable.ic_discipline};
            }
            else
            {
                navIcons = new int[] { Resource.Drawable.ic_demographics, Resource.Drawable.ic_attention,
                 Resource.Drawable.ic_event};
            }
            return navIcons;

        }

        private void SettingProfileView()
        {
            TextView tv_name = FindViewById<TextView>(Resource.Id.tv_name);
            TextView tv_apid = FindViewById<TextView>(Resource.Id.tv_apid);
            ImageView img_back_arrow = FindViewById<ImageView>(Resource.Id.img_back_arrow);
            TextView tv_student_info = FindViewById<TextView>(Resource.Id.tv_student_info);
            RelativeLayout rl_image = FindViewById<RelativeLayout>(Resource.Id.rl_image);

            tv_name.Text = name;
            tv_apid.Text = apId;
            rl_image.Click += Rl_image_Click;
            img_back_arrow.Click += Img_back_arrow_Click;
        }

        private void GetArgument()
        {
            if (Intent.Extras != null)
            {
                name = Intent.GetStringExtra(NAME);
                studentStaffId = Intent.GetIntExtra(ID, 0);
                apId = Intent.GetStringExtra(APID);
                initial = Intent.GetStringExtra(INIT);
                // A missing "Page" extra defaults to 1, which means student mode.
                page = Intent.GetIntExtra("Page", 1);
                if (page == 1)
                    type = KEY_PIC_STUDENT;
                else
                    type = KEY_PIC_STAFF;
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Read from the tab layout at save time, so the restored value is the tab last shown.
            currentSelectedTabPosition = tabLayout.SelectedTabPosition;
            outState.PutInt("CurrentTab", currentSelectedTabPosition);
        }
        /// <summary>
        /// Staff mode has three tabs, and the third shows the schedule. Positions 0, 1 and 2
        /// therefore map to fragment ids 0, 1 and 3, and ids 2 and 4 are never loaded.
        /// </summary>
        private void TabLayout_StaffTabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            switch (e.Tab.Position)
            {
                default: break;
                case 0:
                    {
                        LoadNewFragment(0);
                        break;
                    }
                case 1:
                    {
                        LoadNewFragment(1);
                        break;
                    }
                case 2:
                    {
                        LoadNewFragment(3);
                        break;
                    }
            }
        }

        /// <summary>
        /// Reapplies the selected colors to the tab's custom view; OnTabSelected calls it so both
        /// cases look the same.
        /// </summary>
        public void OnTabReselected(TabLayout.Tab tab)
        {
            view = tabLayout.GetTabAt(tab.Position).View;
            view.FindViewById<TextView>(Resource.Id.tv_title).SetTextColor(new Al.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
            view.FindViewById<ImageView>(Resource.Id.imageView).SetColorFilter(new Al.Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            OnTabReselected(tab);
        }

        /// <summary>
        /// Sets the tab the selection moved away from back to grey.
        /// </summary>
        public void OnTabUnselected(TabLayout.Tab tab)
        {
            view = tabLayout.GetTabAt(tab.Position).View;
            view.FindViewById<TextView>(Resource.Id.tv_title).SetTextColor(new Al.Color(ContextCompat.GetColor(this, Resource.Color.color_tvgrey)));
            view.FindViewById<ImageView>(Resource.Id.imageView).SetColorFilter(new Al.Color(ContextCompat.GetColor(this, Resource.Color.color_tvgrey)));
        }

        /// <summary>
        /// In student mode, positions 0 to 4 map directly to fragment ids 0 to 4.
        /// </summary>
        private void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            switch (e.Tab.Position)
            {
                default: break;
                case 0:
                    {
                        LoadNewFragment(0);
                        break;
                    }
                case 1:
                    {
                        LoadNewFragment(1);
                        break;
                    }
                case 2:
                    {
                        LoadNewFragment(2);
                        break;
                    }
                case 3:
                    {
                        LoadNewFragment(3);
                        break;
                    }
                case 4:
                    {
                        LoadNewFragment(4);
                        break;
                    }
            }
        }
        private void Img_back_arrow_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void Rl_image_Click(object sender, EventArgs e)
        {
            var fragmentTran = SupportFragmentManager.BeginTransaction();
            // Opens the picture dialog with the person's initial, the school code, the student or
            // staff picture type and the id.
            MyDialogFragment dialog = MyDialogFragment.NewInstance(initial, UserDetails.GetSchoolCode(), type, studentStaffId);
            dialog.Show(fragmentTran, "dialog");
        }
        /// <summary>
        /// Ids are 0 demographics, 1 attendance, 2 grades, 3 schedule and 4 discipline; any other
        /// id does nothing. Each loader commits the transaction itself.
        /// </summary>
        private void LoadNewFragment(int id)
        {
            try
            {
                var fragmentTx = SupportFragmentManager.BeginTransaction();
                switch (id)
                {
                    case 0:
                        LoadDemoGraphics(fragmentTx);
                        break;
                    case 1:
                        LoadAttendance(fragmentTx);
                        break;
                    case 2:
                        LoadGrades(fragmentTx);
                        break;
                    case 3:
                        LoadSchedule(fragmentTx);
                        break;
                    case 4:
                        LoadDiscipline(fragmentTx);
                        break;

                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void LoadDiscipline(FragmentTransaction fragmentTx)
        {
            if (DisciplineFragment == null)
            {
                DisciplineFragment = DisciplineFragment.NewInstance(studentStaffId, name, initial, apId);
            }
            // Replace removes whatever fragment the frame held, so only one tab's content is shown
            // at a time.
            fragmentTx.Replace(Resource.Id.frameLayout, DisciplineFragment);
            fragmentTx.Commit();
        }
        private void LoadSchedule(FragmentTransaction fragmentTx)
        {
            if (ScheduleFragment == null)
            {
                // The boolean tells the fragment whether it shows a student (page 1) or a staff
                // member.
                ScheduleFragment = ScheduleFragment.NewInstance(studentStaffId, page == 1);
            }
            fragmentTx.Replace(Resource.Id.frameLayout, ScheduleFragment);
            fragmentTx.Commit();
        }
        private void LoadGrades(FragmentTransaction fragmentTx)
        {
            if (GradesFragment == null)
            {
                GradesFragment = GradesFragment.NewInstance(studentStaffId);
            }
            fragmentTx.Replace(Resource.Id.frameLayout, GradesFragment);
            fragmentTx.Commit();
        }
        private void LoadAttendance(FragmentTransaction fragmentTx)
        {
            if (AttendanceFragment == null)
            {
                AttendanceFragment = AttendanceFragment.NewInstance(studentStaffId, page == 1);
            }
            fragmentTx.Replace(Resource.Id.frameLayout, AttendanceFragment);
            fragmentTx.Commit();
        }
        private void LoadDemoGraphics(FragmentTransaction fragmentTx)
        {
            // Demographics uses a different fragment in each mode, each cached in its own field.
            if (page == 1)
            {
                if (DemographicsFragment == null)
                {
                    DemographicsFragment = DemographicsFragment.NewInstance(studentStaffId, apId, name, initial);
                }
                fragmentTx.Replace(Resource.Id.frameLayout, DemographicsFragment);
                fragmentTx.Commit();
            }
            else
            {
                if (StaffDemographicsFragment == null)
                {
                    StaffDemographicsFragment = StaffDemographicsFragment.NewInstance(name, apId, studentStaffId);
                }
                fragmentTx.Replace(Resource.Id.frameLayout, StaffDemographicsFragment);
                fragmentTx.Commit();
            }
        }

        /// <summary>
        /// Only forwards to the base implementation.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

    }
}
