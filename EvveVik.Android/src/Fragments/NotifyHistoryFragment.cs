/*
 * Shows one tab of notification history (favourites, scheduled or drafts) as a list, and turns
 * taps on its rows into detail, edit or delete requests. NewInstance packs the tab name, district
 * flag and permission into the arguments. OnViewCreated reads them back, maps the tab name to
 * tabType 1, 2 or 3, wires the views and starts GetHomeScreenData. That load fetches the school or
 * district list through the view model, rebuilds notifyDataList and attaches a new favourites or
 * draft adapter whose events lead to OnTapNotification, OnTapLong and OnTapDelete. Those three
 * handlers act only while the parent NotifyMainFragment's llSchoolName row is visible, and the
 * parent reloads a tab through Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.PageAdapter;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.Notify;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using Newtonsoft.Json;

namespace EvveVik.Android.Fragments
{
    /// <summary>
    /// Must be hosted as a child of NotifyMainFragment, since several handlers cast ParentFragment
    /// to that type and read its llSchoolName or call its methods.
    /// </summary>
    public class NotifyHistoryFragment : BaseNotifyFragment, IUpdateNotifyFragmentListener
    {
        public const string TYPE = "type";
        public const string ISDISTRICT = "isDistrict";
        LinearLayout progress;
        SwipeRefreshLayout swiperefresh;
        RecyclerView recyclerView;
        /// <summary>
        /// Rows for the current load; GetHomeScreenData replaces this list before each fetch and
        /// BindingData fills it before it is handed to a new adapter.
        /// </summary>
        List<NotifyData> notifyDataList;
        NotifyHistoryDraftAdapter draftAdapter;
        string type;
        /// <summary>
        /// 1 = favourites, 2 = scheduled, 3 = drafts, fixed in GetArguments; it picks the adapter,
        /// the title and description mapping, which rows can be deleted and the IsDeleted flag of
        /// delete requests.
        /// </summary>
        int tabType;
        NotifyFavAdapter favAdapter;
        TextView deleteInfo;
        LinearLayout noDataLayout;
        /// <summary>
        /// Starts as "No " and gets the tab's resource title appended, becoming the empty-state
        /// text.
        /// </summary>
        StringBuilder noDataMsg;
        TextView noData;
        /// <summary>
        /// When true, requests use the "baseSchool…" items from UserDetails instead of the plain
        /// school, school ID and year items.
        /// </summary>
        bool showDistrictView;
        NotifyPermissionResponse notifyPermission;
        public NotifyHistoryFragment()
        {
        }

        /// <summary>
        /// The permission response is wrapped in NotifyPermissionParceble and stored under the key
        /// "NotifyPermission", which GetArguments reads back with the same literal key.
        /// </summary>
        public static NotifyHistoryFragment NewInstance(string type, bool showDistrictView, NotifyPermissionResponse NotifyPermissionResponse)
        {

            NotifyHistoryFragment fragment = new NotifyHistoryFragment();
            Bundle bundle = new Bundle();
            bundle.PutString(TYPE, type);
            bundle.PutBoolean(ISDISTRICT, showDistrictView);
            var parcelModel = new NotifyPermissionParceble() { NotifyPermission = NotifyPermissionResponse};
            bundle.PutParcelable("NotifyPermission", parcelModel);
            fragment.Arguments = bundle;
            return fragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {            
            return inflater.Inflate(Resource.Layout.fragment_notify_history, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // The provider is scoped to this fragment, so each tab instance gets its own
            // NotifyViewModel.
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(NotifyViewModel))) as NotifyViewModel;
            noDataMsg = new System.Text.StringBuilder();
            noDataMsg.Append("No ");
            // Order matters: noDataMsg must exist before GetArguments appends the tab name, and
            // tabType and the message must be set before InitView reads them.
            GetArguments();
            InitView(view);
        }

        private void GetArguments()
        {
            if (Arguments != null)
            {
                type = Arguments.GetString(TYPE);
                // Matches against the localized resource titles, ignoring case; a type that
                // matches neither favourites nor scheduled, null included, falls through to drafts
                // (tabType 3).
                if (string.Equals(type, RequireActivity().Resources.GetString(Resource.String.NotifyHistoryFav), StringComparison.OrdinalIgnoreCase))
                {
                    tabType = 1;
                    noDataMsg.Append(RequireActivity().Resources.GetString(Resource.String.NotifyHistoryFav));
                }
                else if (string.Equals(type, RequireActivity().Resources.GetString(Resource.String.NotifyHistoryScheduled), StringComparison.OrdinalIgnoreCase))
                {
                    tabType = 2;
                    noDataMsg.Append(RequireActivity().Resources.GetString(Resource.String.NotifyHistoryScheduled));
                }
                else
                {
                    tabType = 3;
                    noDataMsg.Append(RequireActivity().Resources.GetString(Resource.String.NotifyHistoryDrafts));
                }

                showDistrictView = Arguments.GetBoolean(ISDISTRICT);
                // Reads back the parcelable stored by NewInstance under the same key.
                var notifyPermissionParceble = (NotifyPermissionParceble)Arguments.GetParcelable("NotifyPermission");
                notifyPermission = notifyPermissionParceble.NotifyPermission;
            }
        }

        private void InitView(View view)
        {
            progress = view.FindViewById<LinearLayout>(Resource.Id.progress);
            swiperefresh = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            recyclerView.NestedScrollingEnabled = true;
            deleteInfo = view.FindViewById<TextView>(Resource.Id.deleteInfo);
            noDataLayout = view.FindViewById<LinearLayout>(Resource.Id.noDataLayout);
            noData = view.FindViewById<TextView>(Resource.Id.noData);
            noData.Text = noDataMsg.ToString();
            noDataLayout.Visibility = ViewStates.Gone;
            // The delete hint appears only on the favourites and drafts tabs, the only ones whose
            // adapters get long-press and delete handlers in SetListAdapter.
            if(tabType == 1|| tabType == 3)
            {
                deleteInfo.Visibility = ViewStates.Visible;
            }
            else
            {
                deleteInfo.Visibility = ViewStates.Gone;
            }            
            // Not awaited; GetHomeScreenData catches and logs its own exceptions.
            GetHomeScreenData(type);
            // Because the reload is not awaited, the swipe spinner is cleared as soon as the
            // request starts, and the progress view covers the rest of the load.
            swiperefresh.Refresh += (sender, e) =>
            {
                try
                {
                    GetHomeScreenData(type);
                }
                catch (Exception ex)
                {
                    Utils.LogException(RequireActivity(), ex);
                }
                swiperefresh.Refreshing = false;
            };
        }

        /// <summary>
        /// Without a connection, only a network message is shown and the current list is left as it
        /// is. Otherwise the progress view stays visible during the fetch and is hidden in each
        /// outcome branch. Success goes to BindingData, an unauthorized reply raises the
        /// unauthorized alert, and any other failure shows the service's message.
        /// </summary>
        public async Task GetHomeScreenData(string type)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    progress.Visibility = ViewStates.Visible;
                    // A fresh list, so BindingData appends to an empty collection; adapters built
                    // earlier keep their own list until SetListAdapter replaces them.
                    notifyDataList = new List<NotifyData>();
                    var listData = await GetNotifyData(type);
                    
                    if (listData.IsResponseSuccess)
                    {
                        progress.Visibility = ViewStates.Gone;
                        BindingData(listData);
                    }
                    else if(listData.IsUnauthorized)
                    {
                        progress.Visibility = ViewStates.Gone;
                        Utils.UnAuthorizedAlert(RequireActivity());
                    }
                    else
                    {
                        progress.Visibility = ViewStates.Gone;
                        Utils.ServiceResponseAlert(RequireActivity(), listData.ResponseMessage);
                    }
                }
                else
                {
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// With a null or empty response it shows the empty state, but it still calls
        /// SetListAdapter, so the recycler gets an adapter over an empty list. For favourites, Name
        /// becomes the title and Description the subtitle: a row with Name "A" and Description "B"
        /// shows title "A" and subtitle "B". For scheduled and draft rows, Description becomes the
        /// title and the subtitle is empty.
        /// </summary>
        void BindingData(BaseEntity<List<NotificationResponse>> notifyFullResponse)
        {          
            if (notifyFullResponse.Response != null && notifyFullResponse.Response.Count > 0)
            {
                ShowMainData();               
                foreach (NotificationResponse data in notifyFullResponse.Response)
                {
                    NotifyData notify = new NotifyData();
                    notify.FavID = data.ID;
                    notify.FavDate = data.CreatedDate;
                    // New rows start with no loader spinner and no delete selection.
                    notify.IsLoader = false;
                    notify.IsDelete = false;
                    notify.IsDeleteAdded = false;
                    notify.TabType = tabType;
                    if (tabType == 1)
                    {
                        notify.FavTitle = data.Name;
                        notify.FavDesc = data.Description;
                    }
                    else
                    {
                        notify.FavTitle = data.Description;
                        notify.FavDesc = "";
                    }
                    notifyDataList.Add(notify);
                }
            }
            else
            {
                ShowNoData();
            }

            SetListAdapter();
        }

        /// <summary>
        /// Does not touch deleteInfo; only ShowNoData changes it after InitView.
        /// </summary>
        void ShowMainData()
        {
            recyclerView.Visibility = ViewStates.Visible;
            noDataLayout.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Also hides the delete hint, since an empty list has nothing to delete.
        /// </summary>
        void ShowNoData()
        {
            deleteInfo.Visibility = ViewStates.Gone;
            recyclerView.Visibility = ViewStates.Gone;
            noDataLayout.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Builds a new adapter on each load, so handlers are attached once per adapter instance.
        /// Favourites and drafts get click, long-press and delete handlers; scheduled rows (tabType
        /// 2) only open on click.
        /// </summary>
        void SetListAdapter()
        {
            if (tabType == 1)
            {
                favAdapter = new NotifyFavAdapter(RequireActivity(), notifyDataList);
                favAdapter.ItemClick += (sender, position) => OnTapNotification(position);
                favAdapter.ItemLongClick += (sender, position) => OnTapLong(position);
                favAdapter.DeleteClick += (sender, notiyData) => OnTapDelete(notiyData);
                recyclerView.SetAdapter(favAdapter);
            }
            else
            {
                draftAdapter = new NotifyHistoryDraftAdapter(RequireActivity(), notifyDataList);
                draftAdapter.ItemClick += (sender, position) => OnTapNotification(position);
                if (tabType == 3)
                {
                    draftAdapter.ItemLongClick += (sender, position) => OnTapLong(position);
                    draftAdapter.DeleteClick += (sender, notiyData) => OnTapDelete(notiyData);
                }
                recyclerView.SetAdapter(draftAdapter);
            }
        }

        /// <summary>
        /// Needs a connection and a visible school row on the parent; otherwise the tap is ignored
        /// or a network message is shown. DeleteNotification is started without awaiting, and this
        /// try/catch only covers the synchronous part.
        /// </summary>
        void OnTapDelete(NotifyData notiyData)
        {
            try
            {
                if (IsInternetAvailable())
                {                   
                    // The cast assumes the parent is a NotifyMainFragment.
                    if (((NotifyMainFragment)ParentFragment).llSchoolName.Visibility == ViewStates.Visible)
                    { 
                        DeleteNotification(notiyData);
                    }
                }
                else
                {
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
            
        }

        /// <summary>
        /// Keeps at most one row marked for deletion: every row's IsDelete is cleared and then only
        /// the pressed row is set. With three rows, a long press on position 1 leaves only row 1
        /// flagged. The whole list is then redrawn, because any other row may have lost its flag.
        /// </summary>
        void OnTapLong(int position)
        {
            if (((NotifyMainFragment)ParentFragment).llSchoolName.Visibility == ViewStates.Visible)
            {
                List<NotifyData> notifyDataListAdapter;
                if (tabType == 1)
                {
                    // Position indexes the adapter's own data, which is the list in use after any
                    // change the adapter made.
                    notifyDataListAdapter = favAdapter.GetData();
                }
                else
                {
                    notifyDataListAdapter = draftAdapter.GetData();
                }

                foreach (NotifyData data in notifyDataListAdapter)
                {
                    data.IsDelete = false;
                }
                notifyDataListAdapter[position].IsDelete = true;

                if (tabType == 1)
                {
                    favAdapter.NotifyDataSetChanged();
                }
                else
                {
                    draftAdapter.NotifyDataSetChanged();
                }
            }
        }

        /// <summary>
        /// Opens a row's details only when online and the parent's school row is visible;
        /// GetNotificationDetail is started without awaiting.
        /// </summary>
        void OnTapNotification(int position)
        {
            if (IsInternetAvailable())
            {
                if (((NotifyMainFragment)ParentFragment).llSchoolName.Visibility == ViewStates.Visible)
                { 
                    GetNotificationDetail(position);
                }

            }
            else
            {
                Utils.NetworkMessage(RequireActivity());
            }
        }

        /// <summary>
        /// The delete request goes through SendDraftAsNotification, using the current school code.
        /// On success it checks the adapter's row count, and zero switches to the empty layout. An
        /// unauthorized reply raises the alert, and other failures show nothing here.
        /// </summary>
        private async Task DeleteNotification(NotifyData notiyData)
        {
            
            NotificationDetails notifyRequest = PrepareDeleteRequest(notiyData);
            var notificationDetails = await viewModel.SendDraftAsNotification(notifyRequest, UserDetails.GetSchoolCode());
            if (notificationDetails.IsResponseSuccess)
            {
                Utils.LogDebug("TAG", "delete");
                if (tabType == 1 && favAdapter.GetData().Count == 0)
                {
                    ShowNoData();
                }
                else if (tabType == 3 && draftAdapter.GetData().Count == 0)
                {
                    ShowNoData();
                }
            }
            else if (notificationDetails.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(RequireActivity());
            }
        }

        /// <summary>
        /// Both branches build the same request except for the source of the school, school ID and
        /// year (the "baseSchool…" items for district view) and IsDistrictNotify. IsDeleted is true
        /// only on the favourites tab, so draft deletions send false. The description is cut with
        /// Utils.TruncateText to 100, and the row's date serves as both CreatedDate and SendAt.
        /// </summary>
        NotificationDetails PrepareDeleteRequest(NotifyData notiyData)
        {
            NotificationDetails notification;
            if (showDistrictView)
            {
                notification = new NotificationDetails()
                {
                    NotificationId = notiyData.FavID,
                    NotificationName = notiyData.FavTitle,
                    RecipientsDescription = Utils.TruncateText(notiyData.FavDesc, 100),
                    SchoolCode = UserDetails.GetItem("baseSchoolCode"),
                    SchoolID = UserDetails.GetItem("baseSchoolID"),
                    YearID = UserDetails.GetItem("baseSchoolYearID"),
                    CreatedBy = UserDetails.GetItem("emailID"),
                    EvveVikUserName = UserDetails.GetItem("userName"),
                    IsDeleted = tabType == 1 ? true : false,
                    IsDistrictNotify = true,
                    CreatedDate = notiyData.FavDate,
                    SendAt = notiyData.FavDate
                };
            }
            else
            {
                notification = new NotificationDetails()
                { 
                    NotificationId = notiyData.FavID,
                    NotificationName = notiyData.FavTitle,
                    RecipientsDescription = Utils.TruncateText(notiyData.FavDesc,100),
                    SchoolCode = UserDetails.GetItem("schoolCode"),
                    SchoolID = UserDetails.GetItem("schoolID"),
                    YearID = UserDetails.GetItem("YearID"),
                    CreatedBy = UserDetails.GetItem("emailID"),
                    EvveVikUserName = UserDetails.GetItem("userName"),
                    IsDeleted = tabType == 1 ? true :false,
                    IsDistrictNotify = false,
                    CreatedDate = notiyData.FavDate,
                    SendAt = notiyData.FavDate
                };
            }
            return notification;
        }
        
        /// <summary>
        /// Takes the row from the adapter for the current tab and picks credentials by district
        /// flag. It passes schoolCode twice, as both the school code and the final argument. On a
        /// generic failure the row's loader is cleared and that row alone is redrawn before the
        /// service message is shown.
        /// </summary>
        private async Task GetNotificationDetail(int position)
        {
            NotifyData notifyData;
            if (tabType == 1)
            {
                notifyData = favAdapter.GetData()[position];
            }
            else
            {
                notifyData = draftAdapter.GetData()[position];
            }

            // The user name argument is the stored email.
            string userName = UserDetails.GetEmail();
            string schoolCode;
            string schoolId;
            string yearId;
            if (showDistrictView)
            {
                schoolCode = UserDetails.GetItem("baseSchoolCode");
                schoolId = UserDetails.GetItem("baseSchoolID");
                yearId = UserDetails.GetItem("baseSchoolYearID");
            }
            else
            {
                schoolCode = UserDetails.GetSchoolCode();
                schoolId = UserDetails.GetItem("schoolID");
                yearId = UserDetails.GetItem("YearID");
            }

            var notifyDetails = await viewModel.GetNotificationDetail(notifyData.FavID, schoolCode, schoolId, yearId, userName, schoolCode);
            
            if (notifyDetails.IsResponseSuccess)
            {
                await ProcessNotifyDetailsResponse(notifyDetails.Response, schoolCode, position);
            }
            else if (notifyDetails.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(RequireActivity());
            }
            else
            {
                if (tabType == 1)
                {
                    favAdapter.GetData()[position].IsLoader = false;
                    favAdapter.NotifyItemChanged(position);
                }
                else
                {
                    draftAdapter.GetData()[position].IsLoader = false;
                    draftAdapter.NotifyItemChanged(position);
                }
                Utils.ServiceResponseAlert(RequireActivity(), notifyDetails.ResponseMessage);
            }
            
        }

       /// <summary>
       /// A null list is ignored. Drafts are reopened for editing through ProcessDraftResponse.
       /// Favourites and scheduled rows use only the first entry: once PrepareDataForSummary
       /// reports success, the row's loader is cleared and NotifySummaryActivity is launched.
       /// </summary>
       public async Task ProcessNotifyDetailsResponse(List<NotificationDetails> notificationDetails, string schoolCode, int position)
        {            
            if(notificationDetails != null) 
            {
                if(tabType == 3)
                {
                    await ProcessDraftResponse(notificationDetails, schoolCode, position);
                }
                else
                {                    
                    var isDataSet = await PrepareDataForSummary(notificationDetails[0], schoolCode, UserDetails.GetSchoolCode(), UserDetails.GetItem("userName"));
                    if (isDataSet)
                    {
                        if (tabType == 1)
                        {
                            favAdapter.GetData()[position].IsLoader = false;
                            favAdapter.NotifyItemChanged(position);
                        }
                        else
                        {
                            draftAdapter.GetData()[position].IsLoader = false;
                            draftAdapter.NotifyItemChanged(position);
                        }
                        Intent i = new Intent(RequireActivity(), typeof(NotifySummaryActivity));
                        // Started from ParentFragment with REQUEST_DRAFT, so the result returns to
                        // NotifyMainFragment and not to this tab.
                        ParentFragment.StartActivityForResult(i, NotifyMainFragment.REQUEST_DRAFT);
                    }

                }
            }            
        }

        /// <summary>
        /// Uses only the first entry. For a recorded voice message (MessageType "REC") it resolves
        /// the recording's file name through the district or school helper, which is awaited before
        /// anything is saved. For any other message the name stays empty.
        /// </summary>
        async Task ProcessDraftResponse(List<NotificationDetails> notificationDetails, string schoolCode, int position)
        {
            NotificationDetails notifydata = notificationDetails[0];
            string voiceFileName ="";
            if (notifydata.NotificationDetailsVoiceDto!=null)
            { 
                if(notifydata.NotificationDetailsVoiceDto.MessageType== "REC")
                {
                    if (showDistrictView)
                    {
                        voiceFileName = await GetRecordingFileNameDistrictTask(notifydata.NotificationDetailsVoiceDto.VoiceMessage,schoolCode, UserDetails.GetSchoolCode());
                    }
                    else
                    {
                        voiceFileName = await GetRecordingFileName(notifydata.NotificationDetailsVoiceDto.VoiceMessage, schoolCode);
                    }
                }
            }
            // The whole detail is stored as JSON under "draftsummary", together with the
            // "fromDrafts" flag and "draftrecordingname", before control passes to the parent's
            // GoToNewNotify.
            string notificationData = JsonConvert.SerializeObject(notifydata);
            UserDetails.SaveItem("fromDrafts", true);                       
            UserDetails.SaveItem("draftsummary", notificationData);
            UserDetails.SaveItem("draftrecordingname", voiceFileName);
            draftAdapter.GetData()[position].IsLoader = false;
            draftAdapter.NotifyItemChanged(position);
            ((NotifyMainFragment)ParentFragment).GoToNewNotify();
        }

        /// <summary>
        /// The district request sends the "baseSchool…" items and adds the current school code as a
        /// final argument; the school request sends the plain school items. Both pass the tab name
        /// as the list type.
        /// </summary>
        private async Task<BaseEntity<List<NotificationResponse>>> GetNotifyData(string type)
        {
            BaseEntity<List<NotificationResponse>> notifyData;
            if (showDistrictView)
            {
                notifyData = await viewModel.GetDistrictNotificationList(type, UserDetails.GetItem("baseSchoolCode"), UserDetails.GetItem("baseSchoolID"), UserDetails.GetItem("baseSchoolYearID"), UserDetails.GetItem("emailID"), UserDetails.GetSchoolCode());
            }
            else
            {
                notifyData = await viewModel.GetNotificationList(type, UserDetails.GetItem("schoolCode"), UserDetails.GetItem("schoolID"), UserDetails.GetItem("YearID"), UserDetails.GetItem("emailID"));
            }
            return notifyData;

        }      
        /// <summary>
        /// Called through IUpdateNotifyFragmentListener. It reloads only when an update is
        /// requested for this tab: Update(true, 3) reloads the drafts tab, while the favourites tab
        /// ignores it.
        /// </summary>
        public void Update(bool isUpdate, int _tabType)
        {
            Utils.LogDebug("Update=", _tabType+"");
            if (isUpdate && tabType == _tabType)
            { 
                GetHomeScreenData(type);
            }
        }

    }
}
