/*
 * Shows a count of students split by one chosen field (group by) and, optionally, by a second
 * field (then by). When the view is ready, OnViewCreated gets the view model, binds the views and
 * click handlers, then CheckForData loads the list of fields and, if that works, loads the tally.
 * The current choice lives only in the IsSelected flags of groupByFileds and thenByFileds: the
 * pick dialogs set these flags and CallStudentTally reads them to build its request. Results go
 * either to a flat RecyclerView or to an ExpandableListView. The loading, main, retry and no-data
 * panels are switched by the four Show methods, which each make exactly one panel visible.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Fragments.StudentList;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidX.Core.View;
using static Android.Widget.ExpandableListView;

namespace EvveVik.Android.Fragments.StudentTally
{
    /// <summary>
    /// Fragment that runs the field pickers, requests the tally and opens a student list when a row
    /// is tapped.
    /// </summary>
    public class StudentTallyFragment : BaseFragment
    {
        /// <summary>
        /// Bundle key for the count passed to NewInstance and read back by GetArgument.
        /// </summary>
        public const string STUDENT_COUNT = "studentCount";
        public const string STUDENT_IDS = "studentIds";

        RecyclerView recyclerView;
        /// <summary>
        /// Field list sorted by the view model; OnGroupByItemClick rebuilds thenByFileds from
        /// copies of it.
        /// </summary>
        private List<FieldResponse> allFileds;
        private List<FieldResponse> groupByFileds;
        private List<FieldResponse> thenByFileds;
        /// <summary>
        /// Adapter of the group-by pick dialog; OnGroupByItemClick calls NotifyItemChanged on it.
        /// </summary>
        private GroupByThenByAdapter GroupByAdapter;
        private GroupByThenByAdapter ThenByAdapter;
        /// <summary>
        /// Holds the dialog that is open now, so the item click handlers can hide it; each
        /// OpenGroupByDialog call replaces it.
        /// </summary>
        private AlertDialog groupByDialog;
        /// <summary>
        /// Dialog type codes: OpenGroupByDialog and SetAdapterType treat GROUPBY as the group list
        /// and any other value as the then-by list.
        /// </summary>
        private readonly int GROUPBY = 1;
        private readonly int THENBY = 2;
        TextView txtGruopSelect;
        TextView txtThenSelect;
        View fragmentView;
        private string total;
        private StudentTallyViewModel viewModel;
        LinearLayout progress, main, retry, noData;
        TextView totalCount;
        private ExpandableListView expandableListView;
        private StudentTallyExpandebleAdapter adapterExpandableListView;

        /// <summary>
        /// Creates the fragment and stores the count in its arguments bundle under STUDENT_COUNT,
        /// where GetArgument finds it.
        /// </summary>
        public static StudentTallyFragment NewInstance(string count)
        {
            var obj = new StudentTallyFragment();
            var bundle = new Bundle();
            bundle.PutString(STUDENT_COUNT, count);
            obj.Arguments = bundle;
            return obj;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_studenttally, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {

            base.OnViewCreated(view, savedInstanceState);

            try
            {
                // The provider is scoped to this fragment, so the view model survives
                // configuration changes as long as the fragment does.
                viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(StudentTallyViewModel))) as StudentTallyViewModel;
                fragmentView = view;
                // InitViews must run before SetListners and CheckForData, because the handlers and
                // the Show methods use the view fields it assigns.
                GetArgument();
                InitViews();
                ((HomeActivity)RequireActivity()).UpdateSelectedTab(Resource.Id.menu_dashboard);
                SetListners();
                CheckForData();
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        private void SetListners()
        {
            try
            {
                fragmentView.FindViewById<LinearLayout>(Resource.Id.layoutAddTagBackButton).Click += (s, e) =>
                {
                    PopCurrentFragment();
                };

                fragmentView.FindViewById<LinearLayout>(Resource.Id.llGroupBy).Click += (s, e) =>
                {
                    OpenGroupByDialog(GROUPBY);
                };

                fragmentView.FindViewById<LinearLayout>(Resource.Id.llThenBy).Click += (s, e) =>
                {
                    // Then-by only makes sense once a group is chosen, so the dialog opens only
                    // when the group text is not the None string (case is ignored); otherwise an
                    // alert is shown.
                    if (!string.Equals(txtGruopSelect.Text, GetString(Resource.String.txtNone), StringComparison.OrdinalIgnoreCase))
                        OpenGroupByDialog(THENBY);
                    else
                        Utils.AlertMessageWithTitle(RequireActivity(), GetString(Resource.String.txtAlert),GetString(Resource.String.txtGroupByNeedToFirst));
                };

                fragmentView.FindViewById<TextView>(Resource.Id.txtRetry).Click += (s, e) =>
                {
                    // When the group text reads None, the retry asks for the nested (expandable)
                    // layout; otherwise it asks for the flat list.
                    if (string.Equals(txtGruopSelect.Text, GetString(Resource.String.txtNone), StringComparison.OrdinalIgnoreCase))
                        CallStudentTally(isNestedListRequire: true);
                    else
                        CallStudentTally();
                };
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Field loading must succeed before the tally request, since CallStudentTally reads the
        /// selected items of the field lists; on failure the retry panel is shown.
        /// </summary>
        private async Task CheckForData()
        {
            bool isFieldsSuccess = await CallFieldAPI();
            if (isFieldsSuccess)
                CallStudentTally();
            else
                ShowRetryData();
        }

        /// <summary>
        /// Returns false without a request when offline, after showing the network message.
        /// </summary>
        private async Task<bool> CallFieldAPI()
        {
            if (IsInternetAvailable())
            {
                var addressFiledsResponse = await viewModel.GetAddressFields(UserDetails.GetSchoolCode());
                return ParseFiledsResponse(addressFiledsResponse);
            }
            else
            {
                Utils.NetworkMessage(RequireActivity());
                return false;
            }
        }

        /// <summary>
        /// Returns true when the caller may continue. A failed or unauthorized response returns
        /// false, which leaves the field lists as they were before. A successful response
        /// with an empty or null list returns false.
        /// </summary>
        private bool ParseFiledsResponse(BaseEntity<List<FieldResponse>> addressFiledsResponse)
        {
            try
            {
                if (addressFiledsResponse.IsResponseSuccess)
                {
                    if (addressFiledsResponse.Response != null && addressFiledsResponse.Response.Count > 0)
                    {
                        allFileds = viewModel.GetFieldResponseSort(addressFiledsResponse.Response);
                        // Both lists are built from cloned items rather than the response objects,
                        // so the IsSelected flags are set per list.
                        groupByFileds = viewModel.GetFieldResponseGroupBy(addressFiledsResponse.Response.ConvertAll(filed => filed.Clone()));
                        thenByFileds = viewModel.GetFieldResponseThenBy(addressFiledsResponse.Response.ConvertAll(filed => filed.Clone()));
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (addressFiledsResponse.IsUnauthorized)
                {
                    Utils.UnAuthorizedAlert(RequireActivity());
                    // An unauthorized response returns false after the alert, so the caller does
                    // not request the tally.
                    return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
                return false;
            }
        }

        private void OpenGroupByDialog(int dialogType)
        {
            try
            {
                // A new dialog is built on each open, and its close button hides it.
                groupByDialog = new AlertDialog.Builder(RequireActivity()).Create();
                var groupBylayout = LayoutInflater.Inflate(Resource.Layout.dialog_groupby, null);

                var txtTitle = groupBylayout.FindViewById<TextView>(Resource.Id.txtGroupByTitle);
                if (dialogType == GROUPBY)
                    txtTitle.Text = Resources.GetString(Resource.String.txtGroupBy);
                else
                    txtTitle.Text = Resources.GetString(Resource.String.txtThenBy);

                groupBylayout.FindViewById<TextView>(Resource.Id.txtClose).Click += (sender, e) => groupByDialog.Hide();
                LoadRecyclerView(groupBylayout, dialogType);
                groupByDialog.SetCancelable(false);
                groupByDialog.SetView(groupBylayout);
                groupByDialog.Show();
                // Width is the device width less 100 pixels; -2 is the Android wrap-content value,
                // so the height follows the content. The layout is set after Show.
                groupByDialog.Window.SetLayout(Reusables.DeviceWidthPixal - 100, -2);
                groupByDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Sets up the list inside the pick dialog. If the fields have not been loaded yet it
        /// fetches them first; otherwise it fills the adapter at once.
        /// </summary>
        private void LoadRecyclerView(View view, int dialogType)
        {
            try
            {
                ProgressBar progress = view.FindViewById<ProgressBar>(Resource.Id.progress);
                progress.Visibility = ViewStates.Gone;

                LinearLayout llRetry = view.FindViewById<LinearLayout>(Resource.Id.layoutLoadListError);
                llRetry.Visibility = ViewStates.Gone;

                RecyclerView recyclerViewField = view.FindViewById<RecyclerView>(Resource.Id.recyclerview);
                recyclerViewField.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
                DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(RequireActivity(), DividerItemDecoration.Vertical);
                recyclerViewField.AddItemDecoration(dividerItemDecoration);
                // The list takes three fifths of the screen height in integer arithmetic; for a
                // height of 1999 pixels, 1999 * 3 / 5 = 5997 / 5 = 1199.
                recyclerViewField.LayoutParameters.Height = Reusables.DeviceHeightPixal * 3 / 5;

                // The dialog's own retry link hides its error layout and fetches the fields again.
                view.FindViewById<TextView>(Resource.Id.txtRetry).Click += (s, e) =>
                {
                    llRetry.Visibility = ViewStates.Gone;
                    CheckForFieldData(progress, recyclerViewField, dialogType, llRetry);
                };

                if (allFileds == null)
                {
                    CheckForFieldData(progress, recyclerViewField, dialogType, llRetry);
                }
                else
                {
                    SetAdapterType(dialogType, recyclerViewField);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }

        }

        /// <summary>
        /// Shows the dialog's progress bar while the fields load, then either fills the list or
        /// shows the dialog's retry layout.
        /// </summary>
        private async Task CheckForFieldData(ProgressBar progress, RecyclerView recyclerView, int dialogType, LinearLayout llRetry)
        {
            try
            {
                progress.Visibility = ViewStates.Visible;
                bool isFieldsSuccess = await CallFieldAPI();
                progress.Visibility = ViewStates.Gone;

                if (isFieldsSuccess)
                    SetAdapterType(dialogType, recyclerView);
                else
                    llRetry.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Builds a new adapter for the chosen list, subscribes the matching click handler and
        /// scrolls toward the item that is selected now.
        /// </summary>
        private void SetAdapterType(int dialogType, RecyclerView recyclerView)
        {
            try
            {
                int positon = 0;
                if (dialogType == GROUPBY)
                {
                    GroupByAdapter = new GroupByThenByAdapter(RequireActivity(), groupByFileds);
                    GroupByAdapter.ItemClick += OnGroupByItemClick;
                    recyclerView.SetAdapter(GroupByAdapter);
                    positon = groupByFileds.FindIndex(x => x.IsSelected);
                }
                else
                {
                    ThenByAdapter = new GroupByThenByAdapter(RequireActivity(), thenByFileds);
                    ThenByAdapter.ItemClick += OnThenByItemClick;
                    recyclerView.SetAdapter(ThenByAdapter);
                    positon = thenByFileds.FindIndex(x => x.IsSelected);
                }
                // Scrolling to one row above the selected one keeps a row of context above it: a
                // selection at index 5 scrolls to 4, while index 0 stays at 0.
                if (positon != 0)
                    positon--;
                recyclerView.GetLayoutManager().ScrollToPosition(positon);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Makes the clicked group field the only one selected, then rebuilds the then-by list
        /// because its choices depend on the group.
        /// </summary>
        private void OnGroupByItemClick(object sender, int position)
        {
            try
            {
                foreach (FieldResponse field in groupByFileds)
                    field.IsSelected = false;

                var selectedItem = groupByFileds[position];
                selectedItem.IsSelected = true;
                txtGruopSelect.Text = selectedItem.FieldName;

                // A FieldNo of 0 is the None entry: then-by is reset to None, the no-data panel is
                // shown and no tally is requested.
                if (selectedItem.FieldNo == 0)
                {
                    // A fresh list of copies from allFileds, with a None entry added at the top
                    // and marked selected.
                    thenByFileds = allFileds.ConvertAll(filed => filed.Clone());
                    thenByFileds.Insert(0, new FieldResponse { DerivedFormat = "", FieldName = "None", FieldNo = 0, FieldType = "TXT", IsSelected = true });
                    txtThenSelect.Text = thenByFileds[0].FieldName;

                    ShowNoData();
                    GroupByAdapter.NotifyItemChanged(position);
                    groupByDialog.Hide();
                }
                else
                {
                    thenByFileds = allFileds.ConvertAll(filed => filed.Clone());
                    // Here the None entry starts unselected; the check below selects it only if
                    // none of the copied fields carries a selection.
                    thenByFileds.Insert(0, new FieldResponse { DerivedFormat = "", FieldName = "None", FieldNo = 0, FieldType = "TXT", IsSelected = false });

                    // The field used for grouping is removed from the then-by choices, and the
                    // then-by text is reset to the first entry, which is None.
                    var singleItem = thenByFileds.SingleOrDefault(r => r.FieldNo == selectedItem.FieldNo);
                    if (singleItem != null)
                    {
                        thenByFileds.Remove(singleItem);
                        txtThenSelect.Text = thenByFileds[0].FieldName;
                    }

                    if (thenByFileds.FirstOrDefault(x => x.IsSelected) == null)
                        thenByFileds[0].IsSelected = true;

                    GroupByAdapter.NotifyItemChanged(position);
                    groupByDialog.Hide();
                    // The request uses the default isNestedListRequire of false, so a new group
                    // choice shows the flat list.
                    CallStudentTally();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Makes the clicked then-by field the only one selected, closes the dialog and requests
        /// the tally again.
        /// </summary>
        private void OnThenByItemClick(object sender, int position)
        {
            try
            {
                foreach (FieldResponse field in thenByFileds)
                    field.IsSelected = false;

                var selectedItem = thenByFileds[position];
                selectedItem.IsSelected = true;
                txtThenSelect.Text = selectedItem.FieldName;

                ThenByAdapter.NotifyItemChanged(position);
                groupByDialog.Hide();

                // A real then-by field (FieldNo not 0) asks for the nested expandable layout; None
                // asks for the flat list.
                if (selectedItem.FieldNo != 0)
                    CallStudentTally(true);
                else
                    CallStudentTally(false);
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Reads the FieldNo of the selected group-by and then-by items and requests the tally.
        /// While offline it shows the network message and leaves the panels unchanged. Any
        /// exception shows the retry panel.
        /// </summary>
        private async Task CallStudentTally(bool isNestedListRequire = false)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    ShowProgress();
                    var groupByFields = groupByFileds.FirstOrDefault(x => x.IsSelected).FieldNo;
                    var thenByFields = thenByFileds.FirstOrDefault(x => x.IsSelected).FieldNo;
                    // Writes timestamps before and after the request to the console.
                    System.Console.WriteLine("BeforeAPI=" +DateTime.Now.ToString());
                    var studentTallyResponse = await viewModel.GetStudentTally(UserDetails.GetSchoolCode(), UserDetails.GetUserGuid(), groupByFields, thenByFields);
                    System.Console.WriteLine("AfterAPI=" + DateTime.Now.ToString());
                    ParseStudenTallyResponse(studentTallyResponse, isNestedListRequire);
                }
                else
                {
                    Utils.NetworkMessage(RequireActivity());
                }
            }
            catch (Exception ex)
            {
                ShowRetryData();
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Puts the total in the header, then picks a layout. A total of 0 or no groups shows the
        /// no-data panel. Otherwise the nested flag chooses between the expandable list and the
        /// flat list, and only one of the two stays visible.
        /// </summary>
        private void ParseStudenTallyResponse(BaseEntity<StudentTallyResponse> studentTallyResponse, bool isNestedListRequire)
        {
            try
            {
                if (studentTallyResponse.IsResponseSuccess)
                {
                    totalCount.Text = studentTallyResponse.Response.Total.ToString();
                    if (studentTallyResponse.Response.Total == 0 || studentTallyResponse.Response.StudentTallyGroup.Count == 0)
                    {
                        ShowNoData();
                    }
                    else
                    {
                        if (isNestedListRequire)
                        {
                            recyclerView.Visibility = ViewStates.Gone;
                            expandableListView.Visibility = ViewStates.Visible;

                            adapterExpandableListView = new StudentTallyExpandebleAdapter(RequireActivity(), studentTallyResponse.Response.StudentTallyGroup);
                            expandableListView.SetAdapter(adapterExpandableListView);
                        }
                        else
                        {
                            expandableListView.Visibility = ViewStates.Gone;
                            recyclerView.Visibility = ViewStates.Visible;

                            recyclerView.SetBackgroundResource(Resource.Drawable.gray_glassborder);

                            var StudentTallyAdapter = new StudentTallyAdapter(RequireActivity(), studentTallyResponse.Response.StudentTallyGroup);
                            StudentTallyAdapter.ItemClick += Adapter_ItemClick;
                            recyclerView.SetAdapter(StudentTallyAdapter);
                        }
                        ShowMain();
                    }
                }
                else if (studentTallyResponse.IsUnauthorized)
                {
                    // After an unauthorized response only the alert is shown; the panels are not
                    // changed here.
                    Utils.UnAuthorizedAlert(RequireActivity());
                }
                else
                {
                    ShowRetryData();
                    // A failed response shows the retry panel and sets the total text to "00".
                    totalCount.Text = "00";
                }
            }
            catch (Exception ex)
            {
                ShowRetryData();
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Opens the student list for a tapped flat row, passing that group's count as text
        /// together with its student ids.
        /// </summary>
        private void Adapter_ItemClick(object sender, Entity.StudentTallyGroup item)
        {
            var studetsFragment = StudentListByIdsFragment.NewInstance(item.Count.ToString(), item.StudentIds);
            GotoNextFragment(studetsFragment);
        }

        /// <summary>
        /// Shows only the loading panel; called before each tally request.
        /// </summary>
        public void ShowProgress()
        {
            progress.Visibility = ViewStates.Visible;
            noData.Visibility = ViewStates.Gone;
            retry.Visibility = ViewStates.Gone;
            main.Visibility = ViewStates.Gone;
        }

        public void ShowRetryData()
        {
            progress.Visibility = ViewStates.Gone;
            noData.Visibility = ViewStates.Gone;
            retry.Visibility = ViewStates.Visible;
            main.Visibility = ViewStates.Gone;
        }

        public void ShowMain()
        {
            progress.Visibility = ViewStates.Gone;
            noData.Visibility = ViewStates.Gone;
            retry.Visibility = ViewStates.Gone;
            main.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// This method hides every panel except the no-data one.
        /// </summary>
        public void ShowNoData()
        {
            progress.Visibility = ViewStates.Gone;
            noData.Visibility = ViewStates.Visible;
            retry.Visibility = ViewStates.Gone;
            main.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Looks up the views once and keeps them in fields. It gives the flat list a vertical
        /// layout manager and a line decoration, and subscribes the expandable list's child clicks.
        /// </summary>
        private void InitViews()
        {
            fragmentView.FindViewById<TextView>(Resource.Id.txtStudentTally).Text = GetString(Resource.String.txtStudentsTally);
            recyclerView = fragmentView.FindViewById<RecyclerView>(Resource.Id.rvStudentTally);
            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            var itemDecoration = new ItemDecoreLine(RequireActivity(), 10);
            recyclerView.AddItemDecoration(itemDecoration);

            totalCount = fragmentView.FindViewById<TextView>(Resource.Id.textTotal);
            txtGruopSelect = fragmentView.FindViewById<TextView>(Resource.Id.txtGroupByValue);
            txtThenSelect = fragmentView.FindViewById<TextView>(Resource.Id.txtThenByValue);

            progress = fragmentView.FindViewById<LinearLayout>(Resource.Id.llProgress);
            main = fragmentView.FindViewById<LinearLayout>(Resource.Id.llMain);
            retry = fragmentView.FindViewById<LinearLayout>(Resource.Id.layoutLoadListError);
            noData = fragmentView.FindViewById<LinearLayout>(Resource.Id.llNoData);

            expandableListView = fragmentView.FindViewById<ExpandableListView>(Resource.Id.expandableListView);
            // Nested scrolling is turned on both on the view and through ViewCompat.
            expandableListView.NestedScrollingEnabled = true;
            expandableListView.ChildClick += ExpandableListView_ChildClick;
            ViewCompat.SetNestedScrollingEnabled(expandableListView, true);
        }

        /// <summary>
        /// Finds the tapped child by group index and child index in the adapter's data, then opens
        /// the student list with that entry's count and ids.
        /// </summary>
        private void ExpandableListView_ChildClick(object sender, ChildClickEventArgs e)
        {
            var student = adapterExpandableListView.GetData()[e.GroupPosition].StudentTallyDetails[e.ChildPosition];
            if(student != null)
            {
                var studetsFragment = StudentListByIdsFragment.NewInstance(student.Count.ToString(), student.StudentIds);
                GotoNextFragment(studetsFragment);
            }
        }

        /// <summary>
        /// Reads the count stored by NewInstance into total; without arguments, total keeps its
        /// previous value.
        /// </summary>
        private void GetArgument()
        {
            if (Arguments != null)
                total = Arguments.GetString(STUDENT_COUNT);
        }
    }
}
