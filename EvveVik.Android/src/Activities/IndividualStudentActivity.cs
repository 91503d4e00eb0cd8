/*
 * Lets the user pick the students who will receive a notification, grade by grade, and saves that
 * choice for the next screen. On create it loads the grade levels from the notify service into a
 * list of StudentsByGradeLevel rows, one per grade. That list backs the expandable adapter and is
 * the state every handler here reads and changes. Tapping a grade collapses any other open grade,
 * expands the tapped one, loads its students on first open, and then requests ever larger pages to
 * fill in photos. Tapping a student toggles it and updates the grade's counters, and Next turns
 * the selection into recipient DTOs and display names in shared preferences before opening the
 * contact step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;
using Facebook.Shimmer;
using Newtonsoft.Json;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// Portrait-only screen. It passes the next step's result back to its own caller through
    /// SetResult in OnActivityResult.
    /// </summary>
    [Activity(Label = "Individual Students", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class IndividualStudentActivity : BaseActivity
    {
        /// <summary>
        /// Loading placeholder. Only a successful grade-level response hides it.
        /// </summary>
        ShimmerFrameLayout shimmer_view_container;
        ExpandableListView listView;
        /// <summary>
        /// One entry per grade, in the order the service returned them, so an adapter group
        /// position indexes straight into it. It stays null until the first successful grade
        /// response, which is why StoringData checks for null.
        /// </summary>
        List<StudentsByGradeLevel> studentsByGradeLevelList;
        /// <summary>
        /// Wraps the same list object the handlers change, so every change must be followed by
        /// NotifyDataSetChanged before it shows.
        /// </summary>
        StudentsExpandableAdapter adapter;
        /// <summary>
        /// Supplies the year id, school code, school id and user guid for requests, and holds the
        /// summary JSON that StoringData reads and rewrites.
        /// </summary>
        ISharedPreferences prefs;
        LinearLayout ll_studentList;
        LinearLayout ll_errorLayout;
        /// <summary>
        /// Amount added to the page size on each photo request, so a grade's pages grow 10, 20, 30
        /// and so on.
        /// </summary>
        readonly int itemsDisplayCount = 10;
        /// <summary>
        /// Starts the shimmer before the connectivity check so the placeholder shows while grades
        /// load. When offline, it swaps the list for the error layout and offers no retry here.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_students);

                // Must be assigned before GetGradeLevel runs, because that method reads the year
                // id and school code from it.
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

                ImageView ivCancel = FindViewById<ImageView>(Resource.Id.imgCancel);
                TextView tvNext = FindViewById<TextView>(Resource.Id.txtNext);
                tvNext.Click += OnNextClick;
                ivCancel.Click += OnCancelClick;
                ll_studentList = FindViewById<LinearLayout>(Resource.Id.students_layout);
                ll_errorLayout = FindViewById<LinearLayout>(Resource.Id.errorLayout);
                shimmer_view_container = FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_view_container);
                shimmer_view_container.StartShimmer();
                shimmer_view_container.Visibility = ViewStates.Visible;
                listView = FindViewById<ExpandableListView>(Resource.Id.expand_list);
                // Removes the default group and child arrows and the row dividers.
                listView.SetGroupIndicator(null);
                listView.SetChildIndicator(null);
                listView.Divider = null;
                if (Utils.IsConnected(this))
                {
                    // The returned task is not awaited, so OnCreate returns while the request is
                    // still running, and the list is filled when the task resumes.
                    GetGradeLevel();
                }
                else
                {
                    Utils.NetworkMessage(this);
                    ll_studentList.Visibility = ViewStates.Gone;
                    ll_errorLayout.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        #region Get Grade Level
        /// <summary>
        /// Fetches the grades for the stored year and school and rebuilds the list from scratch.
        /// Each grade starts collapsed, unselected and with TotalRowCount 0, which
        /// ListView_GroupClick reads as "students not loaded yet".
        /// </summary>
        private async Task GetGradeLevel()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<List<GradeLevelResponse>> getGradeLevel = await
                  NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.Notification)
                  .GetGradeLevel(Convert.ToInt32(prefs.GetString(KEY_YEARID, "")), prefs.GetString(KEY_SCHOOLCODE, ""));

                    // Only this success branch attaches the adapter and hides the shimmer. On
                    // failure an alert is shown and the placeholder stays.
                    if (getGradeLevel.IsResponseSuccess)
                    {
                        studentsByGradeLevelList = new List<StudentsByGradeLevel>();

                        // A null response still leads to an empty adapter below, so the list
                        // renders empty next to the alert.
                        if (getGradeLevel.Response != null)
                        {
                            foreach (var gradeLevel in getGradeLevel.Response)
                            {
                                StudentsByGradeLevel item = new StudentsByGradeLevel();
                                item.ID = gradeLevel.ID;
                                item.GradeName = gradeLevel.Name;
                                item.IsExpanded = false;
                                item.SelectedCount = 0;
                                item.IsAllSelected = false;
                                item.TotalRowCount = 0;
                                item.StudentDetails = new List<StudentDetails>();
                                item.PageIndex = 0;
                                // A PageSize of -1 marks a grade that has never been requested.
                                // GetStudentByGrades overwrites it with the size it actually used.
                                item.PageSize = -1;
                                studentsByGradeLevelList.Add(item);
                            }
                        }
                        else
                            Utils.AlertMessage(this, Resources.GetString(Resource.String.no_grade_level));

                        adapter = new StudentsExpandableAdapter(this, studentsByGradeLevelList);
                        listView.SetAdapter(adapter);
                        // Removing each handler before adding it keeps exactly one subscription if
                        // this method runs more than once.
                        listView.ChildClick -= ListView_ChildClick;
                        listView.ChildClick += ListView_ChildClick;
                        listView.GroupClick -= ListView_GroupClick;
                        listView.GroupClick += ListView_GroupClick;
                        shimmer_view_container.Visibility = ViewStates.Gone;
                        if (shimmer_view_container.IsShimmerStarted)
                            shimmer_view_container.StopShimmer();
                    }
                    else
                    {

                        // Unauthorized responses get their own alert. Any other failure shows the
                        // service's message.
                        if (getGradeLevel.IsUnauthorized)
                        {
                            Utils.UnAuthorizedAlert(this);
                        }
                        else
                            Utils.ServiceResponseAlert(this, getGradeLevel.ResponseMessage);
                    }
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        #endregion
        #region Get Students by Grades
        /// <summary>
        /// Toggles one student and keeps the grade's SelectedCount, IsAllSelected and
        /// GradeSelectionState in step with TotalRowCount. For a grade of 3, selecting one at a
        /// time gives the counts 1 and 2 as SelectedIndividual and then 3 as SelectedAll. A
        /// one-student grade goes straight to SelectedAll.
        /// </summary>
        private void ListView_ChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            try
            {
                // This is a reference to the list entry, so changes made through it update the
                // grade the adapter shows.
                var listSelectedItem = studentsByGradeLevelList[e.GroupPosition];
                if (!studentsByGradeLevelList[e.GroupPosition].StudentDetails[e.ChildPosition].IsSelected)
                {
                    studentsByGradeLevelList[e.GroupPosition].StudentDetails[e.ChildPosition].IsSelected = true;
                    // The first selection in a grade with a single student completes the grade.
                    if (listSelectedItem.SelectedCount == 0 && listSelectedItem.TotalRowCount == 1)
                    {
                        listSelectedItem.IsAllSelected = true;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.SelectedAll;
                        listSelectedItem.SelectedCount += 1;
                    }
                    else if (listSelectedItem.SelectedCount == 0)
                    {
                        listSelectedItem.IsAllSelected = false;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.SelectedIndividual;
                        listSelectedItem.SelectedCount += 1;
                    }
                    else if (listSelectedItem.SelectedCount > 0 && listSelectedItem.SelectedCount == listSelectedItem.TotalRowCount - 1)
                    {
                        listSelectedItem.IsAllSelected = true;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.SelectedAll;
                        listSelectedItem.SelectedCount += 1;
                    }
                    else if (listSelectedItem.SelectedCount != listSelectedItem.TotalRowCount - 1)
                    {
                        listSelectedItem.IsAllSelected = false;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.SelectedIndividual;
                        listSelectedItem.SelectedCount += 1;
                    }
                }
                else
                {
                    studentsByGradeLevelList[e.GroupPosition].StudentDetails[e.ChildPosition].IsSelected = false;
                    // The only selected student in a fully selected grade was cleared, so the
                    // grade resets to Deselected with a count of 0.
                    if (listSelectedItem.IsAllSelected && listSelectedItem.SelectedCount == 1)
                    {
                        listSelectedItem.IsAllSelected = false;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.Deselected;
                        listSelectedItem.SelectedCount = 0;
                    }
                    else if (listSelectedItem.IsAllSelected)
                    {
                        listSelectedItem.IsAllSelected = false;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.SelectedIndividual;
                        listSelectedItem.SelectedCount -= 1;
                    }
                    else if (listSelectedItem.SelectedCount == 1)
                    {
                        listSelectedItem.IsAllSelected = false;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.Deselected;
                        listSelectedItem.SelectedCount = 0;
                    }
                    else if (listSelectedItem.SelectedCount > 0 && listSelectedItem.SelectedCount != listSelectedItem.TotalRowCount)
                    {
                        listSelectedItem.IsAllSelected = false;
                        listSelectedItem.GradeSelectionState = GradeLevelEnum.SelectedIndividual;
                        listSelectedItem.SelectedCount -= 1;
                    }
                }
                // Redraws the rows so the check marks and the grade state match the new values.
                adapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Keeps at most one grade open at a time. It finds the open grade and collapses it if it
        /// is not the tapped one, zeroing its RowCountForStudentList. Tapping the open grade
        /// toggles it. A grade with TotalRowCount 0 is expanded and fetched. A grade already loaded
        /// is reopened from its cached students, and its photo paging resumes.
        /// </summary>
        private void ListView_GroupClick(object sender, ExpandableListView.GroupClickEventArgs e)
        {
            try
            {
                // Gives -1 when no grade is open, which fails the result >= 0 test, so nothing is
                // collapsed.
                int result = studentsByGradeLevelList.FindIndex(x => x.IsExpanded == true);
                if (result != e.GroupPosition && result >= 0)
                {
                    studentsByGradeLevelList[result].IsExpanded = false;
                    studentsByGradeLevelList[result].RowCountForStudentList = 0;
                    listView.CollapseGroup(result);
                }
                // GetStudentByGrades sets NoStudentsInGrade when the service reports zero
                // students. Such grades ignore taps, apart from the collapse of the other grade
                // done above.
                if (!studentsByGradeLevelList[e.GroupPosition].NoStudentsInGrade)
                {
                    // A match means the tapped grade is the one currently open.
                    if (result == e.GroupPosition)
                    {
                        if (studentsByGradeLevelList[e.GroupPosition].IsExpanded)
                        {
                            studentsByGradeLevelList[e.GroupPosition].IsExpanded = false;
                            listView.CollapseGroup(e.GroupPosition);
                        }
                        else
                        {
                            studentsByGradeLevelList[e.GroupPosition].IsExpanded = true;
                            listView.ExpandGroup(e.GroupPosition);
                        }
                    }

                    else if (studentsByGradeLevelList[e.GroupPosition].TotalRowCount == 0)
                    {
                        // Expands the group before the request so it opens at once.
                        // GetStudentByGrades fills in the children when its response arrives.
                        studentsByGradeLevelList[e.GroupPosition].IsExpanded = true;
                        adapter.NotifyDataSetChanged();
                        listView.ExpandGroup(e.GroupPosition);

                        if (Utils.IsConnected(this))
                        {
                            // The first load asks for page index 0 and page size 0. It is not
                            // awaited, and its success path starts the photo paging at size 10.
                            GetStudentByGrades(studentsByGradeLevelList[e.GroupPosition].ID,
                                        0, 0, e.GroupPosition);
                        }
                        else
                        {
                            Utils.NetworkMessage(this);
                        }
                    }

                    else
                    {
                        // RowCountForStudentList was zeroed when the grade was last collapsed, so
                        // it is restored from TotalRowCount before the group reopens.
                        studentsByGradeLevelList[e.GroupPosition].IsExpanded = true;
                        studentsByGradeLevelList[e.GroupPosition].RowCountForStudentList =
                            studentsByGradeLevelList[e.GroupPosition].TotalRowCount;
                        adapter.NotifyDataSetChanged();
                        listView.ExpandGroup(e.GroupPosition);

                        // Resumes photo paging from the stored PageSize plus 10. For example, a
                        // grade collapsed after its size-20 page reopens by requesting size 30.
                        if (studentsByGradeLevelList[e.GroupPosition].PageIndex <= studentsByGradeLevelList[e.GroupPosition].TotalRowCount && studentsByGradeLevelList[e.GroupPosition].IsExpanded)
                        {
                            GetStudentPhoto(studentsByGradeLevelList[e.GroupPosition].ID, studentsByGradeLevelList[e.GroupPosition].PageIndex, studentsByGradeLevelList[e.GroupPosition].PageSize + itemsDisplayCount, e.GroupPosition);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// First load of a grade's students. It reads only the first response element, records the
        /// total and the page used, and replaces StudentDetails. Each student gets the photo from
        /// the first StudentListItems entry with the same StudentId, or null when there is none.
        /// Students start selected when the grade is already SelectedAll.
        /// </summary>
        private async Task GetStudentByGrades(int gradeLevelID, int pageIndex, int pageSize, int sectionToReload)
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<List<StudentByGradeResponse>> studentByGrades = await
                    NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.Notification)
                    .GetStudentByGrades(gradeLevelID, pageIndex, pageSize,
                    prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""));
                    if (studentByGrades.IsResponseSuccess)
                    {
                        // Expects at least one element in a successful response. All fields below
                        // come from this single element.
                        StudentByGradeResponse result = studentByGrades.Response[0];
                        studentsByGradeLevelList[sectionToReload].TotalRowCount = result.TotalCount;
                        studentsByGradeLevelList[sectionToReload].PageIndex = pageIndex;
                        studentsByGradeLevelList[sectionToReload].PageSize = pageSize;
                        // Sizes the visible child count to the reported total.
                        studentsByGradeLevelList[sectionToReload].RowCountForStudentList = result.TotalCount;
                        studentsByGradeLevelList[sectionToReload].StudentDetails = new List<StudentDetails>();
                        foreach (var item in result.StudentDetails)
                        {
                            byte[] photo = null;
                            var photoData = result.StudentListItems.Where(x => x.StudentId == item.StudentId).ToList();
                            if (photoData != null)
                            {
                                if (photoData.Count > 0)
                                {
                                    photo = photoData[0].Photo;
                                }
                            }
                            // The last argument pre-selects the student when the whole grade was
                            // already marked SelectedAll.
                            studentsByGradeLevelList[sectionToReload].StudentDetails.Add(new
                            StudentDetails(item.StudentId, item.FullName, item.FirstName, item.LastName, photo, studentsByGradeLevelList[sectionToReload].GradeSelectionState == GradeLevelEnum.SelectedAll));

                        }

                        // Brings SelectedCount up to the total for a fully selected grade, so the
                        // counting in ListView_ChildClick starts from the right value.
                        if (studentsByGradeLevelList[sectionToReload].IsAllSelected || studentsByGradeLevelList[sectionToReload].GradeSelectionState == GradeLevelEnum.SelectedAll)
                            studentsByGradeLevelList[sectionToReload].SelectedCount = result.TotalCount;

                        // A grade with zero students is flagged, reset to Deselected and
                        // collapsed, and later taps on it are ignored in ListView_GroupClick.
                        studentsByGradeLevelList[sectionToReload].NoStudentsInGrade = result.TotalCount == 0;
                        if (studentsByGradeLevelList[sectionToReload].NoStudentsInGrade)
                        {
                            studentsByGradeLevelList[sectionToReload].GradeSelectionState = GradeLevelEnum.Deselected;
                            studentsByGradeLevelList[sectionToReload].IsExpanded = false;
                            studentsByGradeLevelList[sectionToReload].RowCountForStudentList = 0;
                            listView.CollapseGroup(sectionToReload);
                        }
                        else
                        {
                            // Redraws only while the grade is still open. The user may have
                            // collapsed it while the request was running.
                            if (studentsByGradeLevelList[sectionToReload].IsExpanded)
                            {
                                adapter.NotifyDataSetChanged();
                            }
                            // PageIndex was just set to 0 here, so this mainly checks that the
                            // grade is still open. Photo paging then starts at pageSize + 10,
                            // which is 10 on a first load.
                            if (studentsByGradeLevelList[sectionToReload].PageIndex <= studentsByGradeLevelList[sectionToReload].TotalRowCount && studentsByGradeLevelList[sectionToReload].IsExpanded)
                            {
                                GetStudentPhoto(gradeLevelID, studentsByGradeLevelList[sectionToReload].PageIndex, pageSize + itemsDisplayCount, sectionToReload);
                            }
                        }
                    }
                    else
                    {
                        if (studentByGrades.IsUnauthorized)
                        {
                            Utils.UnAuthorizedAlert(this);
                        }
                        else
                            Utils.ServiceResponseAlert(this, studentByGrades.ResponseMessage);
                    }
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        /// <summary>
        /// Requests the grade again with a growing page size and copies each returned photo onto
        /// the already-loaded student with the same StudentId; it calls itself again until the
        /// grade is collapsed or the page size reaches the total.
        /// </summary>
        public async Task GetStudentPhoto(int gradeLevelID, int pageIndex, int pageSize, int sectionToReload)
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    BaseEntity<List<StudentByGradeResponse>> studentByGrades = await
                        NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.Notification)
                        .GetStudentByGrades(gradeLevelID, pageIndex, pageSize, prefs.GetString(KEY_SCHOOLCODE, ""), prefs.GetString(KEY_USERGUID, ""));
                    if (studentByGrades.IsResponseSuccess)
                    {
                        StudentByGradeResponse result = studentByGrades.Response[0];
                        // Saves the page used so that reopening the grade in ListView_GroupClick
                        // continues from this size.
                        studentsByGradeLevelList[sectionToReload].PageIndex = pageIndex;
                        studentsByGradeLevelList[sectionToReload].PageSize = pageSize;
                        // Photos go only to students already in StudentDetails. Returned items
                        // with no matching StudentId are skipped.
                        foreach (var item in result.StudentListItems)
                        {

                            var photoData = studentsByGradeLevelList[sectionToReload].StudentDetails
                                            .Where(x => x.StudentId == item.StudentId).ToList();
                            if (photoData != null)
                            {
                                if (photoData.Count > 0)
                                {
                                    photoData[0].Photo = item.Photo;
                                }
                            }
                        }
                        // Redraws after each page so photos appear as they arrive.
                        adapter.NotifyDataSetChanged();

                        // The recursion ends when the group is collapsed or the growing page size
                        // covers TotalRowCount, as the staff photo loader does.
                        if (studentsByGradeLevelList[sectionToReload].PageSize <
                   studentsByGradeLevelList[sectionToReload].TotalRowCount
                   && studentsByGradeLevelList[sectionToReload].IsExpanded)
                        {
                            // Not awaited, so each page starts the next one. With a total of 25,
                            // the sizes run 10, 20 and 30, and the chain stops after 30 because 30
                            // is not less than 25.
                            GetStudentPhoto(gradeLevelID, studentsByGradeLevelList[sectionToReload].PageIndex,
                                                             pageSize + itemsDisplayCount, sectionToReload);

                        }
                    }
                    else
                    {
                        // A failed page shows an alert and ends the photo chain for this grade.
                        if (studentByGrades.IsUnauthorized)
                        {
                            Utils.UnAuthorizedAlert(this);
                        }
                        else
                            Utils.ServiceResponseAlert(this, studentByGrades.ResponseMessage);
                    }
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            catch (System.Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        #endregion
        /// <summary>
        /// Next button. All of the work happens in StoringData.
        /// </summary>
        private void OnNextClick(object sender, EventArgs e)
        {
            StoringData();
        }
        #region Storing Selecte Data
        /// <summary>
        /// Requires at least one grade not in the Deselected state. It reads the stored
        /// notification summary and fills in its recipients. A SelectedAll grade with loaded
        /// students contributes every loaded student id. A SelectedAll grade whose students were
        /// never loaded contributes its grade id and the text "All Students". Individually selected
        /// grades contribute only their selected students.
        /// </summary>
        private void StoringData()
        {
            try
            {
                if (studentsByGradeLevelList != null && !studentsByGradeLevelList.All(x => x.GradeSelectionState == GradeLevelEnum.Deselected))
                {
                    NotificationDetails notification = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("summary", ""));
                    StringBuilder difIDsBuilder = new StringBuilder();
                    StringBuilder certainIDsBuilder = new StringBuilder();
                    StringBuilder displayNamesBuilder = new StringBuilder();
                    // A filtered copy of the grades. It drives the loops and is also saved as JSON
                    // further down.
                    List<StudentsByGradeLevel> selectedGradeAndStudents = new List<StudentsByGradeLevel>(studentsByGradeLevelList.Where(x => x.GradeSelectionState != GradeLevelEnum.Deselected));
                    for (int i = 0; i < selectedGradeAndStudents.Count; i++)
                    {
                        // Fully selected grades go down the per-student or whole-grade path,
                        // depending on whether their students were loaded.
                        if (selectedGradeAndStudents[i].GradeSelectionState == GradeLevelEnum.SelectedAll)
                        {
                            if (selectedGradeAndStudents[i].TotalRowCount != 0)
                            {

                                for (int j = 0; j < selectedGradeAndStudents[i].StudentDetails.Count; j++)
                                {

                                    certainIDsBuilder.Append(selectedGradeAndStudents[i].StudentDetails[j].StudentId);
                                    // The grade name goes before the first student only, which
                                    // gives text like "Grade: Last First, Last First, " before the
                                    // final trim.
                                    if (j == 0)
                                    {
                                        displayNamesBuilder.Append(selectedGradeAndStudents[i].GradeName);
                                        displayNamesBuilder.Append(": ");
                                    }
                                    displayNamesBuilder.Append(selectedGradeAndStudents[i].StudentDetails[j].LastName);
                                    displayNamesBuilder.Append(" ");
                                    displayNamesBuilder.Append(selectedGradeAndStudents[i].StudentDetails[j].FirstName);
                                    certainIDsBuilder.Append(",");
                                    displayNamesBuilder.Append(", ");
                                }
                            }
                            else
                            {
                                // Students never loaded, so the grade itself is the recipient and
                                // its id joins the comma-separated GradeLevelIDs.
                                difIDsBuilder.Append(selectedGradeAndStudents[i].ID);
                                displayNamesBuilder.Append(selectedGradeAndStudents[i].GradeName);
                                displayNamesBuilder.Append(": ");
                                displayNamesBuilder.Append("All Students");
                                difIDsBuilder.Append(",");
                                displayNamesBuilder.Append(", ");

                            }
                        }
                        else
                        {
                            // Individually chosen grades contribute only the students marked
                            // IsSelected, in list order.
                            var selectedStudents = new List<StudentDetails>(selectedGradeAndStudents[i].StudentDetails.Where(x => x.IsSelected));
                            for (int j = 0; j < selectedStudents.Count; j++)
                            {
                                certainIDsBuilder.Append(selectedStudents[j].StudentId);
                                if (j == 0)
                                {
                                    displayNamesBuilder.Append(selectedGradeAndStudents[i].GradeName);
                                    displayNamesBuilder.Append(": ");
                                }
                                displayNamesBuilder.Append(selectedStudents[j].LastName);
                                displayNamesBuilder.Append(" ");
                                displayNamesBuilder.Append(selectedStudents[j].FirstName);
                                certainIDsBuilder.Append(",");
                                displayNamesBuilder.Append(", ");
                            }
                        }
                    }
                    // With no whole-grade picks, the all-recipients DTO is set to null, so a value
                    // from an earlier save does not linger in the summary.
                    if (difIDsBuilder.Length != 0)
                    {
                        difIDsBuilder.Length--;   //at last remove comma
                        // One DTO carries every whole-grade id. AllGradeLevels and AllStaff stay
                        // false because only the listed grades are meant.
                        notification.NotificationRecipientsAllDto = new List<NotificationRecipientsAllDto>() { new NotificationRecipientsAllDto() { SchoolCode = prefs.GetString(KEY_SCHOOLCODE, ""), SchoolID = prefs.GetString(KEY_SCHOOLID, ""), YearID = prefs.GetString(KEY_YEARID, ""), AllGradeLevels = false, AllStaff = false, GradeLevelIDs = difIDsBuilder.ToString() } };
                    }
                    else
                    {
                        notification.NotificationRecipientsAllDto = null;
                    }
                    // Student ids collected from both fully and individually selected grades are
                    // sent as one comma-separated StudentList, with StaffList left null.
                    if (certainIDsBuilder.Length != 0)
                    {
                        certainIDsBuilder.Length--;   //at last remove comma
                        notification.NotificationRecipientsIndividualDto = new List<NotificationRecipientsIndividualDto>() { new NotificationRecipientsIndividualDto() { SchoolCode = prefs.GetString(KEY_SCHOOLCODE, ""), SchoolID = prefs.GetString(KEY_SCHOOLID, ""), YearID = prefs.GetString(KEY_YEARID, ""), StudentList = certainIDsBuilder.ToString(), StaffList = null } };
                    }
                    else
                    {
                        notification.NotificationRecipientsIndividualDto = null;
                    }
                    var editor = prefs.Edit();
                    if (displayNamesBuilder.Length != 0)
                    {
                        // The separator here is ", ", so two characters are removed. If nothing
                        // was appended, the previously saved SelectedStudentsNames value is left
                        // unchanged.
                        displayNamesBuilder.Length -= 2;   //at last remove comma                  
                        editor.PutString("SelectedStudentsNames", displayNamesBuilder.ToString());
                    }
                    string jsonSummaryData = JsonConvert.SerializeObject(notification);
                    editor.PutString("summary", jsonSummaryData);
                    // Saves the full selected grade objects, including each StudentDetails list
                    // and any loaded photos.
                    editor.PutString("SelectedStudentsDetalsList", JsonConvert.SerializeObject(selectedGradeAndStudents));
                    // Commit writes synchronously, so the values are in place before the next
                    // activity starts and reads them.
                    editor.Commit();

                    // This request code is the one OnActivityResult matches to pass the result
                    // back.
                    StartActivityForResult(typeof(ContactAndRelationActivity), (int)NavigationModeEnum.Next);

                }
                else
                {
                    // Shown when no grade or student is selected, and also when the grade list
                    // never loaded.
                    string error = this.Resources.GetString(Resource.String.select_grade_level);
                    Utils.AlertMessageWithTitle(this, this.Resources.GetString(Resource.String.oops), error);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        #endregion

        /// <summary>
        /// Goes back and then finishes the activity so it is removed even when the back handling
        /// does not close it.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                OnBackPressed();
                Finish();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// When the contact step returns data with extras, the result is wrapped by
        /// SetNotifyResult, returned as Ok, and this screen closes. The resultCode is not checked.
        /// Without data the screen stays open, so the user can change the selection.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == (int)NavigationModeEnum.Next)
            {
                if (data != null && data.Extras != null)
                {
                    Utils.LogDebug("TAG", "individual student");
                    SetResult(Result.Ok, SetNotifyResult(data));
                    this.Finish();
                }
            }
        }
    }
}
