/*
 * Shows four grade-setting rows, two grade columns, comments and course order, at fixed adapter
 * positions 0 to 3, each with a summary of the current choice. CallGETAPI loads the marking
 * periods and the user's current selection into the view model. ProgressResponse then writes each
 * row's text from the Char3 values of the selected periods. Tapping a row opens
 * GradeAndCommentFieldActivity with the eligible periods and the current selection; the selection
 * it returns replaces the view model's, and the rows are redrawn. isUpdated, taken from that
 * return, is handed back to this activity's caller on back press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;

using Facebook.Shimmer;

using EvveVik.Android.Activities.StudentSettings;
using EvveVik.Android.Adapters;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Entity.Common;

using static Android.Provider.Settings;
using static AndroidX.RecyclerView.Widget.ItemTouchHelper;

using Result = Android.App.Result;

namespace EvveVik.Android.Activities
{
[Activity(Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GradeSettingsActivity : StudentSettingBaseActivity
    {
        #region Instances

        public const string GRADE_SETTING_LIST = "GradeSettingList";
        public const string TYPE_GRADE = "TypeGrade";
        public const string TYPE_COMMENT = "TypeComment";
        public const string GRADE_SETTING_SELECTION = "GradeSettingSelection";
        public const string GRADE_SETTING_TYPE = "GradeSettingType";
        /// <summary>
        /// These four values are both the row positions in Adapter.GetData() and the type sent to
        /// the picker, so they must match the row order that GetGradeSettingOption produces.
        /// </summary>
        public const int GRADE1 = 0;
        public const int GRADE2 = 1;
        public const int COMMENT = 2;
        public const int GRADE_ORDER = 3;
        /// <summary>
        /// Request code for the picker. OnActivityResult does not compare against it; it keys on
        /// the returned extra instead.
        /// </summary>
        public const int GRADE_SETTING_FIELD = 1041;
        private GradeSettingViewModel viewModel;
        /// <summary>
        /// Last "isUpdate" value returned by the picker, reported to the caller by SetReturnResult.
        /// </summary>
        private bool isUpdated;

        #endregion Instances

        #region Code

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.mainbluecolor)));

                SetContentView(Resource.Layout.GradeSettingsActivity);

                // Obtained through ViewModelProvider, so the loaded periods and selection live in
                // the view model and not in the activity.
                viewModel = new ViewModelProvider(this, new ViewModelProvider
                    .AndroidViewModelFactory(Application)).Get(Java.Lang.Class.FromType(
                        typeof(GradeSettingViewModel))) as GradeSettingViewModel;

                InitViews();
                SetListeners();
                // Rows are created before any data arrives; ProgressResponse fills in their text
                // later.
                SetListAdapter(viewModel.GetGradeSettingOption());
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same as GetChar3UsingMpId but keeps only periods whose Type equals "COMMENT" in any
        /// letter case. For example, a selection [5, 9] where only period 9 is a comment yields
        /// just period 9's Char3.
        /// </summary>
        private string GetChar3UsingMpIdComments(List<int> mpIdList)
        {
            List<string> dataList = new List<string>();
            foreach (var markingPeriod in viewModel.GradeMarkingPeroidList)
            {
                if (mpIdList.Contains(markingPeriod.ApMarkingPeriodId)
                    && string.Equals(markingPeriod.Type, "COMMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    dataList.Add(markingPeriod.Char3);
                }
            }

            // The Char3 values are joined in the order of the marking period list, not the order
            // of the selection. An empty result is read as "no comments" by ProgressResponse.
            return string.Join(",", dataList);
        }

        /// <summary>
        /// Collects Char3 for each period whose id is in mpIdList. Callers pass a single id, so the
        /// result is normally one value; an id not in the list gives "".
        /// </summary>
        private string GetChar3UsingMpId(List<int> mpIdList)
        {
            List<string> dataList = new List<string>();
            foreach (var markingPeriod in viewModel.GradeMarkingPeroidList)
            {
                if (mpIdList.Contains(markingPeriod.ApMarkingPeriodId))
                {
                    dataList.Add(markingPeriod.Char3);
                }
            }

            return string.Join(",", dataList);
        }

        /// <summary>
        /// The picker receives only the periods eligible for this row type, plus the full current
        /// selection so it can edit and return it.
        /// </summary>
        private void GradeAndCommentSelection(int type)
        {
            Intent intent = new Intent(this, typeof(GradeAndCommentFieldActivity));
            intent.PutParcelableArrayListExtra(GRADE_SETTING_LIST,
                viewModel.GetGradeMarkingPeroidParcebleList(GetGradeList(type)));
            intent.PutExtra(GRADE_SETTING_SELECTION,
                viewModel.GetGradeMarkingSelectionParceble(viewModel.MarkingPeriodSelection));
            intent.PutExtra(GRADE_SETTING_TYPE, type);
            StartActivityForResult(intent, GRADE_SETTING_FIELD);
        }

        /// <summary>
        /// Any return carrying a selection extra is accepted, whatever the request or result code.
        /// isUpdated is overwritten on each return, so the latest picker result decides what is
        /// reported back.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (data != null && data.Extras != null && data.Extras.ContainsKey(GRADE_SETTING_SELECTION))
            {
                MarkingPeriodSelectionParceble markingPeriodSelectionParceble
                    = (MarkingPeriodSelectionParceble)data.Extras.GetParcelable(GRADE_SETTING_SELECTION);
                viewModel.MarkingPeriodSelection = markingPeriodSelectionParceble.MarkingPeriodSelection;
                isUpdated = data.GetBooleanExtra("isUpdate", false);
                ProgressResponse();
            }
        }

        /// <summary>
        /// Comment rows match Type "COMMENT" exactly and case-sensitively. Every other row gets all
        /// periods except the four excluded types.
        /// </summary>
        private List<GradeMarkingPeroid> GetGradeList(int type)
        {
            if (type == COMMENT)
                return viewModel.GradeMarkingPeroidList.Where(x =>
                string.Equals(x.Type, "COMMENT")).ToList(); ;

            List<string> itemToNotCheck = new List<string> { "UNUSED", "COMMENT", "OTHER", "ABSENCE" };

            return viewModel.GradeMarkingPeroidList.Where(x => !itemToNotCheck.Contains(x.Type)).ToList();
        }

        public override string GetScreenTitle()
        {
            return GetString(Resource.String.common_gradedetails);
        }

        public override string GetScreenDescription()
        {
            return GetString(Resource.String.setting_grade_description);
        }

        /// <summary>
        /// Each row's Tag holds its position. Taps on a row still showing progress are ignored, so
        /// the picker cannot open before data has loaded.
        /// </summary>
        public override void ItemView_Click(object sender, EventArgs e)
        {
            try
            {
                var position = (int)((View)sender).Tag;
                if (!Adapter.GetData()[position].IsShowProgress)
                {
                    if (position == COMMENT)
                    {
                        // The comment picker only opens when at least one comment period is
                        // available to choose from.
                        if (GetGradeList(COMMENT).Count == 0)
                            return;
                        // The picker always receives a non-null comment list to edit.
                        viewModel.MarkingPeriodSelection.CommentSelection ??= new List<int>();
                    }

                    GradeAndCommentSelection(position);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        public override async Task CallGETAPI()
        {
            // When offline, only the network message is shown and the rows keep their progress
            // state.
            if (IsInternetAvailable())
            {
                await GetGradeSetting();
            }
            else
            {
                Utils.NetworkMessage(this);
            }
        }

        private async Task GetGradeSetting()
        {
            var response = await viewModel.GetGradeSetting(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid());
            if (response.IsResponseSuccess)
            {
                // The list and selection are stored before ProgressResponse, which reads both.
                viewModel.GradeMarkingPeroidList = response.Response.MarkingPeriods;
                viewModel.MarkingPeriodSelection = response.Response.MarkingPeriodSelection;
                Main.Visibility = ViewStates.Visible;
                ProgressResponse();
            }
            else if (response.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
            }
            else
            {
                Utils.LogDebug("TAG", "response Error");
                // On any other failure the content is hidden and the retry view is shown.
                Main.Visibility = ViewStates.Gone;
                Retry.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Reads the rows by the fixed constants, so the adapter must hold at least four rows in
        /// that order. A null comment selection and one matching no comment periods show the same
        /// text.
        /// </summary>
        public override void ProgressResponse()
        {
            try
            {
                var grade1SelectionData = Adapter.GetData()[GRADE1];
                grade1SelectionData.IsShowProgress = false;
                grade1SelectionData.Count = GetChar3UsingMpId(new List<int>() { viewModel.MarkingPeriodSelection.Grade1Selection });

                var grade2SelectionData = Adapter.GetData()[GRADE2];
                grade2SelectionData.IsShowProgress = false;
                grade2SelectionData.Count = GetChar3UsingMpId(new List<int>() { viewModel.MarkingPeriodSelection.Grade2Selection });

                var commentSelectionData = Adapter.GetData()[COMMENT];
                commentSelectionData.IsShowProgress = false;
                if (viewModel.MarkingPeriodSelection.CommentSelection != null)
                {
                    var commentString = GetChar3UsingMpIdComments(viewModel.MarkingPeriodSelection.CommentSelection);
                    if (string.IsNullOrEmpty(commentString))
                    {
                        commentSelectionData.Count =
                            "There are no comments available.";
                    }
                    else
                    {
                        commentSelectionData.Count = commentString;
                    }
                }
                else
                {
                    commentSelectionData.Count = "There are no comments available.";
                }

                var gradeOrderData = Adapter.GetData()[GRADE_ORDER];
                gradeOrderData.IsShowProgress = false;
                gradeOrderData.Count = viewModel.MarkingPeriodSelection.CourseOrder.GetSelectedGradeSort();

                // One full refresh after all four rows change.
                Adapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        public override void OnBackPressed()
        {
            // The result is set before the base back handling so it is in place when the activity
            // finishes.
            SetReturnResult();
            base.OnBackPressed();
        }

        private void SetReturnResult()
        {
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("isUpdate", isUpdated);
            SetResult(Result.Ok, returnIntent);
        }
        #endregion Code
    }
}
