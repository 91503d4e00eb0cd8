/*
 * Lets the user choose who a notification goes to: students, contacts or both, and for contacts
 * the household scope and whether to reach all contacts, primary contacts only, or contacts with
 * chosen relationships. OnCreate binds the views, sets the default choices and starts
 * GetRelationship, which picks the district or school service from a stored flag and fills the
 * RecyclerView with the returned relationships. The adapter reports each ticked or unticked
 * relationship through CheckBoxChecked. Next checks the choices, StoringData writes them into the
 * JSON "summary" preference, and the summary screen is opened for a result that this screen passes
 * back to its own caller before closing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;
using Newtonsoft.Json;
using Exception = System.Exception;
using Application = Android.App.Application;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// The screen implements IContactAndRelation so that SetContactRelationAdapter can hand itself
    /// to ContactAndRelationAdapter as both the context and the callback target for
    /// CheckBoxChecked.
    /// </summary>
    [Activity(Label = "ContactAndRelation", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class ContactAndRelationActivity : BaseActivity, IContactAndRelation
    {
        private RecyclerView rc_contacts;
        /// <summary>
        /// Holds the last successful relationship list; it stays null until a fetch succeeds, and
        /// RadioButtonClick_Relation reuses it instead of fetching again.
        /// </summary>
        private List<RelationshipResponse> contactData;
        private LinearLayout ll_ContactFullLayout, ll_progressbar, ll_relationData;
        private Switch switch_Students, switch_Contacts;
        private RadioButton rb_allcontacts;
        /// <summary>
        /// Three states: false means all contacts, true means primary only, and null means by
        /// relationship; StoringData copies it to OnlyToPrimary only when the contacts switch is
        /// on.
        /// </summary>
        private bool? onlyPrimary;
        /// <summary>
        /// Both household flags are true when the household-and-non-household option is chosen;
        /// byRelation is true only while the by-relationship option is chosen.
        /// </summary>
        private bool household, nonHousehold, byRelation;
        /// <summary>
        /// Set to true only when a fetch succeeds with an empty list, so that choosing by
        /// relationship later shows the no-relationship alert again.
        /// </summary>
        private bool handlingNorelation;
        private RelativeLayout ll_relation;
        private BaseEntity<List<RelationshipResponse>> relatioshipResponse;
        /// <summary>
        /// Static, so it is shared by every instance of this screen; OnCreate replaces it with an
        /// empty list, so a new screen starts with nothing ticked, while a return from the summary
        /// keeps the ticked relationships.
        /// </summary>
        private static List<string> RelationList { get; set; }

        /// <summary>
        /// Private app preferences under KEY_PREFERENCE, read for the summary JSON, the school
        /// code, the district flag and the selected school list.
        /// </summary>
        private ISharedPreferences prefs;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activityContactsAndRelation);
                // Opened before the rest of the setup because GetRelationship, started at the end
                // of OnCreate, reads the school code and district flag from it.
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

                ImageView btnback = FindViewById<ImageView>(Resource.Id.toolbar_back);
                TextView tvnext = FindViewById<TextView>(Resource.Id.tv_Next);
                rc_contacts = FindViewById<RecyclerView>(Resource.Id.rc_contacts);
                ll_ContactFullLayout = FindViewById<LinearLayout>(Resource.Id.ll_Contacts);
                LinearLayout student_Checked = FindViewById<LinearLayout>(Resource.Id.ll_Students);
                LinearLayout contact_Checked = FindViewById<LinearLayout>(Resource.Id.ll_Contact);
                ll_relation = FindViewById<RelativeLayout>(Resource.Id.ll_relAfterSummaery);
                ll_progressbar = FindViewById<LinearLayout>(Resource.Id.ll_progressbar);
                ll_relationData = FindViewById<LinearLayout>(Resource.Id.ll_ContactData);
                RadioButton rb_householdandnonhouse = FindViewById<RadioButton>(Resource.Id.rb_both);
                RadioButton rb_household = FindViewById<RadioButton>(Resource.Id.rb_householdonly);
                RadioButton rb_nohousehold = FindViewById<RadioButton>(Resource.Id.rb_nohousehold);
                rb_allcontacts = FindViewById<RadioButton>(Resource.Id.rb_all);
                RadioButton rb_primary = FindViewById<RadioButton>(Resource.Id.rb_primary);
                RadioButton rb_relation = FindViewById<RadioButton>(Resource.Id.rb_relation);
                switch_Students = FindViewById<Switch>(Resource.Id.switch_students);
                switch_Contacts = FindViewById<Switch>(Resource.Id.switch_contacts);

                // These defaults stand until the user clicks a radio button, so a user who never
                // touches the options sends to household contacts only, all contacts.
                onlyPrimary = false;
                household = true;
                nonHousehold = false;
                byRelation = false;
                RelationList = new List<string>();
                RecyclerView.LayoutManager mLayoutManager = new LinearLayoutManager(this);
                rc_contacts.SetLayoutManager(mLayoutManager);


                btnback.Click += Img_Back_Click;
                tvnext.Click += Tv_next_Click;
                student_Checked.Click += Ll_Students_Click;
                contact_Checked.Click += Ll_Contacts_Click;
                rb_householdandnonhouse.Click += RadioButtonClick;
                rb_household.Click += RadioButtonClick;
                rb_nohousehold.Click += RadioButtonClick;
                rb_allcontacts.Click += RadioButtonClick_Relation;
                rb_primary.Click += RadioButtonClick_Relation;
                rb_relation.Click += RadioButtonClick_Relation;

                switch_Students.CheckedChange += Switch_Students_CheckedChange;
                switch_Contacts.CheckedChange += Switch_Contacts_CheckedChange;

                // This only reflects the checked state given in the layout, because no click has
                // happened yet; the relation panel starts hidden unless the layout checks that
                // button.
                if (rb_relation.Checked)
                {
                    ll_relation.Visibility = ViewStates.Visible;
                }
                else
                {
                    ll_relation.Visibility = ViewStates.Gone;
                }

                // The returned task is not awaited, so OnCreate finishes while the fetch runs;
                // errors from the fetch are caught inside GetRelationship, not by this try block.
                GetRelationship();
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }

        protected override void OnStart()
        {
            try
            {
                base.OnStart();
                // Reopens the preferences if OnCreate threw before assigning them, so later reads
                // do not hit a null reference.
                if (prefs == null)
                {
                    prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);
                }
            }
            catch (Exception Ex)
            {
                Utils.LogException(this, Ex);
            }
        }

        private void Switch_Students_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            StudentChecked();
        }

        private void Switch_Contacts_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ContactChecked();
        }

        private void Ll_Students_Click(object sender, EventArgs e)
        {
            StudentChecked();
        }
        private void Ll_Contacts_Click(object sender, EventArgs e)
        {
            ContactChecked();
        }
        private void StudentChecked()
        {
            try
            {
                if (switch_Students.Checked)
                {
                    switch_Students.Checked = true;
                }
                else
                {
                    switch_Students.Checked = false;
                }
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }

        /// <summary>
        /// Shows or hides the contact options panel to match the contacts switch. Writing back the
        /// same Checked value does not raise CheckedChange again, because Android only raises it
        /// when the state actually changes.
        /// </summary>
        private void ContactChecked()
        {
            try
            {
                if (switch_Contacts.Checked)
                {
                    switch_Contacts.Checked = true;
                    ll_ContactFullLayout.Visibility = ViewStates.Visible;
                }
                else
                {
                    switch_Contacts.Checked = false;
                    ll_ContactFullLayout.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }
        /// <summary>
        /// The chosen option is found by comparing the button's visible text with string resources.
        /// Any text other than the two single options falls into the last branch and sets both
        /// flags; for example, choosing non-household only gives household false and nonHousehold
        /// true.
        /// </summary>
        private void RadioButtonClick(object sender, EventArgs e)
        {
            try
            {
                RadioButton rd = (RadioButton)sender;
                if (rd.Text == Resources.GetString(Resource.String.Householdonly))
                {
                    household = true;
                    nonHousehold = false;
                }
                else if (rd.Text == Resources.GetString(Resource.String.NonHouseholdOnly))
                {
                    household = false;
                    nonHousehold = true;
                }
                else
                {
                    household = true;
                    nonHousehold = true;
                }

            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }

        /// <summary>
        /// Matches on the visible text, as RadioButtonClick does. AllContacts sets onlyPrimary to
        /// false and the remaining option, primary contacts, sets it to true.
        /// </summary>
        private void RadioButtonClick_Relation(object sender, EventArgs e)
        {
            try
            {
                RadioButton rd = (RadioButton)sender;
                if (rd.Text == Resources.GetString(Resource.String.AllContacts))
                {
                    onlyPrimary = false;
                    byRelation = false;
                    ll_relation.Visibility = ViewStates.Gone;
                }
                else if (rd.Text == Resources.GetString(Resource.String.ByRelationship))
                {
                    ll_relation.Visibility = ViewStates.Visible;
                    // This branch runs only after an empty successful fetch. The relation panel is
                    // made visible before RelationValidation is called, which matters because that
                    // method shows its alert only while the panel is visible.
                    if (handlingNorelation)
                    {
                        if (contactData == null || contactData.Count == 0)
                        {
                            ll_relationData.Visibility = ViewStates.Gone;
                            RelationValidation();
                        }
                        else
                        {
                            SetContactRelationAdapter(contactData);
                        }
                    }
                    // Set after the branch, so even when the alert appears byRelation stays true
                    // until the user presses OK, which switches back to all contacts.
                    onlyPrimary = null;
                    byRelation = true;
                }
                else
                {
                    ll_relation.Visibility = ViewStates.Gone;
                    onlyPrimary = true;
                    byRelation = false;
                }
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }
        /// <summary>
        /// A new adapter is built on each call, so the list is redrawn from the given data rather
        /// than updated in place.
        /// </summary>
        private void SetContactRelationAdapter(List<RelationshipResponse> contactData)
        {
            ll_relationData.Visibility = ViewStates.Visible;
            var mAdapter = new ContactAndRelationAdapter(this, contactData, this);
            rc_contacts.SetAdapter(mAdapter);
        }
        /// <summary>
        /// Next needs at least one switch on. When contacts are on and by relationship is chosen,
        /// at least one relationship must be ticked. With only students on, the relationship check
        /// is skipped.
        /// </summary>
        void Tv_next_Click(object sender, EventArgs e)
        {
            try
            {
                if (switch_Students.Checked == false && switch_Contacts.Checked == false)
                {
                    Utils.AlertMessage(this, Resources.GetString(Resource.String.selecterror));
                }
                else if (switch_Contacts.Checked)
                {
                    if (byRelation && RelationList.Count == 0)
                    {
                        Utils.AlertMessage(this, Resources.GetString(Resource.String.ErrorRelation));
                    }
                    else
                    {
                        GoToSummary();
                    }
                }
                else
                {
                    GoToSummary();
                }
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }

        }
        /// <summary>
        /// The ticked names are serialized to a JSON string, which is then stored as a string
        /// property inside the summary JSON, so that value is encoded twice. If no summary is
        /// stored yet, nothing is written, but GoToSummary still opens the summary screen.
        /// </summary>
        private void StoringData()
        {
            try
            {
                NotifyRelationshipRequest notifyRelationshipRequest = new NotifyRelationshipRequest { RelationshipName = new List<string> { } };

                for (int i = 0; i < RelationList.Count; i++)
                {
                    notifyRelationshipRequest.RelationshipName.Add(RelationList[i]);
                }

                string Relationships = JsonConvert.SerializeObject(notifyRelationshipRequest);

                if (!string.IsNullOrEmpty(prefs.GetString("summary", "")))
                {
                    NotificationDetails SummaryRequest = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("summary", ""));

                    // Replaces any earlier recipient entries with a single one. Every contact
                    // field is gated on the contacts switch; for example, students on and contacts
                    // off gives Household false, NonHousehold false, OnlyToPrimary null and
                    // Relationships null.
                    SummaryRequest.NotificationRecipientsStudentContactDto = new List<NotificationRecipientsStudentContactDto>
                    {
                        new NotificationRecipientsStudentContactDto
                        {
                            SendToStudents = switch_Students.Checked,
                            SendToContacts = switch_Contacts.Checked,
                            Household = switch_Contacts.Checked && household,
                            NonHousehold = switch_Contacts.Checked && nonHousehold,
                            OnlyToPrimary = !switch_Contacts.Checked ? null : onlyPrimary,
                            Relationships = switch_Contacts.Checked && byRelation ? Relationships : null
                        }
                    };

                    string SummaryData = JsonConvert.SerializeObject(SummaryRequest);
                    ISharedPreferencesEditor editor = prefs.Edit();
                    editor.PutString("summary", SummaryData);
                    // Commit writes synchronously, so the summary screen started right after this
                    // reads the updated value.
                    editor.Commit();
                }
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }
        /// <summary>
        /// Toggles membership, so the list never holds duplicates: a first call with a name adds
        /// it, and a second call with the same name removes it.
        /// </summary>
        public void CheckBoxChecked(string name)
        {
            try
            {
                if (!RelationList.Contains(name))
                {
                    RelationList.Add(name);
                }
                else
                {
                    RelationList.Remove(name);
                }
            }

            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }
        /// <summary>
        /// Expects "SelectedSchoolDetalsList" to hold a JSON array of schools; it sends one request
        /// item per school, carrying only its SchoolCode, together with the stored school code.
        /// </summary>
        public async Task<BaseEntity<List<RelationshipResponse>>> GetRelationshipForDistrict()
        {
            var notify = DistrictNotifyFactory.GetInstance.CreateNotifyInstance(DistrictNotifyTypeEnum.RecipientRelationships);
            var mListItem = JsonConvert.DeserializeObject<List<DistrictSchoolInfo>>(prefs.GetString("SelectedSchoolDetalsList", ""));
            var gradeRequest = new List<DistrictGradeLvlRequest>();
            foreach (var item in mListItem)
            {
                gradeRequest.Add(new DistrictGradeLvlRequest() { SchoolCode = item.SchoolCode});
            }
            return await notify.GetDistrictRelationship(gradeRequest, prefs.GetString(KEY_SCHOOLCODE, ""));
        }
        public async Task<BaseEntity<List<RelationshipResponse>>> GetRelationshipForNormal()
        {
            var notify = NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.GetRelationship);
            return await notify.GetRelationship(prefs.GetString(KEY_SCHOOLCODE, ""));
        }
        /// <summary>
        /// Connectivity is checked first; when offline only a network message is shown and nothing
        /// is fetched. The catch hides the progress bar because GetRelationAsyc may already have
        /// shown it when the error occurred.
        /// </summary>
        public async Task GetRelationship()
        {
            try
            {
                if (Utils.IsConnected(this))
                {
                    await GetRelationAsyc();
                }
                else
                {
                    Utils.NetworkMessage(this);
                }
            }
            catch (Exception Exc)
            {
                ll_progressbar.Visibility = ViewStates.Gone;
                Utils.LogException(this, Exc);
            }
        }
        /// <summary>
        /// Hides the relationship list and shows the progress bar before the request, and chooses
        /// the district or school service from the KEY_DISTRICNOTIFY flag, which defaults to the
        /// school service.
        /// </summary>
        private async Task GetRelationAsyc()
        {
            ll_relationData.Visibility = ViewStates.Gone;
            ll_progressbar.Visibility = ViewStates.Visible;
            if (prefs.GetBoolean(KEY_DISTRICNOTIFY, false))
            {
                relatioshipResponse = await GetRelationshipForDistrict();
            }
            else
            {
                relatioshipResponse = await GetRelationshipForNormal();
            }

            // Three outcomes: success fills or empties the list, unauthorized shows the
            // unauthorized alert, and any other failure shows the service's response message.
            if (relatioshipResponse.IsResponseSuccess)
            {
                ll_progressbar.Visibility = ViewStates.Gone;
                contactData = relatioshipResponse.Response;
                if (contactData == null || contactData.Count == 0)
                {
                    handlingNorelation = true;
                    ll_relationData.Visibility = ViewStates.Gone;
                    RelationValidation();
                }
                else
                {
                    SetContactRelationAdapter(contactData);
                }
            }
            else if (relatioshipResponse.IsUnauthorized)
            {
                Utils.UnAuthorizedAlert(this);
            }
            else
            {
                ll_progressbar.Visibility = ViewStates.Gone;
                Utils.ServiceResponseAlert(this, relatioshipResponse.ResponseMessage);
            }
        }

        /// <summary>
        /// Builds a new dialog on each call and skips it while the activity is finishing. Because
        /// it is shown only while the relation panel is visible, an empty result under all contacts
        /// stays silent until by relationship is chosen.
        /// </summary>
        public void RelationValidation()
        {
            AlertDialog alert;
            try
            {
                if (!IsFinishing)
                {
                    AlertDialog.Builder alertDialog = new AlertDialog.Builder(this);
                    alert = alertDialog.Create();
                    alert.SetTitle(Resources.GetString(Resource.String.EvveVik));
                    alert.SetMessage(Resources.GetString(Resource.String.NoRelationship));
                    alert.SetCancelable(false);
                    alert.SetButton(Resources.GetString(Resource.String.ok), (c, ev) => {
                        alert.Dismiss();
                        // Setting Checked from code does not raise the button's Click event, so
                        // the all-contacts flags are reset here directly instead of through
                        // RadioButtonClick_Relation.
                        rb_allcontacts.Checked = true;
                        onlyPrimary = false;
                        byRelation = false;
                    });

                    if (ll_relation.Visibility == ViewStates.Visible)
                    {
                        alert.Show();
                    }
                }
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }

        /// <summary>
        /// StoringData runs first so that the summary screen reads the current choices. The request
        /// code is the one matched in OnActivityResult.
        /// </summary>
        private void GoToSummary()
        {
            StoringData();
            StartActivityForResult(typeof(NotifySummaryActivity), 1204);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The result is passed on only for the summary request and only when it carries
            // extras; it is forwarded as the intent returned by SetNotifyResult(data), and this
            // screen then closes so the caller receives it.
            if (requestCode == 1204 && data != null && data.Extras != null)
            {
                Utils.LogDebug("TAG", "relation");
                SetResult(Result.Ok, SetNotifyResult(data));
                Finish();
            }
        }

        void Img_Back_Click(object sender, EventArgs e)
        {
            try
            {
                // The back image uses the same path as the system back button.
                OnBackPressed();
                Finish();
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }
        public override void OnBackPressed()
        {
            try
            {
                base.OnBackPressed();
                Finish();
            }
            catch (Exception Exc)
            {
                Utils.LogException(this, Exc);
            }
        }
    }
}
