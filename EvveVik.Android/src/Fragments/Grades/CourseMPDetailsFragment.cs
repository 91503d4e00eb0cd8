using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.ViewPager.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters.PageAdapter;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity.Grades;
using Google.Android.Material.Tabs;
using System;
using System.Collections.Generic;
using static AndroidX.ViewPager.Widget.ViewPager;

namespace EvveVik.Android.Fragments.Grades
{
    /// <summary>
    /// Pages through the marking periods of one course, one tab per MPGrade, opening on the one
    /// that was clicked.
    /// </summary>
    public class CourseMPDetailsFragment : BaseFragment
    {
        //Constant
        public const string MP_DETAIL_LIST = "mpdetailsList";
        public const string MP_DETAIL_SELECTED = "mpdetailsSelected";
        public const string STUDENT_GRADE = "StudentGrade";
        public const string STUDENT_ID = "StudentId";

        //Global Variable Declaration
        private View fragmentView;

        //Class Object Declaration
        public GradesViewModel viewModel;
        private int studentId, selectedId;

        //UI Declaration
        private TabLayout tabLayout;

        /// <summary>
        /// selectedPosition must be a valid index into list; InitViews indexes MPGrades with it.
        /// </summary>
        public static CourseMPDetailsFragment NewInstance(List<MPGrade> list, int selectedPosition, StudentGrade studentGrade, int studentId)
        {
            var studentGradeParceble = new StudentGradeParceble() { StudentGrade = studentGrade };
            var courseGradeParcebles = new List<IParcelable>();
            foreach (var item in list)
            {
                courseGradeParcebles.Add(new MPGradeParceble() { MPGrade = item });
            }
            var fragment = new CourseMPDetailsFragment();
            var bundle = new Bundle();
            bundle.PutInt(STUDENT_ID, studentId);
            bundle.PutInt(MP_DETAIL_SELECTED, selectedPosition);
            bundle.PutParcelable(STUDENT_GRADE, studentGradeParceble);
            bundle.PutParcelableArrayList(MP_DETAIL_LIST, courseGradeParcebles);
            fragment.Arguments = bundle;
            return fragment;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_course_mp_details, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fragmentView = view;
            // A separate view model scoped to this fragment. PageChangeListener reads it through
            // the public field.
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(GradesViewModel))) as GradesViewModel;
            // GetArguments must run first: InitViews indexes MPGrades with selectedId and reads
            // StudentGrade.
            GetArguments();
            InitViews();
            SetListners();
        }

        #region Listners
        //Function To Set Listeners
        private void SetListners()
        {
            fragmentView.FindViewById<LinearLayout>(Resource.Id.llBack).Click += (s, e) =>
            {
                PopCurrentFragment();
            };
        }
        #endregion

        #region Local Methods
        // Function To Initialize Layout
        private void InitViews()
        {
            fragmentView.FindViewById<TextView>(Resource.Id.tvNavigationTitle).Text = GetString(Resource.String.mp_grade_title);
            tabLayout = fragmentView.FindViewById<TabLayout>(Resource.Id.tabLayout);
            var viewPager = fragmentView.FindViewById<ViewPager>(Resource.Id.viewpager);
            fragmentView.FindViewById<TextView>(Resource.Id.tvCourse).Text = viewModel.StudentGrade.Course;
            // The initial selection is marked here because the page-change listener is attached
            // only after SetCurrentItem, so OnPageSelected does not run for it. SetTabItem reads
            // this flag to colour the tabs.
            viewModel.MPGrades[selectedId].IsSelected = true;
            MPDetailPageAdapter adapter = new MPDetailPageAdapter(viewModel.MPGrades, ChildFragmentManager, studentId, viewModel.StudentGrade.SectionId);
            viewPager.Adapter = adapter;
            // SetupWithViewPager creates the tabs from the adapter. SetTabItem and
            // WrapTabIndicatorToTitle need those tabs to exist, so they run after it.
            tabLayout.SetupWithViewPager(viewPager);
            SetTabItem();
            // Zero margins on both sides, combined with the cleared padding and minimum width, let
            // each tab shrink to its title.
            WrapTabIndicatorToTitle(tabLayout, 0, 0);
            // Runs after the tabs exist, so the tab strip follows the opening page.
            viewPager.SetCurrentItem(selectedId, true);
            viewPager.AddOnPageChangeListener(new PageChangeListener(this));
        }

        // To set Tab View
        private void SetTabItem()
        {
            try
            {
                for (int i = 0; i < viewModel.MPGrades.Count; i++)
                {
                    MPGrade item = viewModel.MPGrades[i];
                    // Inflated without a parent, so the root's layout parameters from tab_cell are
                    // not applied.
                    View view = LayoutInflater.From(RequireActivity()).Inflate(Resource.Layout.tab_cell, null);
                    TextView tvMPHolder = view.FindViewById<TextView>(Resource.Id.tab_selected);
                    TextView tvMPName = view.FindViewById<TextView>(Resource.Id.tv_mp_name);
                    tvMPHolder.Text = item.GetGrade();
                    tvMPName.Text = item.Name;
                    if (item.IsSelected)
                    {
                        tvMPHolder.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.white)));
                        tvMPName.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.white)));
                        view.FindViewById<RelativeLayout>(Resource.Id.llMain).SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.light)));
                    }
                    else
                    {
                        tvMPHolder.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.light)));
                        tvMPName.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.light)));
                        view.FindViewById<RelativeLayout>(Resource.Id.llMain).SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.white_shade_two)));
                    }
                    TabLayout.Tab tab = tabLayout.GetTabAt(i);
                    // If there are fewer tabs than grades, the missing tabs are skipped.
                    tab?.SetCustomView(view);
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and tabs without a custom view keep their default
                // look.
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        // To Set Tab Position
        private void WrapTabIndicatorToTitle(TabLayout tabLayout, int externalMargin, int internalMargin)
        {
            // The first child of the TabLayout is expected to be the strip holding the tab views.
            // If it is not a ViewGroup, nothing is changed.
            var tabStrip = tabLayout.GetChildAt(0);
            if (tabStrip is ViewGroup tabStripGroup)
            {
                var childCount = ((ViewGroup)tabStrip).ChildCount;
                for (var i = 0; i < childCount; i++)
                {
                    var tabView = tabStripGroup.GetChildAt(i);
                    tabView.SetMinimumWidth(0);
                    tabView.SetPadding(0, tabView.PaddingTop, 0, tabView.PaddingBottom);
                    if (tabView.LayoutParameters is ViewGroup.MarginLayoutParams layoutParams)
                    {
                        // With a single tab only the first-child branch runs, so it gets
                        // externalMargin on the left and internalMargin on the right.
                        if (i == 0)
                        {
                            // Settings for first child on tab layout
                            SettingMargin(layoutParams, externalMargin, internalMargin);
                        }
                        else if (i == childCount - 1)
                        {
                            // Settings for last child on tab layout
                            SettingMargin(layoutParams, internalMargin, externalMargin);
                        }
                        else
                        {
                            // Settings for middle children on tab layout
                            SettingMargin(layoutParams, internalMargin, internalMargin);
                        }
                    }
                }
                // Margin and padding changes take effect only after a new layout pass.
                tabLayout.RequestLayout();
            }
        }

        // To Set Page Margins
        private void SettingMargin(ViewGroup.MarginLayoutParams layoutParams, int start, int end)
        {
            // Left and right margins are set rather than start and end, so the values do not
            // mirror in right-to-left layouts.
            layoutParams.LeftMargin = start;
            layoutParams.RightMargin = end;
        }

        // To Update Tab Selection View
        public void UpdateTabs()
        {
            for (int i = 0; i < viewModel.MPGrades.Count; i++)
            {
                MPGrade item = viewModel.MPGrades[i];
                // Relies on SetTabItem having set a custom view for every tab.
                View tabCell = tabLayout.GetTabAt(i).CustomView;
                var tvMPHolder = tabCell.FindViewById<TextView>(Resource.Id.tab_selected);
                var tvMPName = tabCell.FindViewById<TextView>(Resource.Id.tv_mp_name);
                if (item.IsSelected)
                {
                    tvMPHolder.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.white)));
                    tvMPName.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.white)));
                    tabCell.FindViewById<RelativeLayout>(Resource.Id.llMain).SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.light)));
                }
                else
                {
                    tvMPHolder.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.light)));
                    tvMPName.SetTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.light)));
                    tabCell.FindViewById<RelativeLayout>(Resource.Id.llMain).SetBackgroundColor(new global::Android.Graphics.Color(ContextCompat.GetColor(RequireActivity(), Resource.Color.white_shade_two)));
                }
            }
        }

        // To Get Fragment Arguments
        private void GetArguments()
        {
            if (Arguments != null)
            {
                var arguments = Arguments;
                var studentGradeParceble = (StudentGradeParceble)Arguments.GetParcelable(STUDENT_GRADE);
                viewModel.StudentGrade = studentGradeParceble.StudentGrade;
                // Defaults to 0 when the key is absent.
                studentId = Arguments.GetInt(STUDENT_ID, 0);
                var mppParcebles = arguments.GetParcelableArrayList(MP_DETAIL_LIST);
                var mpGrades = new List<MPGrade>();
                // Each element is cast to MPGradeParceble, the type NewInstance puts in this list.
                foreach (MPGradeParceble item in mppParcebles)
                {
                    mpGrades.Add(item.MPGrade);
                }
                viewModel.MPGrades = mpGrades;
                // Defaults to the first marking period when no selection was passed.
                selectedId = arguments.GetInt(MP_DETAIL_SELECTED, 0);
            }
        }
        #endregion

    }
    // Fragment Page Result Listener
    class PageChangeListener : Java.Lang.Object, IOnPageChangeListener
    {
        //Attribute Declaration
        private readonly CourseMPDetailsFragment activity;

        public PageChangeListener(CourseMPDetailsFragment _activity)
        {
            activity = _activity;
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
        public void OnPageScrollStateChanged(int state) { }
        /// <summary>
        /// Clears every flag and then sets the chosen page's flag, so exactly one grade is selected
        /// before the tabs are recoloured.
        /// </summary>
        public void OnPageSelected(int position)
        {
            foreach (var item in activity.viewModel.MPGrades)
            {
                item.IsSelected = false;
            }
            activity.viewModel.MPGrades[position].IsSelected = true;
            activity.UpdateTabs();
        }
    }
}
