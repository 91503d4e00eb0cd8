/*
 * Drives a search form for staff or students: the user picks a filter field from a list dialog,
 * enters a value as text, a date, a status or a set of grades, and the result is handed to
 * SearchResultFragment. The creation arguments feed the field request started in OnViewCreated,
 * whose result lands in the view model's AllFieldList. The grade list is fetched only when the
 * grade dialog needs it. selectedFieldId is the state every step reads: OnItemClick sets it,
 * SetFieldValue reshapes the input around it, and ValidateAndSearch, GetCriteria and PrepareString
 * turn it and the input into search arguments. A beginsWith flag kept through UserDetails drives
 * the two radio images.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;

namespace EvveVik.Android.Fragments.Search
{
	public class SearchStaffStudentBaseFragment : BaseFragment
	{
		/// <summary>
		/// Dialog mode passed to ShowFilterOrGradePopup, LoadRecyclerView and CheckForData; any
		/// value other than DIALOG_FILTER is treated as the grade dialog.
		/// </summary>
		public const int DIALOG_FILTER = 1;

		public const int DIALOG_GRADE = 2;

		/// <summary>
		/// Field numbers compared with selectedFieldId; these two fields get the spinner-style
		/// input instead of the edit text, and each builds its criteria value differently in
		/// GetCriteria.
		/// </summary>
		public const int GRADE_LEVEL_ID = 312;

		public const int STATUS_ID = 313;

		/// <summary>
		/// Matched against FieldResponse.FieldType to switch the input to a date picker.
		/// </summary>
		public const string DATE = "DAT";

		/// <summary>
		/// Used both to write the picked date into the edit text and to parse it back in
		/// GetCriteria, so the two must stay in step.
		/// </summary>
		public const string DATE_FORMATE = "MMM d, yyyy";

		/// <summary>
		/// Bundle keys written by NewInstance and read back by GetArguments.
		/// </summary>
		public const string EXCLUDE_FIELD = "excludeField";

		public const string PAGE = "page";

		public const string TYPE = "type";

		public const string IS_INCLUDE_FILED = "IsIncludeField";

		public const string IS_BEGINSWITH = "isBeginsWith";

		public const string CRETERIA = "creteria";

		public const string NAME_OR_ID = "nameOrID";

		public const string SELECTED_FIELDNAME = "selectedFieldName";

		/// <summary>
		/// Passed unchanged to GetAddressFields together with type and IsIncludeField.
		/// </summary>
		private string excludeField;

		/// <summary>
		/// Forwarded to SearchResultFragment.NewInstance when a search is launched.
		/// </summary>
		private int page;

		private string type;

		private bool IsIncludeField;

		private View fragmentView;

		private LinearLayout llBegins, llContains;

		private ImageView imgBegins, imgContains;

		private List<string> statusItems;

		public ISharedPreferences Prefs { get; set; }

		public SearchStudentStaffViewModel ViewModel { get; set; }

		public AlertDialog DialogPopup { get; set; }

		public List<EvveVik.Entity.GradeLevelResponse> GradeLevelListForAdapter { get; set; }

		public InputMethodManager InputMethodManager { get; set; }

		RelativeLayout relFilter;

		/// <summary>
		/// Field number currently chosen, 0 until a field is picked or restored. With 0,
		/// PrepareString sends the typed text as the name-or-ID value and GetCriteria adds no
		/// criterion.
		/// </summary>
		private int selectedFieldId;

		private EditText edtFilterValue;

		private TextView txFilter;

		private RelativeLayout relFilterSpinner;

		private TextView txtFilterValue;

		private TextView searchButton;

		/// <summary>
		/// Arguments go into a Bundle so Android can restore them when the fragment is recreated;
		/// GetArguments reads them back in OnViewCreated.
		/// </summary>
		public static SearchStaffStudentBaseFragment NewInstance(string excludeField, int page, string type, bool IsIncludeField)
		{
			SearchStaffStudentBaseFragment fragment = new SearchStaffStudentBaseFragment();
			Bundle bundle = new Bundle();
			bundle.PutString(EXCLUDE_FIELD, excludeField);
			bundle.PutInt(PAGE, page);
			bundle.PutString(TYPE, type);
			bundle.PutBoolean(IS_INCLUDE_FILED, IsIncludeField);
			fragment.Arguments = bundle;
			return fragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Prefs supplies schoolCode and UserGuID to the field and grade requests.
			Prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			fragmentView = inflater.Inflate(EvveVik.Android.Resource.Layout.fragment_staff_student_search, container, false);
			return fragmentView;
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// The key must match the one read in OnViewCreated.
			outState.PutInt("SelectedFiedID", selectedFieldId);
			System.Console.WriteLine("SelectedFiedID OnSaveInstanceState=" + selectedFieldId.ToString());
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// Restores the chosen field after recreation; without this, selectedFieldId would fall
			// back to 0.
			if (savedInstanceState != null)
			{
				selectedFieldId = savedInstanceState.GetInt("SelectedFiedID");
				System.Console.WriteLine("SelectedFiedID OnCreate=" + selectedFieldId.ToString());
			}

			try
			{
				// ViewModelProvider(this) scopes the view model to this fragment, so AllFieldList
				// survives a configuration change.
				ViewModel = new ViewModelProvider(this).Get(Java.Lang.Class.FromType(typeof(SearchStudentStaffViewModel))) as SearchStudentStaffViewModel;
				GetArguments();
				statusItems = new List<string> { "ACTIVE", "INACTIVE" };
				InitView();
				// Started without awaiting. The view is shown at once, and AllFieldList stays null
				// until the response arrives, which ValidateAndSearch and LoadRecyclerView both
				// allow for.
				CallFieldAPI();
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		/// <summary>
		/// Binds the form views and hooks their events; it must run before OnResume touches the
		/// radio images.
		/// </summary>
		private void InitView()
		{

			InputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
			relFilter = fragmentView.FindViewById<RelativeLayout>(EvveVik.Android.Resource.Id.relFilter);
			edtFilterValue = fragmentView.FindViewById<EditText>(EvveVik.Android.Resource.Id.edtFilterValue);
			edtFilterValue.Enabled = true;
			edtFilterValue.Visibility = ViewStates.Visible;
			edtFilterValue.EditorAction += EdtFilterValue_EditorAction;
			txFilter = fragmentView.FindViewById<TextView>(EvveVik.Android.Resource.Id.txFilter);
			relFilterSpinner = fragmentView.FindViewById<RelativeLayout>(EvveVik.Android.Resource.Id.relFilterSpinner);
			// The spinner-style row is shown only for grade and status fields, as set later by
			// SetFieldValue.
			relFilterSpinner.Visibility = ViewStates.Gone;
			txtFilterValue = fragmentView.FindViewById<TextView>(EvveVik.Android.Resource.Id.txtFilterValue);
			txtFilterValue.Text = "";
			searchButton = fragmentView.FindViewById<TextView>(EvveVik.Android.Resource.Id.searchBtn);
			searchButton.Click += SearchButton_Click;
			relFilter.Click += RelFilter_Click;
			// new Add Option toggling"BeginsWith" and "Contains"

			llBegins = fragmentView.FindViewById<LinearLayout>(EvveVik.Android.Resource.Id.llBegins);
			imgBegins = fragmentView.FindViewById<ImageView>(EvveVik.Android.Resource.Id.imgBegins);
			llContains = fragmentView.FindViewById<LinearLayout>(EvveVik.Android.Resource.Id.llContains);
			imgContains = fragmentView.FindViewById<ImageView>(EvveVik.Android.Resource.Id.imgContains);

			// Removing before adding keeps exactly one subscription, since OnResume repeats the
			// same pair.
			llBegins.Click -= Begins_Click;
			llBegins.Click += Begins_Click;
			llContains.Click -= Contains_Click;
			llContains.Click += Contains_Click;

		}
		private void EdtFilterValue_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			DisableKeyboard();
			// DisableKeyboard runs for any editor action; only the keyboard's Search action starts
			// a search.
			if (e.ActionId == ImeAction.Search)
			{
				ValidateAndSearch();
			}

		}


		public void DisableKeyboard()
		{
			try
			{
				// The keyboard is hidden only while the input method is taking text; the edit
				// text's window token identifies the window to hide it from.
				if (InputMethodManager.IsAcceptingText)
				{
					InputMethodManager.HideSoftInputFromWindow(edtFilterValue.WindowToken, HideSoftInputFlags.None);

				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}


		private void Contains_Click(object sender, EventArgs e)
		{
			// The choice takes effect only while the parent SearchFragment shows its llSchoolName
			// row; otherwise the click does nothing. The flag is stored so HandleSearchOption can
			// restore the radio images on resume.
			if (((SearchFragment)ParentFragment).llSchoolName.Visibility == ViewStates.Visible)
			{
				UserDetails.SaveItem("beginsWith", false);
				imgBegins.SetImageResource(Resource.Drawable.radio_off);
				imgContains.SetImageResource(Resource.Drawable.radio_on);
			}
		}



		/// <summary>
		/// Stores true and flips the radio images the opposite way from Contains_Click, under the
		/// same visibility condition.
		/// </summary>
		private void Begins_Click(object sender, EventArgs e)
		{
			if (((SearchFragment)ParentFragment).llSchoolName.Visibility == ViewStates.Visible)
			{


				UserDetails.SaveItem("beginsWith", true);
				imgBegins.SetImageResource(Resource.Drawable.radio_on);
				imgContains.SetImageResource(Resource.Drawable.radio_off);
			}
		}

		public override void OnResume()
		{
			base.OnResume();
			// Reapplies the stored beginsWith choice to the images each time the fragment returns.
			HandleSearchOption();
			llBegins.Click -= Begins_Click;
			llBegins.Click += Begins_Click;
			llContains.Click -= Contains_Click;
			llContains.Click += Contains_Click;
		}


		private void HandleSearchOption()
		{
			// Defaults to true, so with nothing stored the Begins option shows as selected.
			if (UserDetails.GetItem("beginsWith", true))
			{
				imgBegins.SetImageResource(Resource.Drawable.radio_on);
				imgContains.SetImageResource(Resource.Drawable.radio_off);
			}
			else
			{
				imgBegins.SetImageResource(Resource.Drawable.radio_off);
				imgContains.SetImageResource(Resource.Drawable.radio_on);
			}
		}

		private void SearchButton_Click(object sender, EventArgs e)
		{
			DisableKeyboard();
			ValidateAndSearch();
		}

		/// <summary>
		/// Checks run in order. The field list must be loaded and the chosen field looked up. A
		/// grade field then needs at least one selected entry, and any other field needs text in
		/// either the edit text or the spinner text. Each failure shows the same alert.
		/// </summary>
		private void ValidateAndSearch()
		{
			try
			{
				if (ViewModel.AllFieldList == null)
				{
					Utils.AlertMessageWithTitle(Activity, Resources.GetString(Resource.String.title_please_enter_all_fields), Resources.GetString(Resource.String.message_please_enter_all_fields));
					return;
				}
				// Looks up the field entry whose FieldNo equals selectedFieldId; the first match
				// is used.
				var selectedField = ViewModel.AllFieldList.Where(x => x.FieldNo == selectedFieldId).ToList()[0];
				if (selectedField != null)
				{
					if (selectedFieldId == GRADE_LEVEL_ID)

					{

						var count = 0;
						if (GradeLevelListForAdapter != null)
						{
							// Counts grades flagged IsSelected. A null list counts as zero, so the
							// alert fires if the grade dialog has never loaded data.
							count = GradeLevelListForAdapter.FindAll(x => x.IsSelected).ToList().Count;
						}
						if (count == 0)
						{
							Utils.AlertMessageWithTitle(Activity, Resources.GetString(Resource.String.title_please_enter_all_fields), Resources.GetString(Resource.String.message_please_enter_all_fields));
						}
						else
						{
							PrepareString(selectedField);
						}
					}
					else if (string.IsNullOrEmpty(edtFilterValue.Text.Trim()) && string.IsNullOrEmpty(txtFilterValue.Text.Trim()))
					{
						Utils.AlertMessageWithTitle(Activity, Resources.GetString(Resource.String.title_please_enter_all_fields), Resources.GetString(Resource.String.message_please_enter_all_fields));
					}
					else
					{
						PrepareString(selectedField);
					}
				}
			}

			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		/// <summary>
		/// Builds the criterion string "F&lt;field number&gt;=&lt;value&gt;"; for example, grade
		/// level with grades of IDs 3 and 5 selected gives "F312=3,5". It returns an empty string
		/// when AllFieldList is null, when selectedFieldId is 0, or when building throws, since the
		/// exception is only logged.
		/// </summary>
		private String GetCriteria(FieldResponse selectedField)
		{
			StringBuilder Creteria = new StringBuilder();
			try
			{
				if (ViewModel.AllFieldList != null)
				{
					string Value = null;
					if (selectedFieldId == GRADE_LEVEL_ID)
					{
						var seletedGrades = GradeLevelListForAdapter.Where(x => x.IsSelected).ToList();
						StringBuilder sb = new StringBuilder();
						for (int i = 0; i < seletedGrades.Count; i++)
						{
							// IDs are joined with commas and no trailing comma, because the
							// separator is appended only before another item.
							sb.Append(seletedGrades[i].ID);
							if (i < seletedGrades.Count - 1)
							{
								sb.Append(",");
							}

						}
						Value = sb.ToString();
					}
					else if (selectedFieldId == STATUS_ID)
					{
						// The status value is taken from the spinner text as displayed.
						Value = txtFilterValue.Text;
					}
					else if (selectedField.FieldType == DATE)
					{
						// Parses the picker's "MMM d, yyyy" text and rewrites it as year-month-day
						// with a zero time. The 12-hour hh pattern renders that midnight as 12, so
						// the time part is 12:00:00:000.
						Value = DateTime.ParseExact(edtFilterValue.Text.Trim(), DATE_FORMATE, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd hh:mm:ss:000", CultureInfo.InvariantCulture);
					}
					else
					{
						Value = edtFilterValue.Text.Trim();
					}
					if (selectedFieldId != 0)
					{
						Creteria.Append("F" + selectedFieldId.ToString() + "=" + Value);
					}
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
			return Creteria.ToString();
		}

		/// <summary>
		/// Decides the arguments for SearchResultFragment. With field 0, the trimmed text is sent
		/// as name-or-ID and the criteria is empty. Otherwise the name-or-ID is empty and the
		/// criteria carries the value.
		/// </summary>
		private void PrepareString(FieldResponse selectedField)
		{
			try
			{
				string NameOrIDValue;
				if (selectedFieldId == 0)
				{
					NameOrIDValue = edtFilterValue.Text.Trim();
				}
				else {
					NameOrIDValue = "";
				}

				string SelectedFieldName;
				// The field name is also left empty for grade level, so only other non-zero fields
				// pass a name along.
				if (selectedFieldId == 0 || selectedFieldId == GRADE_LEVEL_ID)
				{
					SelectedFieldName = "";
				}
				else {
					SelectedFieldName = selectedField.FieldName;
				}
				var fragment = SearchResultFragment.NewInstance(page, NameOrIDValue, GetCriteria(selectedField), SelectedFieldName);
				GotoNextFragment(fragment);
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		private void RelFilter_Click(object sender, EventArgs e)
		{
			// Same parent visibility gate as the radio options.
			if (((SearchFragment)ParentFragment).llSchoolName.Visibility == ViewStates.Visible)
			{
				ShowFilterOrGradePopup(DIALOG_FILTER);

			}
		}
		/// <summary>
		/// Builds a fresh AlertDialog from one layout on each call. Filter mode hides the OK button
		/// because picking a field closes the dialog itself. Grade mode shows OK so several grades
		/// can be ticked before SetGradeData runs.
		/// </summary>
		public void ShowFilterOrGradePopup(int dialogType)
		{
			try
			{
				DialogPopup = new AlertDialog.Builder(Context).Create();
				View view = LayoutInflater.Inflate(EvveVik.Android.Resource.Layout.dialog_search_filter, null);
				TextView tvHeader = view.FindViewById<TextView>(Resource.Id.tv_lbl_title);
				tvHeader.Text = Resources.GetString(Resource.String.label_fields);
				TextView tv_ok = view.FindViewById<TextView>(Resource.Id.tv_ok);
				// DialogPopup is replaced on each call, so every handler reaches the latest dialog
				// through the property.
				tv_ok.Click += Tv_ok_Click;
				if (dialogType == DIALOG_FILTER)
				{
					TextView title = view.FindViewById<TextView>(Resource.Id.title);
					title.Text = Resources.GetString(Resource.String.label_select_field);
					TextView tvLblTitle = view.FindViewById<TextView>(Resource.Id.tv_lbl_title);
					tvLblTitle.Text = Resources.GetString(Resource.String.label_fields);
					tv_ok.Visibility = ViewStates.Gone;
				}
				else
				{
					TextView tvLblTitle = view.FindViewById<TextView>(Resource.Id.tv_lbl_title);
					tvLblTitle.Text = Resources.GetString(Resource.String.label_select_grade_s);
					TextView title = view.FindViewById<TextView>(Resource.Id.title);
					title.Text = Resources.GetString(Resource.String.label_select_one_grads);
					tv_ok.Visibility = ViewStates.Visible;

				}
				// Cancel only hides the dialog; grade selections made in it stay on
				// GradeLevelListForAdapter.
				view.FindViewById<TextView>(Resource.Id.tv_btn_cancel).Click += (sender, e) =>
				{
					DialogPopup.Hide();
				};
				LoadRecyclerView(view, dialogType);
				// Not cancelable, so the dialog closes only through Cancel, OK or a field pick.
				DialogPopup.SetCancelable(false);
				DialogPopup.SetView(view);
				DialogPopup.Show();
				// Width is the device width minus 100 pixels, and -2 is the wrap-content constant
				// for height. On a 1080-pixel-wide screen, the dialog is 980 pixels wide.
				DialogPopup.Window.SetLayout(Reusables.DeviceWidthPixal - 100, -2);
				DialogPopup.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		private void LoadRecyclerView(View view, int dialogType)
		{
			try
			{
				var progress = view.FindViewById<ProgressBar>(Resource.Id.progressBar);
				progress.Visibility = ViewStates.Gone;
				var llRetry = view.FindViewById<LinearLayout>(Resource.Id.llRetry);
				llRetry.Visibility = ViewStates.Gone;
				var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.filterRecyclerView);
				recyclerView.SetLayoutManager(new LinearLayoutManager(view.Context));
				ItemDecoreLine itemDecore = new ItemDecoreLine(RequireActivity(), 20);
				recyclerView.AddItemDecoration(itemDecore);
				// Fixed list height of three fifths of the screen height, using integer division;
				// a 2000-pixel device height gives 2000 * 3 / 5 = 1200.
				recyclerView.LayoutParameters.Height = Reusables.DeviceHeightPixal * 3 / 5;
				// Retry reruns the same load after hiding the retry row.
				view.FindViewById<TextView>(Resource.Id.btn_retry).Click += (object c, EventArgs e) =>
				{
					llRetry.Visibility = ViewStates.Gone;
					CheckForData(progress, recyclerView, llRetry, dialogType);
				};
				// Both lists must hold items to skip loading, even though each dialog uses only
				// one of them; otherwise CheckForData fetches what the chosen mode needs.
				// CheckForData is called without awaiting, so this method returns while loading is
				// still going.
				if (ViewModel.AllFieldList == null || ViewModel.AllFieldList.Count == 0 || GradeLevelListForAdapter == null || GradeLevelListForAdapter.Count == 0)
				{
					CheckForData(progress, recyclerView, llRetry, dialogType);
				}
				else
				{
					SetAdapterType(recyclerView, dialogType);
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}
		private void SetAdapterType(RecyclerView recyclerView, int dialogType)
		{
			try
			{
				// Field mode passes the current selectedFieldId to the adapter. Grade mode hands
				// over GradeLevelListForAdapter itself, the same list later read by SetGradeData
				// and GetCriteria.
				if (dialogType == DIALOG_FILTER)
				{
					var adapter = new SearchFieldAdapter(RequireActivity(), ViewModel.AllFieldList, selectedFieldId);
					adapter.ItemClick += OnItemClick;
					recyclerView.SetAdapter(adapter);
				}
				else
				{
					var adapter = new SearchGradesAdapter(RequireActivity(), GradeLevelListForAdapter);
					recyclerView.SetAdapter(adapter);
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		/// <summary>
		/// Raised by SearchFieldAdapter with the picked field number. It closes the dialog, stores
		/// the number and rebuilds the label and input for that field.
		/// </summary>
		private void OnItemClick(object sender, int fieldNo)
		{
			try
			{
				Utils.LogDebug("TAG", "selected" + fieldNo);
				DialogPopup.Hide();

				var selectedField = ViewModel.AllFieldList.Where(x => x.FieldNo == fieldNo).ToList()[0];
				selectedFieldId = selectedField.FieldNo;
				SetNameData(selectedField);
				SetFieldValue(selectedField);
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		private void SetNameData(FieldResponse selectedField)
		{
			try
			{
				txFilter.Text = selectedField.FieldName;
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		/// <summary>
		/// All click handlers are removed first, so switching between field kinds never leaves an
		/// earlier handler attached or stacks a duplicate.
		/// </summary>
		private void SetFieldValue(FieldResponse selectedField)
		{
			try
			{
				txtFilterValue.SetOnClickListener(null);
				relFilterSpinner.Click -= RelFilterSpinner_Click;
				edtFilterValue.Click -= DOBClick;
				txtFilterValue.Click -= TxtFilterValue_Click;
				// Branches are checked in order: grade, status, date, then plain text. The grade
				// and status numbers therefore win over FieldType.
				if (selectedFieldId == GRADE_LEVEL_ID)
				{
					edtFilterValue.Visibility = ViewStates.Gone;
					relFilterSpinner.Visibility = ViewStates.Visible;
					txtFilterValue.Text = Resources.GetString(Resource.String.label_select_grade_s);
					relFilterSpinner.Click += RelFilterSpinner_Click;
					txtFilterValue.Click += TxtFilterValue_Click;
				}
				else if (selectedFieldId == STATUS_ID)
				{
					edtFilterValue.Visibility = ViewStates.Gone;
					relFilterSpinner.Visibility = ViewStates.Visible;
					// Status starts with the active_status string and gets its own click listener
					// in place of the grade handlers.
					txtFilterValue.Text = GetString(Resource.String.active_status);
					txtFilterValue.SetTextColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.SearchFormFontColor)));
					txtFilterValue.SetOnClickListener(new GradeStatusClickListener(this, true, txtFilterValue));

				}
				else if (selectedField.FieldType == DATE)
				{
					txtFilterValue.Text = "";
					edtFilterValue.Visibility = ViewStates.Visible;
					relFilterSpinner.Visibility = ViewStates.Gone;
					edtFilterValue.Text = "";
					// Not focusable but clickable, so a tap opens the date picker instead of the
					// keyboard.
					edtFilterValue.Focusable = false;
					edtFilterValue.Clickable = true;
					edtFilterValue.Hint = "Select " + selectedField.FieldName;
					edtFilterValue.Click += DOBClick;
				}
				else
				{
					edtFilterValue.Visibility = ViewStates.Visible;
					relFilterSpinner.Visibility = ViewStates.Gone;
					txtFilterValue.Text = "";
					edtFilterValue.Text = "";
					// Plain text fields undo the date setup, making the edit text focusable again.
					edtFilterValue.Focusable = true;
					edtFilterValue.FocusableInTouchMode = true;
					edtFilterValue.Enabled = true;
					edtFilterValue.Hint = "Enter " + selectedField.FieldName;
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}
		private void TxtFilterValue_Click(object sender, EventArgs e)
		{
			if (selectedFieldId == GRADE_LEVEL_ID)
			{
				ShowFilterOrGradePopup(DIALOG_GRADE);
			}
		}

		private void RelFilterSpinner_Click(object sender, EventArgs e)
		{
			if (selectedFieldId == GRADE_LEVEL_ID)
			{
				ShowFilterOrGradePopup(DIALOG_GRADE);
			}
		}

		/// <summary>
		/// Opens a DatePickerFragment limited to dates up to now. It starts on today when the edit
		/// text is empty, otherwise on the date already in it. The callback writes the picked date
		/// back in DATE_FORMATE.
		/// </summary>
		private void DOBClick(object sender, EventArgs e)
		{
			try
			{
				EditText et = sender as EditText;
				var minTime = DateTime.MinValue;
				var maxTime = DateTime.Now;
				DateTime selectedDate;
				if (et.Text == "")
				{
					selectedDate = DateTime.Now;
				}
				else
				{
					// The existing text was written in the invariant culture, and is read back in it.
					selectedDate = Convert.ToDateTime(et.Text, CultureInfo.InvariantCulture);
				}
				DatePickerFragment.NewInstance(delegate (DateTime time)
				{

					et.Text = time.ToString(DATE_FORMATE, CultureInfo.InvariantCulture);
				}, minTime, maxTime, selectedDate).Show(FragmentManager, DatePickerFragment.TAG);
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }


		}
		/// <summary>
		/// OK button of the grade dialog: hides the dialog and updates the spinner text from the
		/// grade flags.
		/// </summary>
		private void Tv_ok_Click(object sender, EventArgs e)
		{
			DialogPopup.Hide();
			SetGradeData();
		}

		/// <summary>
		/// Summarises the selection: none shows the label_select_grade_s prompt, one shows that
		/// grade's Name, and three would show "3 " followed by label_selected.
		/// </summary>
		private void SetGradeData()
		{
			try
			{
				var selectedGrades = GradeLevelListForAdapter.Where(x => x.IsSelected).ToList();
				if (selectedGrades.Count == 0)
				{
					txtFilterValue.Text = Resources.GetString(Resource.String.label_select_grade_s);
				}
				else if (selectedGrades.Count == 1)
				{

					txtFilterValue.Text = selectedGrades.FirstOrDefault(x => x.IsSelected).Name;
				}
				else
				{
					txtFilterValue.Text = selectedGrades.Count.ToString() + " " + Resources.GetString(Resource.String.label_selected);
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}



		/// <summary>
		/// Shows the progress bar while loading, then either fills the list or, when the loader
		/// returns false, shows the retry row. The field request is skipped when AllFieldList
		/// already has items; the grade request runs every time.
		/// </summary>
		private async Task CheckForData(ProgressBar progress, RecyclerView recyclerView, LinearLayout llRetry, int dialogType)
		{
			try
			{
				progress.Visibility = ViewStates.Visible;
				bool rsponse;
				if (dialogType == DIALOG_FILTER)
				{
					if (ViewModel.AllFieldList == null || ViewModel.AllFieldList.Count == 0) { rsponse = await CallFieldAPI(); } else { rsponse = true; };

				}
				else
				{
					rsponse = await CallGradeAPI();
				}
				progress.Visibility = ViewStates.Gone;
				if (rsponse)
				{
					SetAdapterType(recyclerView, dialogType);
				}
				else
				{
					llRetry.Visibility = ViewStates.Visible;
				}

			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}
		/// <summary>
		/// When offline, it shows Utils.NetworkMessage and returns false without a request.
		/// Otherwise it returns the result of ParseFiledsResponse, using the creation arguments and
		/// the stored schoolCode.
		/// </summary>
		private async Task<bool> CallFieldAPI()
		{
			try
			{
				if (Utils.IsConnected(RequireActivity()))
				{
					var addressFiledResponse = await ViewModel.GetAddressFields(Prefs.GetString("schoolCode", ""), type, IsIncludeField, excludeField);
					return ParseFiledsResponse(addressFiledResponse);
				}
				else
				{
					Utils.NetworkMessage(RequireActivity());
					return false;
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); return false; }
		}

		/// <summary>
		/// Only a successful, non-empty response replaces AllFieldList, filtered through
		/// GetFieldForSearch. An empty success returns false, which shows the retry row. An
		/// unauthorized or other failed response, or an exception, returns true, so CheckForData
		/// goes on to set an adapter from the existing list.
		/// </summary>
		private bool ParseFiledsResponse(BaseEntity<List<FieldResponse>> addressFiledsResponse)
		{
			try
			{
				if (addressFiledsResponse.IsResponseSuccess)
				{
					if (addressFiledsResponse.Response != null && addressFiledsResponse.Response.Count > 0)
					{
						ViewModel.AllFieldList = ViewModel.GetFieldForSearch(addressFiledsResponse.Response, true);
						return true;
					}
					else { return false; }
				}
				else if (addressFiledsResponse.IsUnauthorized)
				{
					Utils.UnAuthorizedAlert(RequireActivity());
					return true;
				}
				else
				{
					return true;
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); return true; }
		}

		/// <summary>
		/// Same connectivity check as CallFieldAPI; it sends the stored schoolCode and UserGuID.
		/// </summary>
		private async Task<bool> CallGradeAPI()
		{
			try
			{
				if (Utils.IsConnected(RequireActivity()))
				{
					var gradeLevelResponse = await ViewModel.GetGradeLevel(Prefs.GetString("schoolCode", ""), Prefs.GetString("UserGuID", ""));
					return ParseGradeLevelResponse(gradeLevelResponse);
				}
				else
				{
					Utils.NetworkMessage(RequireActivity());
					return false;
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); return false; }
		}

		/// <summary>
		/// A successful, non-empty grade list is stored both on the view model and in
		/// GradeLevelListForAdapter, which the adapter and the criteria read. The other outcomes
		/// return the same values as ParseFiledsResponse.
		/// </summary>
		private bool ParseGradeLevelResponse(BaseEntity<UserAppSettingDetails> gradeLevelResponse)
		{
			try
			{
				if (gradeLevelResponse.IsResponseSuccess)
				{
					var result = ViewModel.GetGradeFromUserAppSetting(gradeLevelResponse.Response);
					if (result != null && result.Count > 0)
					{
						ViewModel.AllGradeLevelList = result;
						GradeLevelListForAdapter = result;
						return true;
					}
					else
					{
						return false;
					}
				}
				else if (gradeLevelResponse.IsUnauthorized)
				{
					Utils.UnAuthorizedAlert(RequireActivity());
					return true;
				}
				else
				{
					return true;
				}
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); return true; }
		}
		/// <summary>
		/// Rebinds the two radio rows and images from the given view instead of fragmentView; no
		/// click handlers are attached here.
		/// </summary>
		public void InitFilterView(View view)
		{
			try
			{
				llBegins = view.FindViewById<LinearLayout>(Resource.Id.llBegins);
				imgBegins = view.FindViewById<ImageView>(Resource.Id.imgBegins);
				llContains = view.FindViewById<LinearLayout>(Resource.Id.llContains);
				imgContains = view.FindViewById<ImageView>(Resource.Id.imgContains);
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

		/// <summary>
		/// Reads back the values NewInstance stored; with no arguments, the fields keep their
		/// defaults.
		/// </summary>
		private void GetArguments()
		{
			if (Arguments != null)
			{
				excludeField = Arguments.GetString(EXCLUDE_FIELD);
				page = Arguments.GetInt(PAGE);
				type = Arguments.GetString(TYPE);
				IsIncludeField = Arguments.GetBoolean(IS_INCLUDE_FILED);
			}
		}

		/// <summary>
		/// Shows the status popup menu anchored on the given view. The chosen item's title is
		/// written into that view, so it must be a TextView.
		/// </summary>
		public void Status_Click(View view)
		{
			try
			{
				var popup = new PopupMenu(RequireActivity(), view);
				popup.MenuItemClick -= (sender, e) =>
				{
					Popup_MenuItemClick(sender, e, view);
				};
				popup.MenuItemClick += (sender, e) =>
				{
					Popup_MenuItemClick(sender, e, view);
				};
				popup.MenuInflater.Inflate(Resource.Menu.search_staff_student_status_popup_menu, popup.Menu);
				popup.Show();
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}
		private void Popup_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e, View view)
		{
			try
			{
				((TextView)view).Text = e.Item.TitleFormatted.ToString();
				System.Console.WriteLine("ok=" + e.Item.TitleFormatted);
			}
			catch (Exception ex) { Utils.LogException(RequireActivity(), ex); }
		}

	}
}
