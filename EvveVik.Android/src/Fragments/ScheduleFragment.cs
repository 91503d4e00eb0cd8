/*
 * Shows one student's or staff member's timetable as swipeable day tabs, with a popup for picking
 * a rotation and then a day. NewInstance stores the id and the student flag as fragment arguments.
 * OnCreateView reads them and restores the saved day and rotation from UserDetails, using separate
 * student and staff keys. OnViewCreated binds the views and, if the user has the scheduling right,
 * loads the rotation settings and then the schedule. The fields rotationNumber, selectRotation and
 * selectDays are shared by settings loading, popup clicks and tab building. Settings must load
 * before a schedule response is processed, because SetCurrentDay reads selectRotation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using Reusables = EvveVik.Android.Common.Reusables;

namespace EvveVik.Android.Fragments
{
    public class ScheduleFragment : BaseFragment, ScheduleRefresh
    {
        #region Constants

        /// <summary>
        /// Bundle keys for the arguments written by NewInstance and read back in GetArguments;
        /// IS_STUDENT is also passed as an extra to the settings activity.
        /// </summary>
        public const string STUDENTSTAFFID = "studentstaffid";
        /// <summary>
        /// Request code for the settings activity; OnActivityResult reacts only to results carrying
        /// this code.
        /// </summary>
        public const int SCHEDULE_SETTING = 1051;
        /// <summary>
        /// Only the presence of this extra key in the returned intent is checked, not its value.
        /// </summary>
        public const string SCHEDULE_UPDATE = "scheduleUpdate";
        public const string IS_STUDENT = "isStudent";

        #endregion Constants

        #region Variables

        /// <summary>
        /// Holds the rotation list between popup openings; OnActivityResult sets its
        /// ScheduleRotations to null so the next popup fetches again.
        /// </summary>
        private ScheduleSettingViewModel viewModel;
        private TabLayout tabLayout;
        private ViewPager2 viewPager;
        /// <summary>
        /// A new dialog is built on every rotation click; SetDaysSchedule and Days_ItemView_Click
        /// act on the most recent one.
        /// </summary>
        private AlertDialog rotationPopup;
        private TextView SelectedRotation;
        private SchedulePageAdapter Adapter;
        /// <summary>
        /// RotationAdapter and DaysAdapter take turns on the same recyclerView: the popup lists
        /// rotations first, then swaps in the days of the chosen rotation.
        /// </summary>
        private GenericAdapter<ScheduleRotationDto, RotationItemHolder> RotationAdapter;
        private GenericAdapter<ScheduleRotationDto, RotationItemHolder> DaysAdapter;
        private DateTime CurrentDateTime;
        private LinearLayout Progress;
        /// <summary>
        /// Sent as the person id in the schedule request.
        /// </summary>
        private int studentId;
        private bool isStudent;
        private LinearLayout llNodata;
        private View fragmentView;
        private bool isRotation;
        /// <summary>
        /// Day whose tab gets the " *" marker; its Name is matched against tab names and its Id
        /// against rotation day lists.
        /// </summary>
        private ScheduleRotationDto selectDays;
        private ScheduleRotationDto selectRotation;
        /// <summary>
        /// Id of the chosen rotation; 0 means none is stored, which makes GetStudentScheduleSetting
        /// fall back to the first rotation.
        /// </summary>
        private int rotationNumber;
        private RecyclerView recyclerView;
        private int selectedRotationIndex;

        #endregion Variables

        /// <summary>
        /// Values go into Arguments rather than fields so they survive Android recreating the
        /// fragment.
        /// </summary>
        public static ScheduleFragment NewInstance(int studentStaffId, bool isStudent)
        {
            ScheduleFragment scheduleFragment = new ScheduleFragment();
            Bundle bundle = new Bundle();
            bundle.PutInt(STUDENTSTAFFID, studentStaffId);
            bundle.PutBoolean(IS_STUDENT, isStudent);
            scheduleFragment.Arguments = bundle;
            return scheduleFragment;
        }

        #region Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            fragmentView = inflater.Inflate(Resource.Layout.schedule_fragment, container, false);
            try
            {
                // Scoped to this fragment as owner, so the same view model instance is returned
                // while the fragment lives.
                viewModel = new ViewModelProvider(this,
                        new ViewModelProvider
                        .AndroidViewModelFactory(RequireActivity().Application))
                        .Get(Java.Lang.Class.FromType(typeof(ScheduleSettingViewModel))) as ScheduleSettingViewModel;
                // Must run before the branch below; otherwise isStudent is still false and the
                // staff keys would be read.
                GetArguments();

                // Seeds selectDays from the stored preferences; the Id is 0 when nothing was
                // saved, which later selects the "USE DEFAULT" entry.
                selectDays = new ScheduleRotationDto();
                if (isStudent)
                {
                    selectDays.Id = UserDetails.GetItem("studentDayId", 0);
                    selectDays.Name = UserDetails.GetItem("studentDayName");
                    rotationNumber = UserDetails.GetItem("StudentRotationId", 0);
                }
                else
                {
                    selectDays.Id = UserDetails.GetItem("staffDayId", 0);
                    selectDays.Name = UserDetails.GetItem("staffDayName");
                    rotationNumber = UserDetails.GetItem("StaffRotationId", 0);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the inflated view is still returned so the fragment
                // can be shown.
                Common.Utils.LogException(Activity, ex);
            }
            return fragmentView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                CurrentDateTime = DateTime.Today;

                // InitViews binds the fields (Progress, tabLayout, viewPager) that the loading
                // methods use, so it must come before CheckForRights.
                InitViews();
                SetListeners();
                // Not awaited: OnViewCreated returns while settings and schedule load in the
                // background.
                CheckForRights();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        private void InitViews()
        {
            try
            {
                SelectedRotation = fragmentView.FindViewById<TextView>(Resource.Id.tvSelectedRotation);
                tabLayout = fragmentView.FindViewById<TabLayout>(Resource.Id.tabLayout);
                viewPager = fragmentView.FindViewById<ViewPager2>(Resource.Id.viewPager);
                tabLayout.TabRippleColor = null;
                // Tabs stay hidden until a non-empty schedule arrives in ProcessScheduleResponse.
                tabLayout.Visibility = ViewStates.Gone;
                Progress = fragmentView.FindViewById<LinearLayout>(Resource.Id.llProgress);
                llNodata = fragmentView.FindViewById<LinearLayout>(Resource.Id.llNodata);
                llNodata.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Reads the stored day again and decides selectDays. A stored Id of 0 picks the rotation's
        /// first day, which is the "USE DEFAULT" entry inserted by GetStudentScheduleSetting;
        /// otherwise the stored day may be moved forward by the days elapsed. If selectRotation is
        /// null, the exception is caught and logged and selectDays keeps its earlier value.
        /// </summary>
        private void SetCurrentDay()
        {
            try
            {
                int currentDayId;
                string currentDate;

                if (isStudent)
                {
                    currentDayId = UserDetails.GetItem("studentDayId", 0);
                    // The returned names are not used; only the id and the saved date feed the
                    // selection.
                    UserDetails.GetItem("studentDayName");
                    currentDate = UserDetails.GetItem("studentDateTime");
                }
                else
                {
                    currentDayId = UserDetails.GetItem("staffDayId", 0);
                    UserDetails.GetItem("staffDayName");
                    currentDate = UserDetails.GetItem("staffDateTime");
                }

                if (currentDayId == 0)
                {
                    selectDays = selectRotation.ScheduleDays[0];
                }
                else
                {
                    SelectDayDateTimeLogin(currentDate, currentDayId);
                }

                // Flags are only updated for a real day; "USE DEFAULT" has Id 0, so the flags are
                // left as they were.
                if (selectDays != null && selectDays.Id != 0 && selectDays.Name != null)
                {
                    foreach (var day in selectRotation.ScheduleDays)
                    {
                        // Matching is by name, case-sensitive, so the flagged day must have
                        // exactly the stored spelling.
                        if (string.Equals(day.Name, selectDays.Name, StringComparison.InvariantCulture))
                            day.IsSelected = true;
                        else
                            day.IsSelected = false;
                    }
                }

            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Moves the stored day forward by the whole calendar days since it was saved, cycling
        /// through the rotation's real days and skipping the Id 0 "USE DEFAULT" entry. Example:
        /// real days A,B,C,D, stored day C (index 2), saved 3 days ago: setDay = 5, which is past
        /// index 3, so 5 % 4 = 1 selects B. When the save was today, diffDay is 0 and selectDays is
        /// left unchanged.
        /// </summary>
        private void SelectDayDateTimeLogin(string currentDayDateTime, int currentDayId)
        {
            try
            {
                if (!string.IsNullOrEmpty(currentDayDateTime))
                {

                    // The stored date parses as midnight, so Days counts full calendar days since
                    // then. The format must match the one written in Days_ItemView_Click; a
                    // mismatch throws FormatException, which is caught and leaves selectDays as it
                    // was.
                    TimeSpan diff = DateTime.Now - DateTime.ParseExact(currentDayDateTime, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    int diffDay = diff.Days;

                    if (diffDay >= 1)
                    {

                        var daysList = selectRotation.ScheduleDays.Where(x => x.Id != 0).ToList();
                        // If the stored id is not in the list, FindIndex returns -1, so the count
                        // starts one step before the first day.
                        var currentDayIndex = daysList.FindIndex(x => x.Id == currentDayId);
                        var setDay = currentDayIndex + diffDay;

                        if (setDay > daysList.Count - 1)
                        {
                            // Wraps around the rotation; only applied once the index passes the
                            // last day.
                            var remainDay = setDay % daysList.Count;
                            selectDays = daysList[remainDay];
                        }
                        else
                            selectDays = daysList[setDay];
                    }

                }

            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Requests the schedule for the current rotationNumber and person, then hands success to
        /// ProcessScheduleResponse. An unauthorized response goes to the session alert. Any other
        /// failure hides the spinner and offers a retry that hides the pager and calls this method
        /// again. Without a network only a message is shown.
        /// </summary>
        private async Task GetStudentStaffSchedule()
        {
            try
            {
                if (IsInternetAvailable())
                {
                    Progress.Visibility = ViewStates.Visible;
                    // rotationNumber is read at call time, so a rotation picked in the popup takes
                    // effect on the next call.
                    var response = await viewModel.GetStudentStaffSchedule(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), rotationNumber, studentId, isStudent);
                    if (response.IsResponseSuccess)
                        ProcessScheduleResponse(response);
                    else if (response.IsUnauthorized)
                    {
                        Common.Utils.UnAuthorizedAlert(RequireActivity());
                    }
                    else
                    {
                        Progress.Visibility = ViewStates.Gone;
                        Common.Utils.ShowErrorRetryPopup(RequireActivity(), () =>
                        {
                            tabLayout.Visibility = ViewStates.Gone;
                            viewPager.Visibility = ViewStates.Gone;
                            _ = GetStudentStaffSchedule();
                        }, GetString(Resource.String.popup_dialog_retry_message));
                    }
                }
                else
                {
                    Common.Utils.NetworkMessage(RequireActivity());
                }

            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Calls SetCurrentDay first so that selectDays reflects any elapsed days before
        /// SetCurrentDayTab uses its name. An empty list shows the no-data panel. Otherwise a new
        /// page adapter is filled and wired to the tabs, and the pager scrolls to the selected day.
        /// </summary>
        private void ProcessScheduleResponse(BaseEntity<List<StudentSchedule>> response)
        {
            try
            {
                SetCurrentDay();
                Progress.Visibility = ViewStates.Gone;
                if (response.Response.Count == 0)
                {
                    tabLayout.Visibility = ViewStates.Gone;
                    viewPager.Visibility = ViewStates.Gone;
                    llNodata.Visibility = ViewStates.Visible;
                }
                else
                {
                    tabLayout.Visibility = ViewStates.Visible;
                    viewPager.Visibility = ViewStates.Visible;
                    llNodata.Visibility = ViewStates.Gone;

                    // A fresh adapter on each load, so pages from an earlier rotation or day are
                    // not kept.
                    Adapter = new SchedulePageAdapter(ChildFragmentManager, ViewLifecycleOwner.Lifecycle);
                    var selectedDayIndex = SetCurrentDayTab(response.Response);

                    viewPager.Orientation = ViewPager2.OrientationHorizontal;
                    viewPager.Adapter = Adapter;

                    // TabLayoutMediator.Attach fills the tab strip from the pager adapter and
                    // keeps the selected tab and the page position in sync.
                    new TabLayoutMediator(tabLayout, viewPager, new ScheduleTabConfiguration(Adapter.titles)).Attach();
                    Action ScrollAction = () =>
                    {
                        viewPager.SetCurrentItem(selectedDayIndex, true);
                    };
                    // Post queues the scroll on the view's message queue, so it runs after the new
                    // adapter and mediator are set up.
                    viewPager.Post(ScrollAction);
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Returns the pager index of the day to open and adds every named schedule as a tab,
        /// marking the chosen one with " *". "USE DEFAULT" means today's abbreviated weekday in the
        /// current culture (for example "Mon" in English). Items with an empty name are skipped and
        /// not counted, so the index matches tab positions. Example: "Mon", "", "Tue" with target
        /// "Tue" returns 1. With no match the result is 0; with several matches every match is
        /// starred and the last one's index is returned.
        /// </summary>
        private int SetCurrentDayTab(List<StudentSchedule> studentSchedules)
        {
            int index = 0;
            int selectedIndex = 0;
            string currentDayName;

            if (string.Equals(selectDays.Name, "USE DEFAULT", StringComparison.OrdinalIgnoreCase))
            {
                currentDayName = DateTime.Now.ToString("ddd");
            }
            else
            {
                currentDayName = selectDays.Name;
            }

            foreach (var item in studentSchedules)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    if (string.Equals(item.Name, currentDayName, StringComparison.OrdinalIgnoreCase))
                    {
                        item.IsSelected = true;
                        selectedIndex = index;
                        AddTabItem(item.Name + " *", item);
                    }
                    else
                    {
                        item.IsSelected = false;
                        AddTabItem(item.Name, item);
                    }
                    index = index + 1;
                }
            }
            return selectedIndex;
        }

        /// <summary>
        /// Loads the rotations and reconciles them with the stored rotationNumber. Returns true
        /// only on success; CheckForRights then fetches the schedule, and CheckForRotationData
        /// shows either the list or the retry row. Side effects: it sets selectRotation, may reset
        /// rotationNumber, saves the rotation id and updates the rotation label.
        /// </summary>
        public async Task<bool> GetStudentScheduleSetting()
        {
            try
            {
                if (IsInternetAvailable())
                {
                    var response = await viewModel.GetStudentScheduleSetting(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), isStudent);
                    if (response.IsResponseSuccess)
                    {
                        foreach (var item in response.Response.ScheduleRotations)
                        {
                            // Each rotation's day list gets an Id 0 "USE DEFAULT" entry at index
                            // 0; SetCurrentDay, SetDefaultRotation and CheckForDaySelection rely
                            // on it being first.
                            item.ScheduleDays.Insert(0, new ScheduleRotationDto() { Id = 0, Name = "USE DEFAULT" });
                        }
                        viewModel.ScheduleRotations = response.Response.ScheduleRotations;
                        viewModel.CourseLengthNames = response.Response.CourseLengthNames;
                        viewModel.ScheduleSettingSelection = response.Response.ScheduleSettingSelection;

                        if (rotationNumber == 0)
                        {
                            SetDefaultRotation();
                        }
                        else
                        {
                            // A stored rotation that no longer exists among the returned rotations
                            // leads to SetDefaultRotation.
                            selectRotation = viewModel.GetAllSelectedRotation().Where(x => x.Id == rotationNumber).FirstOrDefault();

                            if (selectRotation != null)
                            {
                                rotationNumber = selectRotation.Id;
                                if (isStudent)
                                {
                                    UserDetails.SaveItem("StudentRotationId", rotationNumber);
                                }
                                else
                                {
                                    UserDetails.SaveItem("StaffRotationId", rotationNumber);
                                }
                                selectedRotationIndex = viewModel.GetAllSelectedRotation().FindIndex(x => x.Id == rotationNumber);
                                selectRotation.IsSelected = true;
                                rotationNumber = selectRotation.Id;
                                // Flags the stored day inside this rotation, matched by the Id
                                // that OnCreateView loaded from preferences.
                                var days = selectRotation.ScheduleDays.Where(x => x.Id == selectDays.Id).FirstOrDefault();
                                if (days != null)
                                    days.IsSelected = true;
                            }
                            else
                            {
                                SetDefaultRotation();
                            }
                        }
                        // The label shows the resolved rotation number through a format argument
                        // in the string resource.
                        SelectedRotation.Text = GetString(Resource.String.label_student_schedule_rotation, rotationNumber);
                        return true;
                    }
                    else if (response.IsUnauthorized)
                    {
                        Common.Utils.UnAuthorizedAlert(RequireActivity());
                        return false;
                    }
                    return false;
                }
                else
                {
                    Common.Utils.NetworkMessage(RequireActivity());
                    return false;
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
                return false;
            }
        }

        /// <summary>
        /// Picks the first rotation and its first day ("USE DEFAULT") and saves only the rotation
        /// id. An empty rotation list makes the index throw, which the caller's catch turns into a
        /// false result.
        /// </summary>
        private void SetDefaultRotation()
        {
            rotationNumber = viewModel.GetAllSelectedRotation()[0].Id;
            selectRotation = viewModel.GetAllSelectedRotation()[0];
            selectRotation.IsSelected = true;

            selectDays = viewModel.GetAllSelectedRotation()[0].ScheduleDays[0];
            selectDays.IsSelected = true;
            if (isStudent)
            {
                UserDetails.SaveItem("StudentRotationId", rotationNumber);
            }
            else
            {
                UserDetails.SaveItem("StaffRotationId", rotationNumber);
            }
        }

        /// <summary>
        /// Adds to the tab strip and the page adapter in the same order, so an index from
        /// SetCurrentDayTab points to the same day in both.
        /// </summary>
        private void AddTabItem(string title, StudentSchedule item)
        {
            tabLayout.AddTab(tabLayout.NewTab().SetText(title));
            Adapter.AddItem(title, item);
        }

        private void SetListeners()
        {
            fragmentView.FindViewById<ImageView>(Resource.Id.ivScheduleList).Click += (s, e)
                => GoToSechduleSetting();
            fragmentView.FindViewById<LinearLayout>(Resource.Id.llRotation).Click += Rotation_Click;
        }

        /// <summary>
        /// The result comes back through OnActivityResult with SCHEDULE_SETTING as the request
        /// code.
        /// </summary>
        private void GoToSechduleSetting()
        {
            Intent intent = new Intent(Activity, typeof(ScheduleSettingsActivity));
            intent.PutExtra(IS_STUDENT, isStudent);
            StartActivityForResult(intent, SCHEDULE_SETTING);
        }

        /// <summary>
        /// Opens the rotation picker. The dialog cannot be cancelled by tapping outside it; it
        /// closes through tvClose or after a day is picked.
        /// </summary>
        private void Rotation_Click(object sender, EventArgs e)
        {
            try
            {
                isRotation = true;
                rotationPopup = new AlertDialog.Builder(Context).Create();
                View customView = LayoutInflater.Inflate(Resource.Layout.schedule_rotation, null);
                RotationItem(customView);

                customView.FindViewById<TextView>(Resource.Id.tvClose).Click += (s, t) =>
                {
                    rotationPopup.Dismiss();
                };
                rotationPopup.SetCancelable(false);
                rotationPopup.SetView(customView);
                rotationPopup.Show();
                // Sizing is set after Show so it overrides the dialog's default window size:
                // device width minus 100 pixels wide, and -2 (WRAP_CONTENT) high.
                rotationPopup.Window.SetLayout(Reusables.DeviceWidthPixal - 100, -2);
                rotationPopup.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                rotationPopup.Window.SetGravity(GravityFlags.Center);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Prepares the popup list. Its height is three fifths of the device height, for example
        /// 1200 px on a 2000 px screen. Rotations are fetched only if the view model has none, for
        /// example on first open or after OnActivityResult cleared them; otherwise the list is
        /// shown at once.
        /// </summary>
        private void RotationItem(View view)
        {
            try
            {
                var progress = view.FindViewById<ProgressBar>(Resource.Id.pbLoader);
                progress.Visibility = ViewStates.Gone;
                var llRetry = view.FindViewById<LinearLayout>(Resource.Id.llRetry);
                llRetry.Visibility = ViewStates.Gone;

                recyclerView = view.FindViewById<RecyclerView>(Resource.Id.rvListTypes);
                recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
                recyclerView.LayoutParameters.Height = Reusables.DeviceHeightPixal * 3 / 5;
                // The retry button reruns the same fetch that a missing rotation list triggers
                // below.
                view.FindViewById<TextView>(Resource.Id.btnretry).Click += (s, e) =>
                {
                    llRetry.Visibility = ViewStates.Gone;
                    _ = CheckForRotationData(progress, llRetry);
                };
                if (viewModel.ScheduleRotations == null)
                {
                    _ = CheckForRotationData(progress, llRetry);
                }
                else
                {
                    SetRotationAdapter();
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Shows the popup spinner while the settings load, then either fills the rotation list or
        /// shows the retry row when GetStudentScheduleSetting returns false.
        /// </summary>
        private async Task CheckForRotationData(ProgressBar progress, LinearLayout llRetry)
        {
            try
            {
                progress.Visibility = ViewStates.Visible;
                var response = await GetStudentScheduleSetting();
                if (response)
                {
                    progress.Visibility = ViewStates.Gone;
                    SetRotationAdapter();
                }
                else
                {
                    progress.Visibility = ViewStates.Gone;
                    llRetry.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// The check mark comes from comparing each rotation's Id with rotationNumber, not from
        /// IsSelected. A zero rotationNumber is first set to the first rotation, so one row is
        /// always checked.
        /// </summary>
        private void SetRotationAdapter()
        {
            try
            {
                var rotationList = viewModel.GetAllSelectedRotation();
                if (rotationNumber == 0)
                {
                    rotationNumber = rotationList[0].Id;
                }
                RotationAdapter = new GenericAdapter<ScheduleRotationDto, RotationItemHolder>(rotationList,
              (item, viewHolder, position) =>
              {
                  viewHolder.Name.Text = item.Name;

                  if (rotationNumber == item.Id)
                      viewHolder.SelectedItem.Checked = true;
                  else
                      viewHolder.SelectedItem.Checked = false;

                  // The adapter position is kept in Tag so the shared click handler knows which
                  // row was tapped.
                  viewHolder.ItemView.Tag = position;
                  // Removing before adding keeps recycled holders from collecting duplicate
                  // handlers when they are bound again.
                  viewHolder.ItemView.Click -= Rotation_ItemView_Click;
                  viewHolder.ItemView.Click += Rotation_ItemView_Click;
              }, Resource.Layout.schedule_rotation_item);

                recyclerView.SetAdapter(RotationAdapter);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Changes rotationNumber in memory only and switches the popup to that rotation's days.
        /// The rotation is saved and the label updated only when a day is then picked, so closing
        /// the popup at this point does neither.
        /// </summary>
        private void Rotation_ItemView_Click(object sender, EventArgs args)
        {
            try
            {
                var position = (int)((View)sender).Tag;

                var daysList = RotationAdapter.GetData();
                daysList.ForEach(x => x.IsSelected = false);
                var item = daysList[position];
                item.IsSelected = true;

                rotationNumber = item.Id;

                RotationAdapter.NotifyDataSetChanged();
                SetDaysSchedule();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Clears the flags and marks the day whose Id matches selectDays. If no day matches, for
        /// example after a switch to a rotation without that day, the first entry ("USE DEFAULT")
        /// is marked. A selectDays Id of 0 matches that same entry directly.
        /// </summary>
        private void CheckForDaySelection(List<ScheduleRotationDto> daysList)
        {
            daysList.ForEach(x => x.IsSelected = false);
            var item = daysList.Where(x => x.Id == selectDays.Id).FirstOrDefault();

            if (item != null)
                item.IsSelected = true;
            else
                daysList[0].IsSelected = true;
        }

        /// <summary>
        /// Switches the popup from rotations to days: it swaps the header colours, loads the day
        /// list for rotationNumber and replaces the adapter on the same recycler. Unlike the
        /// rotation list, the check marks here come from IsSelected.
        /// </summary>
        private void SetDaysSchedule()
        {
            try
            {
                //change the "Rotations" textview color by selecting "Days" field in schedule rotation poup screen.
                rotationPopup.FindViewById<TextView>(Resource.Id.tvTitle).SetTextColor(new Color(AndroidX.Core.Content.ContextCompat.GetColor(RequireActivity(), Resource.Color.decent_lightgrey)));

                rotationPopup.FindViewById<TextView>(Resource.Id.tvDays).SetTextColor(new Color(AndroidX.Core.Content.ContextCompat.GetColor(RequireActivity(), Resource.Color.decent_white)));
                var daysList = viewModel.GetScheduleRotationDays(rotationNumber);

                CheckForDaySelection(daysList);

                DaysAdapter = new GenericAdapter<ScheduleRotationDto, RotationItemHolder>(daysList,
              (item, viewHolder, position) =>
              {
                  viewHolder.Name.Text = item.Name;

                  if (item.IsSelected)
                      viewHolder.SelectedItem.Checked = true;
                  else
                      viewHolder.SelectedItem.Checked = false;

                  viewHolder.ItemView.Tag = position;
                  viewHolder.ItemView.Click -= Days_ItemView_Click;
                  viewHolder.ItemView.Click += Days_ItemView_Click;
              }, Resource.Layout.schedule_rotation_item);

                recyclerView.SetAdapter(DaysAdapter);
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Picking a day commits the choice. The rotation, day name, day id and today's date are
        /// saved under the student or staff keys, the popup is closed, and the schedule is
        /// requested again. The date saved here is the starting point for the elapsed-day shift in
        /// SelectDayDateTimeLogin.
        /// </summary>
        private void Days_ItemView_Click(object sender, EventArgs args)
        {
            try
            {
                isRotation = false;
                var position = (int)((View)sender).Tag;

                var daysList = DaysAdapter.GetData();
                foreach (var day in daysList)
                {
                    day.IsSelected = false;
                }
                var item = daysList[position];
                item.IsSelected = true;

                selectDays = item;

                if (isStudent)
                {
                    UserDetails.SaveItem("StudentRotationId", rotationNumber);
                    UserDetails.SaveItem("studentDayName", item.Name);
                    UserDetails.SaveItem("studentDayId", item.Id);
                    // The invariant MM/dd/yyyy format must match the ParseExact call in
                    // SelectDayDateTimeLogin.
                    UserDetails.SaveItem("studentDateTime", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                }
                else
                {
                    UserDetails.SaveItem("StaffRotationId", rotationNumber);
                    UserDetails.SaveItem("staffDayName", item.Name);
                    UserDetails.SaveItem("staffDayId", item.Id);
                    UserDetails.SaveItem("staffDateTime", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                }

                SelectedRotation.Text = GetString(Resource.String.label_student_schedule_rotation, rotationNumber);
                DaysAdapter.NotifyDataSetChanged();
                rotationPopup.Dismiss();
                // The pager is hidden until ProcessScheduleResponse shows it again with the new
                // data.
                tabLayout.Visibility = ViewStates.Gone;
                viewPager.Visibility = ViewStates.Gone;
                _ = GetStudentStaffSchedule();
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Without the "scheduling" right, every schedule control is hidden and no request is made.
        /// Otherwise the schedule is fetched only after the settings succeed, because processing
        /// the schedule reads the selectRotation that the settings step sets.
        /// </summary>
        private async Task CheckForRights()
        {
            try
            {
                if (!UserDetails.HasRights("scheduling"))
                {
                    fragmentView.FindViewById<LinearLayout>(Resource.Id.llNoRights).Visibility = ViewStates.Visible;
                    fragmentView.FindViewById<ViewPager2>(Resource.Id.viewPager).Visibility = ViewStates.Gone;
                    Progress.Visibility = ViewStates.Gone;
                    fragmentView.FindViewById<ImageView>(Resource.Id.ivScheduleList).Visibility = ViewStates.Gone;
                    fragmentView.FindViewById<LinearLayout>(Resource.Id.llRotation).Visibility = ViewStates.Gone;
                    fragmentView.FindViewById<TabLayout>(Resource.Id.tabLayout).Visibility = ViewStates.Gone;
                }
                else
                {
                    if (await GetStudentScheduleSetting())
                    {
                        await GetStudentStaffSchedule();
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Copies the id and the student flag from the bundle into fields. When Arguments is null
        /// they stay 0 and false, which selects the staff keys.
        /// </summary>
        private void GetArguments()
        {
            try
            {
                if (Arguments != null)
                {
                    studentId = Arguments.GetInt(STUDENTSTAFFID);
                    isStudent = Arguments.GetBoolean(IS_STUDENT);

                    Common.Utils.LogDebug("UserGuID", UserDetails.GetUserGuid() ?? "");
                    Common.Utils.LogDebug("SchoolId", UserDetails.GetSchoolCode() ?? "");
                    Common.Utils.LogDebug("Id", studentId.ToString() ?? "");
                    Common.Utils.LogDebug(IS_STUDENT, isStudent.ToString() ?? "");
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Reloads the schedule with the current rotation and day without fetching the settings
        /// again. tabLayout and viewPager must already be bound by InitViews.
        /// </summary>
        public void Refresh(bool val)
        {
            tabLayout.Visibility = ViewStates.Gone;
            viewPager.Visibility = ViewStates.Gone;
            _ = GetStudentStaffSchedule();
        }

        #endregion Methods

        #region Overrides

        /// <summary>
        /// Acts only on SCHEDULE_SETTING results that carry the SCHEDULE_UPDATE extra; resultCode
        /// is not checked. Clearing ScheduleRotations makes the next popup fetch again, and
        /// CheckForRights reloads the settings and then the schedule without being awaited.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            //To refresh the rotation Number and schedule item after changing setting from ScheduleSettings screen.
            try
            {
                base.OnActivityResult(requestCode, resultCode, data);

                if (requestCode == SCHEDULE_SETTING && data != null && data.Extras != null &&
                    data.Extras.ContainsKey(SCHEDULE_UPDATE))
                {
                    viewModel.ScheduleRotations = null;
                    tabLayout.Visibility = ViewStates.Gone;
                    viewPager.Visibility = ViewStates.Gone;
                    CheckForRights();
                }
            }
            catch (Exception ex)
            {
                Common.Utils.LogException(RequireActivity(), ex);
            }
        }

        #endregion Overrides
    }
}
