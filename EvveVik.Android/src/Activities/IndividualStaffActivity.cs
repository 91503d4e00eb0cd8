/*
 * Shows a staff list fetched from the notification service so the user can pick individual staff
 * as recipients of a notification, then passes that choice to a summary screen. OnCreate wires the
 * views and starts GetStaffsData, which builds the shared staffSelection list and the adapter;
 * GetStaffsPhoto then refetches in growing batches to fill in photos. Item taps and the header
 * option toggle IsSelected flags, keep selectedCount in step, and mirror the state in the header
 * text, the icon and the Tag string of staff_Option. Next writes the selection into the "summary"
 * JSON and other preference keys, opens NotifySummaryActivity, and forwards its result to the
 * caller before finishing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;
using AndroidX.RecyclerView.Widget;
using Facebook.Shimmer;
using Newtonsoft.Json;
using EvveVik.Android.Adapters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Java.Lang;
using Android.Content.PM;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Views;
using Android.Runtime;

namespace EvveVik.Android.Activities
{
    [Activity(Label = "Individual Staff", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class IndividualStaffActivity : BaseActivity
    {
        RecyclerView rc_stafflist;
        TextView staffs_Active;
        ImageView staff_Option;
        ShimmerFrameLayout shimmer_view_container;
        IndividualStaffAdapter adapter;
        LinearLayout ll_errorLayout, ll_fieldList;
        /// <summary>
        /// itemsDisplayCount is the step by which GetStaffsPhoto grows its request size; with
        /// listIndex it is also the range passed to the adapter after every selection change.
        /// </summary>
        readonly int listIndex = 0, itemsDisplayCount = 10;
        /// <summary>
        /// totalStaffCount is the server's TotalCount from the last GetStaffsData response and
        /// bounds photo paging. selectedCount must match the number of items whose IsSelected is
        /// true, because Next and the header read it instead of recounting.
        /// </summary>
        int totalStaffCount = 0, selectedCount = 0;
        /// <summary>
        /// Built in GetStaffsData. The handlers below read and change its StaffListItems in place,
        /// and the adapter is handed this same list.
        /// </summary>
        StaffSelection staffSelection;
        readonly int staffSelectionState;
        /// <summary>
        /// Private preference store. The school code, user GUID, school ID and year ID are read
        /// from it, and StoringData writes its keys to it.
        /// </summary>
        ISharedPreferences prefs;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_individualstaff);
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                FindViewById<ImageView>(Resource.Id.back).Click += OnCancelClick;
                FindViewById<TextView>(Resource.Id.btn_next).Click += OnNextClick;
                staffs_Active = FindViewById<TextView>(Resource.Id.staffs_Active);
                staff_Option = FindViewById<ImageView>(Resource.Id.staff_Option);
                staff_Option.Click += OnSelectionOption;
                ll_errorLayout = FindViewById<LinearLayout>(Resource.Id.ll_errorLayout);
                ll_fieldList = FindViewById<LinearLayout>(Resource.Id.ll_fieldList);

                shimmer_view_container = FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_view_container);
                // The shimmer placeholder stays visible and the list stays gone until
                // GetStaffsData finishes, whether it succeeds or fails.
                shimmer_view_container.StartShimmer();
                shimmer_view_container.Visibility = ViewStates.Visible;

                rc_stafflist = FindViewById<RecyclerView>(Resource.Id.rc_stafflist);
                rc_stafflist.HasFixedSize = true;
                LinearLayoutManager linearManagerVertical = new LinearLayoutManager(this);
                rc_stafflist.SetLayoutManager(linearManagerVertical);

                rc_stafflist.Visibility = ViewStates.Gone;

                // This call is not awaited, so OnCreate returns while the request runs; errors are
                // caught inside GetStaffsData. A pageIndex of 0 selects the branch that creates
                // the adapter.
                GetStaffsData(0, 0);
            }
            catch (System.Exception e) { Common.Utils.LogException(this, e); }
        }
        private async Task GetStaffsData(int pageIndex, int pageSize)
        {
            try
            {
                if (Common.Utils.IsConnected(this))
                {
                    // Missing preference values are sent as empty strings.
                    var staffDetails = await NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.Student).GetStaffList(pageIndex, pageSize, prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""));
                    if (staffDetails.IsResponseSuccess && staffDetails.Response != null)
                    {
                        staffSelection = new StaffSelection();
                        // Only the first element of Response is read, both for the total count and
                        // for the staff entries.
                        staffSelection.TotalCount = staffDetails.Response[0].TotalCount;
                        totalStaffCount = staffSelection.TotalCount;
                        staffSelection.StaffListItems = new List<StaffWithSelection>();
                        if (staffDetails.Response[0].StaffDetails != null)
                        {
                            foreach (var item in staffDetails.Response[0].StaffDetails)
                            {
                                // The photo starts as the one on the StaffDetails entry. It is
                                // replaced by the photo of the StaffListItems entry with the same
                                // StaffId in the same response, if there is one.
                                var photo = item.Photo;
                                var currentStaff = staffDetails.Response[0].StaffListItems.Where(x => x.StaffId == item.StaffId).ToList();
                                if (currentStaff != null && currentStaff.Count > 0)
                                    photo = currentStaff[0].Photo;
                                staffSelection.StaffListItems.Add(new StaffWithSelection(item.StaffId, item.FullName, item.Initials, photo, staffSelectionState == 1, ""));
                            }
                        }
                        // The first page creates the adapter, subscribes to ItemClick and starts
                        // photo paging with size 0 + 10 = 10. Later pages push the rebuilt list
                        // into the existing adapter.
                        if (pageIndex == 0)
                        {
                            adapter = new IndividualStaffAdapter(this, staffSelection.StaffListItems);
                            rc_stafflist.SetAdapter(adapter);
                            adapter.ItemClick += OnItemClick;
                            // Not awaited, so photos keep loading after the list is already shown.
                            GetStaffsPhoto(pageIndex, pageSize + itemsDisplayCount);
                        }
                        else
                        {
                            adapter.UpdateStaffList(this, staffSelection.StaffListItems, pageIndex, pageSize);
                        }

                        // The header state comes from the current Tag. "all" stays all; otherwise
                        // selectedCount chooses between "few" and "unselected".
                        if (staff_Option.Tag.ToString() == "all")
                        {
                            staffs_Active.Text = "All " + Resources.GetString(Resource.String.staff_name);
                            staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_all);
                            staff_Option.Tag = "all";
                        }
                        else if (selectedCount > 0)
                        {
                            staffs_Active.Text = selectedCount.ToString() + " " + Resources.GetString(Resource.String.staff_name);
                            staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_some);
                            staff_Option.Tag = "few";
                        }
                        else
                        {
                            staffs_Active.Text = "";
                            staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_none);
                            staff_Option.Tag = "unselected";
                        }
                        // The list is revealed only on success. The unauthorized and service-error
                        // branches leave it hidden.
                        rc_stafflist.Visibility = ViewStates.Visible;
                    }
                    else if (staffDetails != null && staffDetails.IsUnauthorized) Common.Utils.UnAuthorizedAlert(this);
                    else Common.Utils.ServiceResponseAlert(this, staffDetails.ResponseMessage);
                }
                else
                {
                    // When offline, the error layout replaces the field list.
                    Common.Utils.NetworkMessage(this);
                    ll_errorLayout.Visibility = ViewStates.Visible;
                    ll_fieldList.Visibility = ViewStates.Gone;
                }
                // Every path that does not throw reaches this point. The shimmer is hidden, and it
                // is stopped only if it is still running.
                shimmer_view_container.Visibility = ViewStates.Gone;
                if (shimmer_view_container.IsShimmerStarted)
                {
                    shimmer_view_container.StopShimmer();
                }
            }
            catch (System.Exception e) { Common.Utils.LogException(this, e); }
        }
        /// <summary>
        /// Each call requests from pageIndex with a larger pageSize, copies Photo onto entries with
        /// a matching StaffId, refreshes the adapter, and calls itself again while pageSize is
        /// below totalStaffCount. With a total of 25, the sizes requested are 10, 20 and 30, and
        /// paging stops because 30 is not below 25. Entries with no match in a response keep their
        /// current photo.
        /// </summary>
        private async Task GetStaffsPhoto(int pageIndex, int pageSize)
        {            
            try
            {
                if (Common.Utils.IsConnected(this))
                {
                    var staffDetails = await NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.Student).GetStaffList(pageIndex, pageSize, prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""));
                    if (staffDetails.IsResponseSuccess && staffDetails.Response != null)
                    {
                        if (staffDetails.Response[0].StaffDetails != null)
                        {
                            foreach (var item in staffDetails.Response[0].StaffListItems)
                            {
                                var currentStaff = staffSelection.StaffListItems.Where(x => x.StaffId == item.StaffId).ToList();
                                if (currentStaff != null && currentStaff.Count > 0)
                                    currentStaff[0].Photo = item.Photo;
                            }
                        }
                        // The adapter is refreshed even when StaffDetails is null and no photos
                        // were copied.
                        adapter.UpdateStaffList(this, staffSelection.StaffListItems, pageIndex, pageSize);
                        if (pageSize < totalStaffCount)
                        {
                            // Not awaited. The current call returns while the next, larger request
                            // runs.
                            GetStaffsPhoto(pageIndex, pageSize + itemsDisplayCount);
                        }
                    }
                    else if (staffDetails != null && staffDetails.IsUnauthorized) Common.Utils.UnAuthorizedAlert(this);
                    else Common.Utils.ServiceResponseAlert(this, staffDetails.ResponseMessage);
                }
                else
                {
                    // When offline, only a message is shown. The list keeps the photos it has, and
                    // paging stops.
                    Common.Utils.NetworkMessage(this);
                }
            }
            catch (System.Exception e) { Common.Utils.LogException(this, e); }
        }
        /// <summary>
        /// e is the tapped adapter position, used directly as an index into StaffListItems.
        /// </summary>
        private void OnItemClick(object sender, int e)
        {
            try
            {
                if (staffSelection.StaffListItems[e].IsSelected)
                {
                    staffSelection.StaffListItems[e].IsSelected = false;
                    selectedCount--;
                }
                else
                {
                    staffSelection.StaffListItems[e].IsSelected = true;
                    selectedCount++;
                }
                // "all" means every loaded item is selected. The comparison is against the list
                // count, not totalStaffCount. Example: with 3 items and 2 selected, tapping the
                // third gives 3 == 3, so the header shows all.
                if (selectedCount == staffSelection.StaffListItems.Count)
                {
                    staffs_Active.Text = "All " + Resources.GetString(Resource.String.staff_name);
                    staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_all);
                    staff_Option.Tag = "all";
                }
                else if (selectedCount > 0)
                {
                    staffs_Active.Text = selectedCount.ToString() + " " + Resources.GetString(Resource.String.staff_name);
                    staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_some);
                    staff_Option.Tag = "few";
                }
                else
                {
                    staffs_Active.Text = "";
                    staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_none);
                    staff_Option.Tag = "unselected";
                }
                // The adapter is redrawn with the same fixed range, 0 and 10, after every tap.
                adapter.UpdateStaffList(this, staffSelection.StaffListItems, listIndex, itemsDisplayCount);
            }
            catch (System.Exception ex) { Common.Utils.LogException(this, ex); }
        }
        /// <summary>
        /// The header option switches between two states. From "unselected" it selects everything;
        /// from "all" or "few" it clears everything. Example: with Tag "few" and 4 items selected,
        /// a tap deselects all of them and sets selectedCount to 0.
        /// </summary>
        private void OnSelectionOption(object sender, EventArgs e)
        {
            try
            {
                var staff_Option = (ImageView)sender;
                if ((string)staff_Option.Tag == "unselected")
                {
                    staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_all);
                    staff_Option.Tag = "all";

                    // Only items with a non-empty FullName have their flag changed.
                    staffSelection.StaffListItems.Where(w => w.FullName != "").ToList().ForEach(s => { s.IsSelected = true; });
                    // The count is set to the server total rather than to the number of flags
                    // actually set.
                    selectedCount = totalStaffCount;
                    staffs_Active.Text = "All " + Resources.GetString(Resource.String.staff_name);
                }
                else
                {
                    staff_Option.SetImageResource(Resource.Drawable.ic_staff_selection_none);
                    staff_Option.Tag = "unselected";

                    staffSelection.StaffListItems.Where(w => w.FullName != "").ToList().ForEach(s => { s.IsSelected = false; });
                    selectedCount = 0;
                    staffs_Active.Text = "";
                }
                adapter.UpdateStaffList(this, staffSelection.StaffListItems, listIndex, itemsDisplayCount);
            }
            catch (System.Exception ex) { Common.Utils.LogException(this, ex); }
        }
        private void OnNextClick(object sender, EventArgs e)
        {
            try
            {
                // Next goes forward only when the running count shows at least one selection;
                // otherwise it shows the mandatory-recipients alert.
                if (selectedCount > 0)
                {
                    StoringData();
                }
                else
                {
                    var msg = Resources.GetString(Resource.String.mandatoryrecipients);
                    Common.Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.alert), msg);
                }
            }
            catch (System.Exception ex) { Common.Utils.LogException(this, ex); }
        }
        private void StoringData()
        {
            try
            {
                // This checks the flags themselves, so a selectedCount out of step with the list
                // still cannot send an empty recipient list.
                if (staffSelection.StaffListItems.Any(x => x.IsSelected))
                {
                    // The notification summary saved under "summary" is loaded here. Its recipient
                    // fields are replaced below, and it is saved back under the same key.
                    NotificationDetails pushNotificationDetails = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("summary", ""));
                    var selectedStaffs = staffSelection.StaffListItems.Where(x => x.IsSelected).ToList();
                    System.Text.StringBuilder staffIds = new System.Text.StringBuilder();
                    System.Text.StringBuilder staffNames = new System.Text.StringBuilder();
                    // The IDs are joined with "," and the names with ", ". For selected IDs 7 and
                    // 9 named A and B, this gives "7,9" and "A, B".
                    for (var i = 0; i < selectedStaffs.Count; i++)
                    {
                        staffIds.Append(selectedStaffs[i].StaffId);
                        staffNames.Append(selectedStaffs[i].FullName);
                        if (i < selectedStaffs.Count - 1)
                        {
                            staffIds.Append(",");
                            staffNames.Append(", ");
                        }
                    }

                    // A single individual-recipient entry carries the school context and the
                    // comma-joined staff IDs. StudentList is set to null.
                    pushNotificationDetails.NotificationRecipientsIndividualDto = new List<NotificationRecipientsIndividualDto>()
                    {
                        new NotificationRecipientsIndividualDto() {
                            SchoolCode = prefs.GetString(KEY_SCHOOLCODE, ""),
                            SchoolID = prefs.GetString(KEY_SCHOOLID, ""),
                            YearID = prefs.GetString(KEY_YEARID, ""),
                            StudentList = null,
                            StaffList = staffIds.ToString()
                        }
                    };
                    // The other recipient forms are cleared, so the saved summary describes only
                    // the individual staff choice.
                    pushNotificationDetails.NotificationRecipientsAllDto = null;
                    pushNotificationDetails.NotificationRecipientsStudentContactDto = null;
                    {
                        ISharedPreferencesEditor editor = prefs.Edit();
                        editor.PutString("SelectedStaffNames", staffNames.ToString());
                        // SelectedStaffCount stores the server's TotalCount, not the number of
                        // staff selected.
                        editor.PutString("SelectedStaffCount", staffSelection.TotalCount.ToString());
                        string str1 = JsonConvert.SerializeObject(pushNotificationDetails);
                        editor.PutString("summary", str1);
                        editor.PutString("SelectedStaffDetalsList", JsonConvert.SerializeObject(selectedStaffs));
                        // Commit writes the preferences synchronously, so every key is stored
                        // before the summary activity is started.
                        editor.Commit();
                    }
                    // Request code 1204 is matched in OnActivityResult to recognise the summary
                    // screen's reply.
                    StartActivityForResult(typeof(NotifySummaryActivity), 1204);
                }
                else
                {
                    var msg = Resources.GetString(Resource.String.mandatoryrecipients);
                    Common.Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.alert), msg);
                }

            }
            catch (System.Exception ex) { Common.Utils.LogException(this, ex); }
        }
        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // Back handling runs first; Finish then makes sure this screen closes.
                OnBackPressed();
                this.Finish();
            }
            catch (System.Exception ex) { Common.Utils.LogException(this, ex); }
        }
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only a reply from the summary screen that carries extras is forwarded. Any other
            // result leaves this screen open.
            if (requestCode == 1204 && data != null && data.Extras != null)
            {
                Common.Utils.LogDebug("TAG", "individual student");
                // The intent built by SetNotifyResult from the returned data is passed up with Ok,
                // and the screen finishes so the caller receives it.
                SetResult(Result.Ok, SetNotifyResult(data));
                Finish();
            }
        }
    }
}
