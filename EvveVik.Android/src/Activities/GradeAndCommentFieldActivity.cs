/*
 * Lets the user pick the marking period for grade 1 or grade 2, a set of marking periods for
 * comments, or a course sort order, and saves each change to the server as soon as a row is
 * tapped. Intent extras fill the view model, SetSelection turns the stored choice into ids, and
 * those ids set the selection flags on the row items that the adapter shows. A tap changes the
 * flags, then CheckForAPICondition and UpdateGradeSetting copy them into the shared
 * MarkingPeriodSelection and post it. After a successful save, SetReturnResult stores that
 * selection as the activity result. Type decides the behaviour at every step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using static EvveVik.Android.Common.Constants;
using EvveVik.Android.Models.Parcelables;
using Android.Content;
using EvveVik.Entity;
using EvveVik.Entity.Common;

namespace EvveVik.Android.Activities
{
    [Activity(Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class GradeAndCommentFieldActivity : BaseActivity
    {
        RecyclerView mRecyclerView;
        ISharedPreferences prefs;
        GradeSettingViewModel viewModel;
        /// <summary>
        /// Ids that were selected when the screen opened; they are only read when the row items get
        /// their first selection flags.
        /// </summary>
        List<int> SelectedItem;
        //0 for grade1, 1 for grade2, 2 for comment, 3 for course order
        int Type = 0;
        /// <summary>
        /// Overlay that is shown while the update request is running.
        /// </summary>
        LinearLayout Progress;
        /// <summary>
        /// Becomes true after a successful save and is returned to the caller as "isUpdate".
        /// </summary>
        bool isUpdated = false;
        /// <summary>
        /// Only the adapter that matches Type is ever created, so the value getters for one mode
        /// must not be called in the other mode.
        /// </summary>
        private GenericAdapter<GradeMarkingPeroid, GradeMarkingPeriodViewHolder> Adapter;
        private GenericAdapter<NameAndStringWithProgress, GradeMarkingPeriodViewHolder> gradeSortOrderAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                // GetArguments has to run before InitViews and the adapter setup, because the
                // title depends on Type and the adapters read SelectedItem and the view model
                // list.
                base.OnCreate(savedInstanceState);
                this.Window.SetStatusBarColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorTitlebar)));
                SetContentView(Resource.Layout.grade_and_comment_field_layout);
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(this.Application)).Get(Java.Lang.Class.FromType(typeof(GradeSettingViewModel))) as GradeSettingViewModel;
                // These preferences supply the school code and user guid that UpdateGradeSetting
                // sends.
                prefs = global::Android.App.Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                GetArguments();
                InitViews();
                SetListeners();
                if (Type == 3)
                {
                    SetGradeSortOrderAdapter();
                }
                else
                {
                    SetGradeAndCommentAdapters();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void SetGradeSortOrderAdapter()
        {
            // In this mode IsShowProgress serves as the selection flag, and it is set only on the
            // option whose FieldId equals the stored CourseOrder.
            List<NameAndStringWithProgress> list = EntityUtils.GetGradeSortOption();
            foreach (var item in list)
            {
                if (SelectedItem.Contains(item.FieldId))
                    item.IsShowProgress = true;
                else
                    item.IsShowProgress = false;
            }
            gradeSortOrderAdapter = new GenericAdapter<NameAndStringWithProgress, GradeMarkingPeriodViewHolder>(list, (item, viewHolder, position) =>
            {
                viewHolder.Name.Text = item.Field;
                viewHolder.ImgCheck.Visibility = global::Android.Views.ViewStates.Gone;
                viewHolder.RadioSelection.Visibility = global::Android.Views.ViewStates.Visible;
                if (item.IsShowProgress)
                    viewHolder.RadioSelection.Checked = true;
                else
                    viewHolder.RadioSelection.Checked = false;
                // The position is stored in the tag so that one shared handler can find its row,
                // and removing the handler before adding it stops recycled view holders from
                // firing it more than once.
                viewHolder.ItemView.Tag = position;
                viewHolder.ItemView.Click -= ItemView_Click_SortOrder;
                viewHolder.ItemView.Click += ItemView_Click_SortOrder;
            }, Resource.Layout.grade_and_comment_grid_item);
            mRecyclerView.SetAdapter(gradeSortOrderAdapter);
        }

        private void ItemView_Click_SortOrder(object sender, EventArgs e)
        {
            var position = (int)((global::Android.Views.View)sender).Tag;
            var list = ((GenericAdapter<NameAndStringWithProgress, GradeMarkingPeriodViewHolder>)gradeSortOrderAdapter).GetData();
            // This makes it a single choice: every flag is cleared and then the tapped row is set,
            // so tapping row 2 leaves only row 2 flagged.
            foreach (var item in list)
            {
                item.IsShowProgress = false;
            }
            list[position].IsShowProgress = true;
            gradeSortOrderAdapter.NotifyDataSetChanged();
            // This is always true here, because only the sort-order adapter attaches this handler.
            if (Type == 3)
                CheckForAPICondition();
        }

        private void SetGradeAndCommentAdapters()
        {
            List<GradeMarkingPeroid> list = viewModel.GradeMarkingPeroidList;
            // The flags are set on the view model's own list objects, and an item not in
            // SelectedItem keeps whatever IsSelected value it arrived with.
            foreach (var item in list)
            {
                if (SelectedItem.Contains(item.ApMarkingPeriodId))
                {
                    item.IsSelected = true;
                }
            }
            Adapter = new GenericAdapter<GradeMarkingPeroid, GradeMarkingPeriodViewHolder>(viewModel.GradeMarkingPeroidList, (item, viewHolder, position) =>
            {
                viewHolder.Name.Text = item.Char3;
                // Grade modes show radio buttons for a single choice, and comment mode shows
                // checkbox images for several choices.
                if (Type == 0 || Type == 1)
                {
                    viewHolder.ImgCheck.Visibility = global::Android.Views.ViewStates.Gone;
                    viewHolder.RadioSelection.Visibility = global::Android.Views.ViewStates.Visible;
                    if (item.IsSelected)
                        viewHolder.RadioSelection.Checked = true;
                    else
                        viewHolder.RadioSelection.Checked = false;
                }
                else
                {
                    viewHolder.RadioSelection.Visibility = global::Android.Views.ViewStates.Gone;
                    viewHolder.ImgCheck.Visibility = global::Android.Views.ViewStates.Visible;
                    if (item.IsSelected)
                        viewHolder.ImgCheck.SetImageResource(Resource.Drawable.checkbox_true);
                    else
                        viewHolder.ImgCheck.SetImageResource(Resource.Drawable.checkbox_false);
                }

                viewHolder.ItemView.Tag = position;
                viewHolder.ItemView.Click -= ItemView_Click;
                viewHolder.ItemView.Click += ItemView_Click;
            }, Resource.Layout.grade_and_comment_grid_item);
            mRecyclerView.SetAdapter(Adapter);
        }

        private void ItemView_Click(object sender, EventArgs e)
        {
            var position = (int)((global::Android.Views.View)sender).Tag;
            var list = Adapter.GetData();
            // In grade modes the same clear-then-set pattern as the sort order gives exactly one
            // selected period, which GetSingleCheckedValue relies on.
            if (Type == 0 || Type == 1)
            {
                foreach (var item in list)
                {
                    item.IsSelected = false;
                }
                list[position].IsSelected = true;
                Adapter.NotifyDataSetChanged();
                CheckForAPICondition();
            }
            else if (Type == 2)
            {
                GradeMarkingPeroid Item = list[position];
                if (Item.IsSelected)
                {
                    // At least one comment period must stay selected. If only period 5 is checked,
                    // tapping it shows the alert and leaves it checked, while tapping an unchecked
                    // row adds it to the selection.
                    if (GetMultipleCheckedValue().Count == 1)
                    {
                        string message = this.Resources.GetString(Resource.String.marking_period_min_1);
                        Utils.AlertMessageWithTitle(this, this.Resources.GetString(Resource.String.alert), message);
                        return;
                    }
                    Item.IsSelected = false;
                }
                else
                {
                    Item.IsSelected = true;
                }

                Adapter.NotifyDataSetChanged();
                CheckForAPICondition();
            }
        }

        private void SetListeners()
        {
            FindViewById<LinearLayout>(Resource.Id.imgBack).Click += (_, e) => OnBackPressed();
        }

        private void InitViews()
        {
            string title;
            // Type 2, and any value other than 0, 1 or 3, gets the generic marking period title.
            switch (Type)
            {
                case 0:
                    title = this.Resources.GetString(Resource.String.grade1_marking_peroid);
                    break;
                case 1:
                    title = this.Resources.GetString(Resource.String.grade2_marking_peroid);
                    break;
                case 3:
                    title = this.Resources.GetString(Resource.String.course_order);
                    break;
                default:
                    title = this.Resources.GetString(Resource.String.marking_period);
                    break;
            }
            FindViewById<TextView>(Resource.Id.txtTitle).Text = title;
            mRecyclerView = FindViewById<RecyclerView>(Resource.Id.rvData);
            RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(this);
            mRecyclerView.SetLayoutManager(layoutManager);
            ItemDecoreLine itemDecoration = new ItemDecoreLine(this, 0);
            mRecyclerView.AddItemDecoration(itemDecoration);
            Progress = FindViewById<LinearLayout>(Resource.Id.loadProgress);
            Progress.Alpha = 0.7f;
            Progress.Visibility = global::Android.Views.ViewStates.Gone;
        }

        private void GetArguments()
        {
            // Without extras nothing is loaded, so Type stays 0 and SelectedItem stays unset.
            if (this.Intent.Extras != null)
            {
                // Each parcelable wraps one GradeMarkingPeroid, and these are unwrapped into a
                // plain list for the view model.
                System.Collections.IList gradeParceables = this.Intent.GetParcelableArrayListExtra("GradeSettingList");
                List<GradeMarkingPeroid> list = new List<GradeMarkingPeroid>();
                foreach (var parceableItem in gradeParceables)
                {
                    GradeMarkingPeroidParcelable item = (GradeMarkingPeroidParcelable)parceableItem;
                    list.Add(item.GradeMarkingPeroid);
                }
                MarkingPeriodSelectionParceble Selection = (MarkingPeriodSelectionParceble)this.Intent.GetParcelableExtra("GradeSettingSelection");
                viewModel.MarkingPeriodSelection = Selection.MarkingPeriodSelection;
                viewModel.GradeMarkingPeroidList = list;
                // The type defaults to 0, the grade 1 mode, when the extra is missing.
                Type = this.Intent.GetIntExtra("GradeSettingType", 0);
                // This must follow the assignments above, because it reads both Type and
                // MarkingPeriodSelection.
                SetSelection();
            }
        }

        private void SetSelection()
        {
            SelectedItem = new List<int>();
            if (Type == 0)
                SelectedItem.Add(viewModel.MarkingPeriodSelection.Grade1Selection);
            else if (Type == 1)
                SelectedItem.Add(viewModel.MarkingPeriodSelection.Grade2Selection);
            else if (Type == 3)
                SelectedItem.Add(viewModel.MarkingPeriodSelection.CourseOrder);
            else
                SelectedItem.AddRange(viewModel.MarkingPeriodSelection.CommentSelection);
        }

        /// <summary>
        /// The update is attempted only when a connection exists, otherwise the network message is
        /// shown. Exceptions are logged and not rethrown to the caller.
        /// </summary>
        private async Task CheckForAPICondition()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    await UpdateGradeSetting();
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

        private async Task UpdateGradeSetting()
        {
            Progress.Visibility = global::Android.Views.ViewStates.Visible;
            // The current flags are written into the shared selection object before the request,
            // so that object holds the new choice even when the call fails.
            switch (Type)
            {
                case 0:
                    viewModel.MarkingPeriodSelection.Grade1Selection = GetSingleCheckedValue();
                    break;
                case 1:
                    viewModel.MarkingPeriodSelection.Grade2Selection = GetSingleCheckedValue();
                    break;
                case 3:
                    viewModel.MarkingPeriodSelection.CourseOrder = GetGradeOrderCheckedValue();
                    break;
                default:
                    viewModel.MarkingPeriodSelection.CommentSelection = GetMultipleCheckedValue();
                    break;
            }
            // An empty string is sent for any preference that has not been stored.
            var jSON = await viewModel.UpdateGradeSetting(
                    prefs.GetString(KEY_SCHOOLCODE, ""),
                    prefs.GetString(KEY_USERGUID, ""),
                    viewModel.MarkingPeriodSelection);
            if (jSON.IsResponseSuccess)
            {
                isUpdated = true;
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                // The result is replaced after every successful save, so the caller receives the
                // latest selection.
                SetReturnResult();
            }
            else if (jSON.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
            }
            else
            {
                Progress.Visibility = global::Android.Views.ViewStates.Gone;
                // Retry runs the whole check again, which re-reads the flags as they are at that
                // moment.
                Utils.ShowErrorRetryPopup(this, () =>
                {
                    CheckForAPICondition();
                }, this.GetString(Resource.String.something_went_wrong));
            }
        }

        private List<int> GetMultipleCheckedValue()
        {
            // Ids come back in adapter order. With rows for ids 3, 5 and 7 where 3 and 7 are
            // selected, the result is [3, 7].
            List<GradeMarkingPeroid> selectedItems = Adapter.GetData().Where(x => x.IsSelected).ToList();
            List<int> list = new List<int>();
            foreach (var item in selectedItems)
            {
                list.Add(item.ApMarkingPeriodId);
            }
            return list;
        }

        private int GetSingleCheckedValue()
        {
            List<GradeMarkingPeroid> selectedItems = Adapter.GetData().Where(x => x.IsSelected).ToList();
            // This takes the first selected item, and with none selected the indexing throws.
            return selectedItems[0].ApMarkingPeriodId;
        }

        private int GetGradeOrderCheckedValue()
        {
            List<NameAndStringWithProgress> selectedItems = gradeSortOrderAdapter.GetData().Where(x => x.IsShowProgress).ToList();
            // Like the single grade value, this expects exactly one flagged sort option, which the
            // sort-order click handler ensures once a row has been tapped.
            return selectedItems[0].FieldId;
        }

        void SetReturnResult()
        {
            // SetResult does not close the screen. The caller gets the result when the activity
            // finishes, for example through the back button.
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("GradeSettingSelection", viewModel.GetGradeMarkingSelectionParceble(viewModel.MarkingPeriodSelection));
            returnIntent.PutExtra("isUpdate", isUpdated);
            SetResult(Result.Ok, returnIntent);
        }
    }
}
