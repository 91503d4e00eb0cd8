/*
 * Shows the grade levels a notification can be sent to and records which ones the user picks.
 * OnCreate reads a shared-preferences flag that chooses between two requests: a district request
 * built from the stored school list, or a single-school request by year and school code.
 * GetGradesData fetches the grades, and ProcessGradeData turns them into GradesContent, binds the
 * adapter and swaps the shimmer placeholder for the list. GradesContent and the running gradeCount
 * are shared state: the all/none toggle, row clicks and the adapter callback all change both, and
 * the header text and toggle icon are redrawn from gradeCount. Next writes the chosen grades into
 * the stored "summary" JSON and opens ContactAndRelationActivity, whose result is passed back to
 * this activity's caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using Facebook.Shimmer;

using Newtonsoft.Json;

using EvveVik.Android.Adapters;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;

namespace EvveVik.Android.Activities
{
/// <summary>
/// Portrait-only screen. It hands itself to GradesListAdapter both as the context and as a later
/// argument, and grade_selection_click is its public IGradeSelection member.
/// </summary>
[Activity(Label = "GradeLevel", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GradeLevelActivity : BaseActivity, IGradeSelection
    {

        #region Instances

        private TextView grades_Active;
        /// <summary>
        /// Its Tag holds "all", "few" or "unselected", and OnGradeOption reads that string to
        /// decide which way the toggle goes.
        /// </summary>
        private ImageView grades_Option;
        /// <summary>
        /// One entry per grade from the last successful response, in response order. Adapter
        /// positions index straight into this list.
        /// </summary>
        private List<GradesListData> GradesContent;
        /// <summary>
        /// Number of entries with IsSelected true. It is kept by increments and decrements rather
        /// than recounted, so it must change with every flag flip; the header text and the Next
        /// check both read it.
        /// </summary>
        int gradeCount;
        ISharedPreferences prefs;
        GradesListAdapter adapter;
        ShimmerFrameLayout mShimmerViewContainer;
        RecyclerView recyclerView;
        /// <summary>
        /// Stays false unless the preference is stored, which selects the single-school request and
        /// recipient shape.
        /// </summary>
        bool isDistrictNotify;
        LinearLayout ll_errorLayout, ll_fieldList; 
        BaseEntity<List<GradeLevelResponse>> gradeLevelResponse;

        #endregion Instances

        #region Code

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.GradeLevelLayout);

                // Private preferences that hold the district flag, school code, school id, year
                // id, the selected school list and the "summary" JSON read and rewritten here.
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

                FindViewById<ImageView>(Resource.Id.grades_Cancel).Click += OnCancelClick;
                FindViewById<TextView>(Resource.Id.grades_Next).Click += OnNextClick;

                grades_Active = FindViewById<TextView>(Resource.Id.grades_Active);
                grades_Option = FindViewById<ImageView>(Resource.Id.grades_Option);
                grades_Option.Click += OnGradeOption;

                recyclerView = FindViewById<RecyclerView>(Resource.Id.recylerview_Grades);
                // The list stays hidden and the shimmer runs until ProcessGradeData has grades to
                // show.
                recyclerView.Visibility = ViewStates.Gone;
                RecyclerView.LayoutManager mLayoutManager = new LinearLayoutManager(this);
                recyclerView.SetLayoutManager(mLayoutManager);

                ll_errorLayout = FindViewById<LinearLayout>(Resource.Id.no_recordsFound);
                ll_fieldList = FindViewById<LinearLayout>(Resource.Id.fieldList);
                mShimmerViewContainer = FindViewById<ShimmerFrameLayout>(Resource.Id.shimmer_view_container);
                mShimmerViewContainer.StartShimmer();
                mShimmerViewContainer.Visibility = ViewStates.Visible;
                var lb_selectedSchool_GradeLevel = FindViewById<TextView>(Resource.Id.lb_selectedSchool_gradelevel);

                GradesContent = new List<GradesListData>();
                gradeCount = 0;

                // When the key is absent, isDistrictNotify keeps its default of false.
                if (prefs.Contains(KEY_DISTRICNOTIFY))
                {
                    isDistrictNotify = prefs.GetBoolean(KEY_DISTRICNOTIFY, false);
                }

                // The selected-schools label is shown only in district mode.
                if (isDistrictNotify)
                {
                    lb_selectedSchool_GradeLevel.Visibility = ViewStates.Visible;
                }
                else
                {
                    lb_selectedSchool_GradeLevel.Visibility = ViewStates.Gone;
                }

                // This call is not awaited, so OnCreate returns while the request runs;
                // GetGradesData catches and logs its own exceptions.
                GetGradesData();
            }
            catch (Exception ex)
            {
                // Any failure during setup is logged and the activity stays open with whatever
                // views were already wired.
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Builds one request per stored school, carrying only its SchoolCode; for example, three
        /// stored schools give three requests. The current KEY_SCHOOLCODE is sent alongside them.
        /// If SelectedSchoolDetalsList is missing, deserializing "" yields null and the foreach
        /// throws, and GetGradesData logs the exception.
        /// </summary>
        private async Task<BaseEntity<List<GradeLevelResponse>>> GetDistrictGradeLevel()
        {
            var notifyInstance = DistrictNotifyFactory.GetInstance
                .CreateNotifyInstance(EvveVik.Entity.Common.DistrictNotifyTypeEnum.Default);

            List<DistrictSchoolInfo> districtSchoolInfoList = JsonConvert
                .DeserializeObject<List<DistrictSchoolInfo>>(prefs.GetString("SelectedSchoolDetalsList", ""));

            List<DistrictGradeLvlRequest> districtSchoolRequestList = new List<DistrictGradeLvlRequest>();

            foreach (var schoolItem in districtSchoolInfoList)
            {
                districtSchoolRequestList.Add(new DistrictGradeLvlRequest
                {
                    SchoolCode = schoolItem.SchoolCode
                });
            }

            return await notifyInstance.GetDistrictGradeLevel(districtSchoolRequestList, prefs.GetString(KEY_SCHOOLCODE, ""));
        }

        /// <summary>
        /// Single-school request by year id and school code. Convert.ToInt32 throws a
        /// FormatException on an empty or non-numeric stored year id, and the caller logs it.
        /// </summary>
        private async Task<BaseEntity<List<GradeLevelResponse>>> GetGradeLevel()
        {
            var notifyInstance = NotifyFactory.GetInstance
                .CreateNotifyInstance(EvveVik.Entity.Common.NotifyTypeEnum.Default);

            return await notifyInstance.GetGradeLevel(Convert.ToInt32(prefs.GetString(KEY_YEARID, "")),
                                                                     prefs.GetString(KEY_SCHOOLCODE, ""));
        }

        /// <summary>
        /// Picks the request from isDistrictNotify, then handles the response three ways: success
        /// goes to ProcessGradeData, unauthorized shows the re-login alert, and anything else shows
        /// the server's message. A null response throws here and is logged.
        /// </summary>
        private async Task GetGradesData()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    if (isDistrictNotify)
                    {
                        gradeLevelResponse = await GetDistrictGradeLevel();
                    }
                    else
                    {
                        gradeLevelResponse = await GetGradeLevel();
                    }

                    if (gradeLevelResponse.IsResponseSuccess)
                    {
                        ProcessGradeData(gradeLevelResponse);
                    }
                    else if (gradeLevelResponse.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(this);
                    }
                    else
                    {
                        Utils.ServiceResponseAlert(this, gradeLevelResponse.ResponseMessage);
                    }
                }
                else
                {
                    // When offline, no request is made; the error layout replaces the field list.
                    Utils.NetworkMessage(this);
                    ll_errorLayout.Visibility = ViewStates.Visible;
                    ll_fieldList.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Rebuilds GradesContent from the response with every grade unselected, then binds a fresh
        /// adapter. A null or empty response only shows the no-notify-school alert, and the shimmer
        /// keeps running.
        /// </summary>
        private void ProcessGradeData(BaseEntity<List<GradeLevelResponse>> gradeLevelResponse)
        {
            if (gradeLevelResponse != null && gradeLevelResponse.Response != null && gradeLevelResponse.Response.Any())
            {
                GradesContent.Clear();

                foreach (var grades in gradeLevelResponse.Response)
                {
                    GradesContent.Add(new GradesListData
                    {
                        Id = grades.ID,
                        IsSelected = false,
                        Name = grades.Name
                    });
                }

                // A new adapter is created on each successful load and its ItemClick is subscribed
                // again. Mode 0 is used here, while later refreshes pass 1.
                adapter = new GradesListAdapter(this, GradesContent, this, 0);
                recyclerView.SetAdapter(adapter);
                adapter.ItemClick += OnItemClick;

                // Every entry was just added unselected, so this gives 0; because the list is
                // non-empty, the last branch below runs and the header starts blank.
                gradeCount = GradesContent.Where(c => c.IsSelected == true).Count();

                // The three header states are: every grade selected shows "All …"; some selected
                // shows the count, for example 3 of 8 gives "3 " plus the grades string; none
                // selected shows a blank header.
                if (gradeCount == GradesContent.Count)
                {
                    grades_Active.Text = "All " + Resources.GetString(Resource.String.my_school_grades);
                    grades_Option.SetImageResource(Resource.Drawable.toggle_radio_on);
                    grades_Option.Tag = "all";
                }
                else if (gradeCount > 0)
                {
                    grades_Active.Text = gradeCount.ToString() + " " + Resources.GetString(Resource.String.my_school_grades);
                    grades_Option.SetImageResource(Resource.Drawable.gradelevel_few);
                    grades_Option.Tag = "few";
                }
                else
                {
                    grades_Active.Text = "";
                    grades_Option.SetImageResource(Resource.Drawable.Ic_Selection_Radio);
                    grades_Option.Tag = "unselected";
                }

                // The shimmer is swapped for the list only while it is still running, so a later
                // reload leaves visibility untouched.
                if (mShimmerViewContainer.IsShimmerStarted)
                {
                    recyclerView.Visibility = ViewStates.Visible;
                    mShimmerViewContainer.Visibility = ViewStates.Gone;
                    mShimmerViewContainer.StopShimmer();
                }
            }
            else
            {
                Utils.AlertMessage(this, Resources.GetString(Resource.String.district_nonotifyschool));
            }
        }

        /// <summary>
        /// Only a Tag of "unselected" selects everything; "all" and "few" both clear every
        /// selection. An empty list is ignored, which also keeps the unset adapter from being
        /// touched before data arrives.
        /// </summary>
        private void OnGradeOption(object sender, EventArgs e)
        {
            try
            {
                var radioBtn = (ImageView)sender;
                var selOption = (string)radioBtn.Tag;

                if (GradesContent.Count > 0)
                {
                    if (selOption == "unselected")
                    {
                        radioBtn.SetImageResource(Resource.Drawable.toggle_radio_on);
                        radioBtn.Tag = "all";

                        // The filter skips entries whose Name is exactly "".
                        GradesContent.Where(w => w.Name != "").ToList().ForEach(s => s.IsSelected = true);
                        gradeCount = GradesContent.Count;
                        grades_Active.Text = "All " + Resources.GetString(Resource.String.my_school_grades);
                    }
                    else
                    {
                        radioBtn.SetImageResource(Resource.Drawable.Ic_Selection_Radio);
                        radioBtn.Tag = "unselected";

                        GradesContent.Where(w => w.Name != "").ToList().ForEach(s => s.IsSelected = false);
                        gradeCount = 0;
                        grades_Active.Text = "";
                    }

                    // The whole list is pushed to the adapter because every row may have changed.
                    adapter.UpdateAll(this, GradesContent, this, 1);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Here e is the tapped row's index into GradesContent. The entry is toggled and gradeCount
        /// moved by one. For example, with 5 grades and 4 selected, tapping the unselected one
        /// makes 5 and the header shows "All". An index outside the list throws and is logged.
        /// </summary>
        private void OnItemClick(object sender, int e)
        {
            try
            {
                if (GradesContent[e].IsSelected)
                {
                    GradesContent[e].IsSelected = false;
                    gradeCount--;
                }
                else
                {
                    GradesContent[e].IsSelected = true;
                    gradeCount++;
                }

                if (gradeCount == GradesContent.Count)
                {
                    grades_Active.Text = "All " + Resources.GetString(Resource.String.my_school_grades);
                    grades_Option.SetImageResource(Resource.Drawable.toggle_radio_on);
                    grades_Option.Tag = "all";
                }
                else if (gradeCount > 0)
                {
                    grades_Active.Text = gradeCount.ToString() + " " + Resources.GetString(Resource.String.my_school_grades);
                    grades_Option.SetImageResource(Resource.Drawable.gradelevel_few);
                    grades_Option.Tag = "few";
                }
                else
                {
                    grades_Active.Text = "";
                    grades_Option.SetImageResource(Resource.Drawable.Ic_Selection_Radio);
                    grades_Option.Tag = "unselected";
                }

                // The changed position is passed so the adapter can refresh from the updated list.
                adapter.UpdateList(this, GradesContent, this, 1, e);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// The IGradeSelection entry point. It applies the same toggle, count and header update as
        /// OnItemClick, keyed by the given position.
        /// </summary>
        public void grade_selection_click(int position)
        {
            try
            {
                if (GradesContent[position].IsSelected)
                {
                    GradesContent[position].IsSelected = false;
                    gradeCount--;
                }
                else
                {
                    GradesContent[position].IsSelected = true;
                    gradeCount++;
                }

                if (gradeCount == GradesContent.Count)
                {
                    grades_Active.Text = "All " + Resources.GetString(Resource.String.my_school_grades);
                    grades_Option.SetImageResource(Resource.Drawable.toggle_radio_on);
                    grades_Option.Tag = "all";
                }
                else if (gradeCount > 0)
                {
                    grades_Active.Text = gradeCount.ToString() + " " + Resources.GetString(Resource.String.my_school_grades);
                    grades_Option.SetImageResource(Resource.Drawable.gradelevel_few);
                    grades_Option.Tag = "few";
                }
                else
                {
                    grades_Active.Text = "";
                    grades_Option.SetImageResource(Resource.Drawable.Ic_Selection_Radio);
                    grades_Option.Tag = "unselected";
                }

                adapter.UpdateList(this, GradesContent, this, 1, position);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            try
            {
                // Saving is gated on the running count. When it is 0, a validation alert is shown
                // instead.
                if (gradeCount > 0)
                {
                    SavingData();
                }
                else
                {
                    string msg = this.Resources.GetString(Resource.String.selectgradelevel);
                    Utils.AlertMessageWithTitle(this, this.Resources.GetString(Resource.String.validation_error), msg);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Recomputes the selection from the IsSelected flags instead of trusting gradeCount.
        /// Nothing is saved and no navigation happens when no "summary" JSON is stored.
        /// </summary>
        private void SavingData()
        {
            try
            {
                List<GradesListData> gradesSelectedList = GradesContent.Where(x => x.IsSelected == true).ToList();

                if (gradesSelectedList != null && gradesSelectedList.Count > 0)
                {
                    if (!String.IsNullOrEmpty(prefs.GetString("summary", "")))
                    {
                        var notificationDetails = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("summary", ""));
                        StringBuilder strGradeIds = new StringBuilder();
                        StringBuilder strGradeNames = new StringBuilder();
                        StringBuilder strGradeId = new StringBuilder();

                        // Builds three parallel lists in selection order: ids joined by ",", names
                        // joined by ", ", and each name with its first six characters removed. For
                        // example, names "ABCDEF1" and "ABCDEF2" give "1,2". A name shorter than
                        // six characters contributes nothing, but the separator is still added, so
                        // the positions line up as in ",2".
                        for (int i = 0; i < gradesSelectedList.Count; i++)
                        {
                            strGradeIds.Append(gradesSelectedList[i].Id);
                            strGradeNames.Append(gradesSelectedList[i].Name);

                            if (!string.IsNullOrEmpty(gradesSelectedList[i].Name) && gradesSelectedList[i].Name.Length >= 6)
                            {
                                var grade = gradesSelectedList[i].Name.Remove(0, 6);
                                strGradeId.Append(grade);

                            }
                          
                            if (i < (gradesSelectedList.Count - 1))
                            {
                                strGradeIds.Append(",");
                                strGradeNames.Append(", ");
                                strGradeId.Append(",");
                            }
                        }

                        // District mode writes one recipient entry per stored school. Every entry
                        // shares the name-derived list, with SchoolID and YearID set to "0".
                        // Otherwise a single entry carries the numeric ids and the stored school
                        // code, school id and year id.
                        if (isDistrictNotify)
                        {
                            List<DistrictSchoolInfo> districtSchoolInfoList = JsonConvert.DeserializeObject<List<DistrictSchoolInfo>>(prefs.GetString("SelectedSchoolDetalsList", ""));

                            List<NotificationRecipientsAllDto> districtNotificationRecipientsAllDto = new List<NotificationRecipientsAllDto>();

                            foreach (var schoolItem in districtSchoolInfoList)
                            {
                                var dto = new NotificationRecipientsAllDto
                                {
                                    AllGradeLevels = false,
                                    AllStaff = false,
                                    GradeLevelIDs = strGradeId.ToString(),
                                    SchoolCode = schoolItem.SchoolCode,
                                    SchoolID = "0",
                                    YearID = "0"
                                };

                                districtNotificationRecipientsAllDto.Add(dto);
                            }

                            notificationDetails.NotificationRecipientsAllDto = districtNotificationRecipientsAllDto;
                        }
                        else
                        {
                            notificationDetails.NotificationRecipientsAllDto = new List<NotificationRecipientsAllDto>
                            {
                                new NotificationRecipientsAllDto
                                {
                                    AllGradeLevels = false,
                                    AllStaff = false,
                                    GradeLevelIDs = strGradeIds.ToString(),
                                    SchoolCode = prefs.GetString(KEY_SCHOOLCODE, ""),
                                    SchoolID = prefs.GetString(KEY_SCHOOLID, ""),
                                    YearID = prefs.GetString(KEY_YEARID, "")
                                }
                            };
                        }
                        // Clearing individual recipients leaves the saved summary addressed only
                        // by grade level.
                        notificationDetails.NotificationRecipientsIndividualDto = null;

                        var NewGradeSummary = JsonConvert.SerializeObject(notificationDetails);
                        ISharedPreferencesEditor lEditor = prefs.Edit();
                        lEditor.PutString("summary", NewGradeSummary);
                        lEditor.PutString("GradeNames", strGradeNames.ToString());
                        // Commit writes synchronously, so the updated summary and GradeNames are
                        // stored before the next activity starts.
                        lEditor.Commit();

                        // This request code is the one OnActivityResult matches to pass the result
                        // back up.
                        base.StartActivityForResult(typeof(ContactAndRelationActivity), (int)PrefenceResultEnum.GradeLevelAndContactAndRelationEmailtype);
                    }
                }
                else
                {
                    string msg = this.Resources.GetString(Resource.String.selectgradelevel);
                    Utils.AlertMessageWithTitle(this, this.Resources.GetString(Resource.String.validation_error), msg);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            try
            {
                // The count is reset before leaving. OnBackPressed is followed by an explicit
                // Finish so the activity closes.
                gradeCount = 0;
                base.OnBackPressed();
                Finish();
              
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Only a return for this request code that carries extras is forwarded. The child's result
        /// code is not checked, and SetNotifyResult turns the returned intent into this activity's
        /// Ok result before it finishes.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == (int)PrefenceResultEnum.GradeLevelAndContactAndRelationEmailtype && data != null && data.Extras != null)
            {
                Utils.LogDebug("TAG", "gradelevel");
                SetResult(Result.Ok, SetNotifyResult(data));
                Finish();
            }
        }

        #endregion Code
    }
}
