using Android.OS;
using Android.Views;
using Android.Widget;
using Bumptech.Glide.Load.Model;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters.PageAdapter;
using EvveVik.Android.Common;
using EvveVik.Android.Common.Glide;
using Google.Android.Material.Tabs;
using System;
using System.Collections.Generic;

namespace EvveVik.Android.Fragments.StudentStaffDetails
{
    /// <summary>
    /// Profile screen for one student or staff member: a header with name, id and image, and a tab
    /// pager whose tabs depend on the type derived from page.
    /// </summary>
    public class StudentStaffDetailsFragment : BaseFragment
    {
        //Constant Declaration
        public const string ID = "id";
        /// <summary>
        /// These keys, plus the literal "page", are shared by NewInstance and GetArgument and must
        /// stay in sync.
        /// </summary>
        public const string NAME = "name";
        public const string APID = "apId";
        public const string INIT = "init";

        //Global Variable Declaration
        private string name, apId, initial, type;
        /// <summary>
        /// page 1 means student. Any other value means staff.
        /// </summary>
        private int studentStaffId, page;
        private int currentSelectedTabPosition;

        //UI Declaration
        private TextView profileName, profileAPId, profileInit;
        private ImageView profileImg;
        private TabLayout tabs;
        private AndroidX.ViewPager.Widget.ViewPager viewPager;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        //Function To Get Instance Of StudentStaffDetailsFragment
        public static StudentStaffDetailsFragment NewInstance(int page, int studentStaffId, string init, string apId, string name)
        {
            var fragment = new StudentStaffDetailsFragment();
            var arguments = new Bundle();
            arguments.PutInt("page", page);
            arguments.PutInt(ID, studentStaffId);
            arguments.PutString(INIT, init);
            arguments.PutString(APID, apId);
            arguments.PutString(NAME, name);
            fragment.Arguments = arguments;
            return fragment;
        }

        //OnCreateView
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Use this to return your custom view for this Fragment
            return inflater.Inflate(Resource.Layout.fragment_student_staff_profile, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                // GetArgument must run first, because InitViews reads name, apId, initial and
                // type. Without Arguments the strings and type stay null, so the staff tabs are
                // chosen.
                GetArgument();
                InitViews(view);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        #region Local Function
        //Init Views
        private void InitViews(View view)
        {
            try
            {
                view.FindViewById<TextView>(Resource.Id.tvNavigationTitle).Text = "";
                profileImg = view.FindViewById<ImageView>(Resource.Id.profile_Img);
                profileName = view.FindViewById<TextView>(Resource.Id.profile_Name);
                profileAPId = view.FindViewById<TextView>(Resource.Id.profile_APId);

                profileImg.Click += ProfileImg_Click;

                //Likner To Hanlde Screen Down
                view.FindViewById<LinearLayout>(Resource.Id.llBack).Click += (s, e) =>
                {
                    PopCurrentFragment();
                };

                profileName.Text = name;
                profileAPId.Text = apId;
                // The initials drawable is the background, so it shows until Glide sets the
                // downloaded bitmap on the image.
                profileImg.Background = BaseActivity.GetTextRoundDrawable(initial);
                DownloadProfileImage();
                SettingsTabs(view);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        //Function To Handle Profile Image clic to show profile img in popup
        private void ProfileImg_Click(object sender, EventArgs e)
        {
            // The child fragment manager ties the dialog to this fragment rather than to the
            // activity.
            var ft = ChildFragmentManager.BeginTransaction();
            //Download Image
            var dialog = MyDialogFragment.NewInstance(initial, UserDetails.GetSchoolCode(), type, studentStaffId);
            dialog.Show(ft, "dialog");
        }

        // Function T download profile image
        private void DownloadProfileImage()
        {
            try
            {
                // The query always says type=student, while the Type header carries the type from
                // page. For example, id 42 appends "api/Image?type=student&ids=42" to ApiBaseUrl.
                var url = new GlideUrl(EvveVik.ServiceAccess.Platform.ApiBaseUrl + "api/Image?type=student&ids=" + studentStaffId, new LazyHeaders.Builder()
                    .AddHeader("Type", type)
                    .AddHeader("SchoolCode", UserDetails.GetSchoolCode())
                    .Build());
                // Glide.With(this) binds the request to this fragment's lifecycle, so it is
                // cancelled when the fragment is destroyed.
                Bumptech.Glide.Glide.With(this).AsBitmap().Load(url).Listener(new ImageDownloadWithDrawableListener(profileImg, initial)).Apply(Common.Utils.ImageRequestOptions()).Into(profileImg);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        // Function To Handle Tabs
        private void SettingsTabs(View view)
        {
            try
            {
                tabs = view.FindViewById<TabLayout>(Resource.Id.tabs);
                // A null ripple color turns off the touch ripple on the tabs.
                tabs.TabRippleColor = null;
                viewPager = view.FindViewById<AndroidX.ViewPager.Widget.ViewPager>(Resource.Id.tabs_view_pager);
                List<string> tabTitle;
                // The match is exact and case-sensitive: students get five tabs, anything else
                // three. The titles go to StudentDetailsPageAdapter in this order, along with
                // type.
                if (type == "student")
                {
                    tabTitle = new List<string>() { Resources.GetString(Resource.String.tab_schedule), Resources.GetString(Resource.String.tab_details), Resources.GetString(Resource.String.tab_attendance), Resources.GetString(Resource.String.tab_contact), Resources.GetString(Resource.String.tab_demographic) };
                }
                else
                {
                    tabTitle = new List<string>() { Resources.GetString(Resource.String.tab_schedule), Resources.GetString(Resource.String.tab_details), Resources.GetString(Resource.String.tab_contact) };
                }
                StudentDetetailModel studentDetetailModel = new StudentDetetailModel
                {
                    Name = name,
                    APID = apId,
                    ID = studentStaffId,
                    Inital = initial,
                };
                StudentDetailsPageAdapter tabsPageAdapter = new StudentDetailsPageAdapter(tabTitle, studentStaffId, ChildFragmentManager, type, studentDetetailModel);
                //Attaching it to view pager using the pager adapter
                viewPager.Adapter = tabsPageAdapter;
                //Layout tabs to view pager
                tabs.SetupWithViewPager(viewPager);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        // Get Argument to Java Object
        private void GetArgument()
        {
            if (Arguments != null)
            {
                try
                {
                    name = Arguments.GetString(NAME);
                    // Missing keys give id 0 and page 1, so a bundle without "page" is treated as
                    // a student.
                    studentStaffId = Arguments.GetInt(ID, 0);
                    apId = Arguments.GetString(APID);
                    initial = Arguments.GetString(INIT);
                    page = Arguments.GetInt("page", 1);
                    if (page == 1)
                    {
                        type = "student";
                    }
                    else
                    {
                        type = "staff";
                    }
                }
                catch (Exception ex)
                {
                    Utils.LogException(RequireActivity(), ex);
                }
            }
        }
        #endregion
    }
}
