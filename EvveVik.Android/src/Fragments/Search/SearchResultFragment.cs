/*
 * Shows the results of a student or staff search and lets the user open a result's details.
 * NewInstance packs the search values into the fragment's Arguments, and OnViewCreated reads them
 * back, builds the views with only the progress panel visible, then starts the asynchronous load.
 * The load picks the student or staff search from the page value, calls the search service, fills
 * the RecyclerView through a SearchResultAdapter, and switches between the result, no-data and
 * progress panels. GradeStatusClickListener is a separate click handler that forwards taps to a
 * SearchStaffStudentBaseFragment.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.Search;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.StudentStaffDetails;
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace EvveVik.Android.Fragments.Search
{
    /// <summary>
    /// One listener class serves two roles, fixed when it is built: with isStatus true a tap passes
    /// valueTextView to Status_Click, otherwise it calls ShowFilterOrGradePopup with 2.
    /// </summary>
    public class GradeStatusClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private SearchStaffStudentBaseFragment fragment;
        private bool isStatus;
        private TextView valueTextView;

        public GradeStatusClickListener(SearchStaffStudentBaseFragment _fragment, bool _isStatus, TextView _valueTextView)
        {
            fragment = _fragment;
            isStatus = _isStatus;
            valueTextView = _valueTextView;
        }

        public void OnClick(View v)
        {
            if (isStatus)
                fragment.Status_Click(valueTextView);
            else
                fragment.ShowFilterOrGradePopup(2);
        }
    }

    public class SearchResultFragment : BaseFragment
    {
        //Variables
        public const int STUDENT = 1;
        public const int STAFF = 2;
        private LinearLayout llResult, progressBar, noData;
        private TextView tv_noresult;
        private List<StudentResultResponse> searchResultData;
        private ISharedPreferences prefs;
        private string searchType;
        private List<SearchResultHeader> listDataHeader = null;
        private int page;
        bool isBeginsWith;
        string nameOrId, creteria, fieldName;
        private RecyclerView recyclerView;
        private TextView searchResultCount;
        private TextView txtFieldName;
        private View fragmentView;

        // Default Constructor
        public SearchResultFragment()
        { }

        /// <summary>
        /// The Bundle keys here must match those read in GetArguments exactly, including the casing
        /// of "nameOrID" and the key "selectedFieldName" used for fieldName.
        /// </summary>
        public static SearchResultFragment NewInstance(int page, string nameOrId, string creteria, string fieldName)
        {
            var fragment = new SearchResultFragment();
            Bundle args = new Bundle();
            args.PutInt("page", page);
            args.PutString("nameOrID", nameOrId);
            args.PutString("creteria", creteria);
            args.PutString("selectedFieldName", fieldName);
            fragment.Arguments = args;
            return fragment;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.SearchResult, container, false);
        }

        /// <summary>
        /// The load must run after both GetArguments and InitViews, because it reads the search
        /// values and writes to the count label, field label and RecyclerView.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fragmentView = view;
            GetArguments();
            InitViews(fragmentView);
            PrepareSearchResultAPI();
        }

        private void InitViews(View view)
        {
            TextView title = view.FindViewById<TextView>(Resource.Id.headerTitle);
            title.Text = GetString(Resource.String.hdr_searchResult);

            var backButton = view.FindViewById<LinearLayout>(Resource.Id.headerBackButton);
            backButton.Click += OnCancelClick;

            llResult = view.FindViewById<LinearLayout>(Resource.Id.llresult);
            progressBar = view.FindViewById<LinearLayout>(Resource.Id.progressBar);
            noData = view.FindViewById<LinearLayout>(Resource.Id.noData);
            tv_noresult = view.FindViewById<TextView>(Resource.Id.tv_noresult);

            // Until the load finishes, only the progress panel is visible.
            llResult.Visibility = ViewStates.Gone;
            progressBar.Visibility = ViewStates.Visible;
            noData.Visibility = ViewStates.Gone;

            // These empty lists matter when the response fails: searchResultData keeps this empty
            // list, so the later count check sees zero and shows the no-data panel.
            searchResultData = new List<StudentResultResponse>();
            listDataHeader = new List<SearchResultHeader>();

            searchResultCount = view.FindViewById<TextView>(Resource.Id.searchResultCount);
            txtFieldName = view.FindViewById<TextView>(Resource.Id.txtFieldName);

            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.search_recycler_view);
            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            ItemDecoreLine decorLine = new ItemDecoreLine(RequireActivity(), 66);
            recyclerView.AddItemDecoration(decorLine);
        }

        private void GetArguments()
        {
            // The begins-with flag comes from the stored user details, defaulting to true, not
            // from the fragment arguments.
            isBeginsWith = UserDetails.GetItem("beginsWith", true);
            // A missing page defaults to 1. PrepareSearchResultAPI treats 1 as a student search
            // and any other value as a staff search.
            page = Arguments.GetInt("page", 1);
            nameOrId = Arguments.GetString("nameOrID");
            creteria = Arguments.GetString("creteria");
            fieldName = Arguments.GetString("selectedFieldName");
        }

        private void PrepareSearchResultAPI()
        {
            if (page == 1)
            {
                // searchType holds the plural form used in on-screen text, while the service
                // receives the singular "student" or "staff".
                searchType = "students";
                LoadStudentOrStaffResults("student");
            }
            else
            {
                searchType = "staff";
                LoadStudentOrStaffResults("staff");
            }
        }

        private async Task LoadStudentOrStaffResults(string studentorstaff)
        {
            try
            {
                if (Utils.IsConnected(RequireActivity()))
                {
                    // The request time is taken in UTC and formatted with a 12-hour hh field and a
                    // fixed 000 in the milliseconds position.
                    BaseEntity<List<StudentResultResponse>> request = await SearchFactory.GetInstance.CreateSearchInstance(SearchTypeEnum.SEARCH).SearchStudentOrStaff(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), studentorstaff, DateTime.UtcNow.ToString("yyyy-MM-dd hh:mm:ss:000"), nameOrId, creteria, isBeginsWith);

                    if (request.IsResponseSuccess)
                    {
                        searchResultData = request.Response;

                        // For example, three staff results give "3 staff found", and three student
                        // results give "3 students found".
                        searchResultCount.Text = searchResultData.Count + " " + searchType + " found";
                        txtFieldName.Text = fieldName;

                        SearchResultAdapter adapter = new SearchResultAdapter(RequireActivity(), searchResultData, searchType, UserDetails.GetSchoolCode());
                        adapter.ItemClick += Adapter_ItemClick;
                        recyclerView.SetAdapter(adapter);
                    }
                    else if (request.IsUnauthorized)
                        Utils.UnAuthorizedAlert(RequireActivity());
                    else
                        Utils.ServiceResponseAlert(RequireActivity(), request.ResponseMessage);

                    // This check runs after every response, successful or not. An unauthorized or
                    // failed response leaves the list empty, so the no-data text shows alongside
                    // the alert.
                    if (searchResultData != null && searchResultData.Count <= 0)
                    {
                        llResult.Visibility = ViewStates.Gone;
                        noData.Visibility = ViewStates.Visible;
                        tv_noresult.Text = "No " + searchType + " found";
                    }
                    else
                        llResult.Visibility = ViewStates.Visible;

                    progressBar.Visibility = ViewStates.Gone;
                }
                else
                {
                    // When there is no connection, no request is made. The no-data text is set,
                    // the progress panel is hidden and a network message is shown.
                    noData.Visibility = ViewStates.Visible;
                    tv_noresult.Text = "No " + searchType + " found";
                    progressBar.Visibility = ViewStates.Gone;
                    llResult.Visibility = ViewStates.Visible;
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception ex)
            {
                // The progress indicator is hidden on this path as well.
                progressBar.Visibility = ViewStates.Gone;
                // Any exception from the service call or from the view updates ends here. The
                // no-data text is set, but the result panel's visibility is left as it was.
                noData.Visibility = ViewStates.Visible;
                tv_noresult.Text = "No " + searchType + " found";
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// position indexes searchResultData, the same list handed to the adapter, so each row maps
        /// to its own item. When the device is offline, a tap does nothing.
        /// </summary>
        void Adapter_ItemClick(object sender, int position)
        {
            try
            {
                if (Utils.IsConnected(RequireActivity()))
                {
                    StudentResultResponse item = searchResultData[position];

                    // The same page value goes along with the item's id, initials, APID and full
                    // name.
                    var fragment = StudentStaffDetailsFragment.NewInstance(page, item.Id,
                        item.GetIntials(), item.GetAPID(), item.GetFullName());
                    GotoNextFragment(fragment);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        void OnCancelClick(object sender, EventArgs e)
        {
            // The back button pops the top entry from the activity's fragment back stack.
            RequireActivity().SupportFragmentManager.PopBackStack();
        }
    }
}
