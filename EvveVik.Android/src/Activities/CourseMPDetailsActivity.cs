/*
 * Shows a student's grades for one course as a strip of marking-period tabs over a swipeable
 * pager, one page per period. OnCreate gets the view model, then GetArguments fills it from the
 * intent extras before InitViews reads them. InitViews builds the pager and its tabs, gives each
 * tab a custom grade view, and opens the requested page. The IsSelected flag on each MPGrade
 * decides which tab is highlighted. PageChaneListener clears all the flags, sets the one for the
 * page shown, and has UpdateTabs repaint the existing tab views.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity.Grades;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using System;
using System.Collections.Generic;
using EvveVik.Android.Common;

namespace EvveVik.Android.Activities
{
    [Activity(Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CourseMPDetailsActivity : BaseActivity
    {
        /// <summary>
        /// Intent extra keys the caller must use: a parcelable list of MPGradeParceble, the index
        /// of the page to open, a StudentGradeParceble and an int student id.
        /// </summary>
        public const string MP_DETAIL_LIST = "mpdetailsList";
        public const string MP_DETAIL_SELECTED = "mpdetailsSelected";
        public const string STUDENT_GRADE = "StudentGrade";
        public const string STUDENT_ID = "StudentId";
        private GradesViewModel viewModel;
        private int studentId;
        /// <summary>
        /// Index into viewModel.MPGrades of the period to open first; it is 0 when the extra is
        /// absent.
        /// </summary>
        private int selectedId;
        private TabLayout tabLayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // Each step below is wrapped in one try, so an exception in any of them is logged
                // and the later steps are skipped.
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.AFCoursesDetailsMainPeriodes);
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(Application))
                    .Get(Java.Lang.Class.FromType(typeof(GradesViewModel))) as GradesViewModel;
                // Must run before InitViews, which indexes MPGrades by selectedId and reads
                // StudentGrade for the title and section id.
                GetArguments();
                InitViews();
                SetListners();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void InitViews()
        {
            try
            {
                tabLayout = FindViewById<TabLayout>(Resource.Id.tab_assessments);
                var viewpager = FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.view_pager);
                FindViewById<TextView>(Resource.Id.txtCourseTitle).Text = viewModel.StudentGrade.Course;
                // Flags the opening period before SetTabItem paints the tabs. The page listener is
                // attached only after the first jump, so this flag is what gives the opening tab
                // its highlight. An index outside MPGrades throws here, and the catch skips the
                // rest of the setup.
                viewModel.MPGrades[selectedId].IsSelected = true;
                var pageAdapter = new Adapters.PageAdapter.MPDetailPageAdapter(viewModel.MPGrades, SupportFragmentManager, studentId, viewModel.StudentGrade.SectionId);
                viewpager.Adapter = pageAdapter;
                // SetupWithViewPager creates one tab for each adapter page. SetTabItem has to come
                // afterwards, because it replaces the views of those tabs.
                tabLayout.SetupWithViewPager(viewpager);
                SetTabItem();
                // With both margins at 0, the tabs sit edge to edge and each one is as wide as its
                // custom view.
                WrapTabIndicatorToTitle(tabLayout, 0, 0);
                viewpager.SetCurrentItem(selectedId, true);
                viewpager.AddOnPageChangeListener(new PageChaneListener(this));
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Reacts only to OnPageSelected. The scroll callbacks are required by the interface but do
        /// nothing.
        /// </summary>
        private class PageChaneListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            private readonly CourseMPDetailsActivity activity;
            public PageChaneListener(CourseMPDetailsActivity _activity)
            {
                activity = _activity;
            }
            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {

            }

            public void OnPageScrollStateChanged(int state)
            {

            }

            public void OnPageSelected(int position)
            {
                // Clears every flag first, so that only the grade of the shown page is highlighted
                // afterwards.
                foreach (var g in activity.viewModel.MPGrades)
                {
                    g.IsSelected = false;
                }
                activity.viewModel.MPGrades[position].IsSelected = true;
                activity.UpdateTabs();
            }
        }

        /// <summary>
        /// Inflates one tab_item_mp_grade view per grade, filled with GetGrade() and the period
        /// name and shaded by IsSelected. A grade whose index has no tab is skipped by the null
        /// check.
        /// </summary>
        private void SetTabItem()
        {
            try
            {
                for (var i = 0; i < viewModel.MPGrades.Count; i++)
                {
                    var grade = viewModel.MPGrades[i];
                    var tabOne = LayoutInflater.From(this).Inflate(Resource.Layout.tab_item_mp_grade, null);
                    tabOne.FindViewById<TextView>(Resource.Id.txt_grade).Text = grade.GetGrade();
                    tabOne.FindViewById<TextView>(Resource.Id.txt_mp).Text = grade.Name;
                    if (grade.IsSelected)
                    {
                        tabOne.FindViewById<RelativeLayout>(Resource.Id.rl_mp_background).SetBackgroundColor
                            (new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.greyMPGradeSelected)));
                    }
                    else
                    {
                        tabOne.FindViewById<RelativeLayout>(Resource.Id.rl_mp_background).SetBackgroundColor
                           (new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.greyMPtab)));
                    }
                    var tab = tabLayout.GetTabAt(i);
                    if (tab != null)
                    {
                        tab.SetCustomView(tabOne);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SetListners()
        {

            FindViewById<ImageView>(Resource.Id.imgBack).Click += (sender, e) => { OnBackPressed(); };
        }

        /// <summary>
        /// Copies the extras into the view model and the fields. If the list extra is missing or
        /// holds another parcelable type, the loop throws, the error is logged, and MPGrades and
        /// selectedId keep their previous values.
        /// </summary>
        private void GetArguments()
        {
            try
            {
                if (Intent != null)
                {
                    var studentGradeParceble = (StudentGradeParceble)Intent.GetParcelableExtra(STUDENT_GRADE);
                    viewModel.StudentGrade = studentGradeParceble.StudentGrade;
                    studentId = Intent.GetIntExtra(STUDENT_ID, 0);
                    var mpGradesParceble = Intent.GetParcelableArrayListExtra(MP_DETAIL_LIST);
                    var mPGrades = new List<MPGrade>();
                    foreach (MPGradeParceble mPGradeParceble in mpGradesParceble)
                    {
                        mPGrades.Add(mPGradeParceble.MPGrade);
                    }
                    viewModel.MPGrades = mPGrades;
                    selectedId = Intent.GetIntExtra(MP_DETAIL_SELECTED, 0);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Relies on the TabLayout's first child being the ViewGroup that holds the tab views; if
        /// it is not, nothing changes. Zero minimum width and zero horizontal padding shrink each
        /// tab to its content. The external margin goes on the outer side of the first and last
        /// tabs, and the internal margin goes elsewhere. For example, with external 8 and internal
        /// 4, the first tab gets 8 left and 4 right, middle tabs get 4 and 4, and the last gets 4
        /// and 8. A single tab takes the first branch.
        /// </summary>
        private void WrapTabIndicatorToTitle(TabLayout tabLayout, int externalMargin, int internalMargin)
        {
            var tabStrip = tabLayout.GetChildAt(0);
            if (tabStrip is ViewGroup)
            {
                var tabStripGroup = (ViewGroup)tabStrip;
                int childCount = ((ViewGroup)tabStrip).ChildCount;
                for (int i = 0; i < childCount; i++)
                {
                    View tabView = tabStripGroup.GetChildAt(i);
                    tabView.SetMinimumWidth(0);
                    // set padding to 0 for wrapping indicator as title
                    tabView.SetPadding(0, tabView.PaddingTop, 0, tabView.PaddingBottom);
                    // setting custom margin between tabs
                    if (tabView.LayoutParameters is ViewGroup.MarginLayoutParams)
                    {
                        ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)tabView.LayoutParameters;
                        if (i == 0)
                        {
                            // left
                            SettingMargin(layoutParams, externalMargin, internalMargin);
                        }
                        else if (i == childCount - 1)
                        {
                            // right
                            SettingMargin(layoutParams, internalMargin, externalMargin);
                        }
                        else
                        {
                            // internal
                            SettingMargin(layoutParams, internalMargin, internalMargin);
                        }
                    }
                }
                // Asks for a new layout pass so the changed margins and padding take effect.
                tabLayout.RequestLayout();
            }
        }

        /// <summary>
        /// Writes LeftMargin and RightMargin directly, whatever the layout direction.
        /// </summary>
        private void SettingMargin(ViewGroup.MarginLayoutParams layoutParams, int start, int end)
        {
            layoutParams.LeftMargin = start;
            layoutParams.RightMargin = end;
        }

        /// <summary>
        /// Repaints the custom views made by SetTabItem instead of inflating new ones. It relies on
        /// every tab already having a custom view.
        /// </summary>
        private void UpdateTabs()
        {
            for (var i = 0; i < viewModel.MPGrades.Count; i++)
            {
                var grade = viewModel.MPGrades[i];
                var v = tabLayout.GetTabAt(i).CustomView;
                if (grade.IsSelected)
                {
                    v.FindViewById<RelativeLayout>(Resource.Id.rl_mp_background).SetBackgroundColor
                        (new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.greyMPGradeSelected)));
                }
                else
                {
                    v.FindViewById<RelativeLayout>(Resource.Id.rl_mp_background).SetBackgroundColor
                        (new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.greyMPtab)));
                }
            }
        }

    }
}
