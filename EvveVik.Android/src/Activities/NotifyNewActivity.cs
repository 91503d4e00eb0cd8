/*
 * Runs the compose screen where a notification is written for up to three channels: a text
 * message, an email with optional file attachments, and a voice call that is either typed
 * text-to-speech or a chosen recording. OnCreate finds and wires every view and then calls
 * LoadData, which rebuilds the screen from a draft stored as JSON in shared preferences. The click
 * and CheckedChange handlers keep at most one channel's box expanded and shrink every other
 * checked channel to a tick icon. Next validates the checked channels, stores the built
 * NotificationDetails as JSON in preferences and opens the recipient screen. Back or cancel turns
 * changed content into a draft and posts it through the notify service. OnActivityResult takes the
 * recording picked in RecordingListActivity and passes on the final result when the later screens
 * finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text;
using AndroidX.AppCompat.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Application = Android.App.Application;

namespace EvveVik.Android.Activities
{
    /// <summary>
    /// Locked to portrait, so the activity is not recreated by rotation while a dialog or picker is
    /// open.
    /// </summary>
    [Activity(Label = "Compose", Theme = "@style/MyTheme.NoActionBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class NotifyNewActivity : BaseActivity
    {

        /// <summary>
        /// Intent extra key under which the caller must put a NotifyPermissionParceble;
        /// GetArguments reads it before any view is set up.
        /// </summary>
        public const string NOTIFY_PEMISSION = "NotifyPermission";
        /// <summary>
        /// Boolean extra set to true in the result intent by SetReturnResult when going back
        /// produced a draft.
        /// </summary>
        public const string RESPONSE_TYPE_DRAFT = "draft";
        /// <summary>
        /// Used as a shared-preferences key, not an intent extra: NotifyDataForSummary stores the
        /// serialized NotificationDetails under it for the next screens to read.
        /// </summary>
        public const string RESPONSE_TYPE_SUMMARY = "summary";
        /// <summary>
        /// Request code for RecordingListActivity; OnActivityResult matches it to read the picked
        /// recording's id and title.
        /// </summary>
        public const int REQUEST_RECODING = 1201;
        public const int REQUEST_SEND_TO = 1202;
        public const int REQUEST_SCHOOL = 1203;
        public const int REQUEST_SUMMARY = 1204;
        LinearLayout ll_main, ll_msgbox, ll_emailbox, ll_textvoicebox, ll_textvoice, ll_selectedrecording, ll_voicenotes, ll_calldialer;
        RelativeLayout rl_selectvoice;
        SwitchCompat switchMsg, switchEmail, switchVoice, switchTextvoice;
        ImageView msgtick, emailtick, voicetick;
        InputMethodManager inputMethodManager;
        EditText editTxtMsg, editTxtEmailName, editTxtSubject, editTxtEmailMsg, editTxtTextVoice;
        TextView txtTextvoice, txtRecording, txtVoiceCall, txtSelectedID, txtSelectedTitle, messageCount, pageCount, tvTTVHintMessage;
        /// <summary>
        /// Id and title of the last recording returned by RecordingListActivity; both stay null
        /// until OnActivityResult assigns them.
        /// </summary>
        string get_rID, get_rTitle;
        /// <summary>
        /// Draft read from the "draftsummary" preference in LoadData; when non-null, every built
        /// channel DTO that the draft also had keeps the draft's NotificationId, and
        /// SaveComposeData compares against it to skip unchanged drafts.
        /// </summary>
        NotificationDetails draftNotificationDetails;
        /// <summary>
        /// NotificationId of the loaded draft; NotifyDataForSummary only marks the outgoing details
        /// as a draft when this is set.
        /// </summary>
        String notifyId;
        /// <summary>
        /// Set to true whenever the voice channel is attempted without a caller ID; SaveComposeData
        /// then still builds a draft with no switch checked and may flag it IsDeleted.
        /// </summary>
        bool noCallerId;
        /// <summary>
        /// Name shown for the chosen recording and used as the fallback description when the voice
        /// channel is the only one with content.
        /// </summary>
        String SelectedRecordingFileName;
        /// <summary>
        /// Chooses between the district keys ("baseSchoolCode" and friends, DistrictNotifyFactory)
        /// and the single-school keys (KEY_SCHOOLCODE and friends, NotifyFactory).
        /// </summary>
        bool isDistrictNotify;
        /// <summary>
        /// Caller permissions from the intent; a non-empty CallerId is required before the voice
        /// channel can be turned on.
        /// </summary>
        NotifyPermissionResponse NotifyPermissions;
        ISharedPreferences prefs;
        private ImageView imgAttach;


        #region Properties
        /// <summary>
        /// Attachments picked in this session; the adapter is built over this list, and
        /// NotifyDataForSummary copies the adapter's items into the email DTO.
        /// </summary>
        List<AttachmentFile> emailFiles;
        /// <summary>
        /// Dialog listing attachments; a new one is built on each tap of the attach icon.
        /// </summary>
        AndroidX.AppCompat.App.AlertDialog dialogAttachment;
        RecyclerView recyclerViewFileList;
        FileAttachAdapter adapterFileList;
        /// <summary>
        /// Label in the dialog showing the summed size; SetTotalFileSize writes to it and needs the
        /// dialog to have been inflated first.
        /// </summary>
        TextView totalSize;
        #endregion

        /// <summary>
        /// Order matters: views are found and handlers attached before LoadData, so the Checked
        /// changes LoadData makes fire the toggle handlers, while the TextChanged counter is
        /// attached after LoadData and does not run for the restored message.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Xamarin.Essentials must be initialized with this activity before FilePicker can
                // be used from the attachment dialog.
                Xamarin.Essentials.Platform.Init(this, savedInstanceState);
                SetContentView(Resource.Layout.activity_notify_new);
                // If the permission extra is missing, GetArguments throws, the catch below logs it
                // and none of the later setup in this block runs.
                GetArguments();
                // Private preferences hold the draft, the school and user keys and the summary
                // handed to the next screens.
                prefs = Application.Context.GetSharedPreferences(KEY_PREFERENCE, FileCreationMode.Private);

                #region Switch
                switchMsg = FindViewById<SwitchCompat>(Resource.Id.switch_msg);
                switchMsg.CheckedChange += new System.EventHandler<global::Android.Widget.CompoundButton.CheckedChangeEventArgs>(this.OnMessageToggle);
                switchEmail = FindViewById<SwitchCompat>(Resource.Id.switch_email);
                switchEmail.CheckedChange += new System.EventHandler<global::Android.Widget.CompoundButton.CheckedChangeEventArgs>(this.OnEmailToggle);
                switchVoice = FindViewById<SwitchCompat>(Resource.Id.switch_voice);
                switchVoice.CheckedChange += new System.EventHandler<global::Android.Widget.CompoundButton.CheckedChangeEventArgs>(this.OnVoiceToggle);
                switchTextvoice = FindViewById<SwitchCompat>(Resource.Id.switch_textvoice);
                switchTextvoice.CheckedChange += new System.EventHandler<global::Android.Widget.CompoundButton.CheckedChangeEventArgs>(this.OnTextVoiceToggle);
                #endregion

                #region Box Layouts

                ll_main = FindViewById<LinearLayout>(Resource.Id.ll_main);
                ll_msgbox = FindViewById<LinearLayout>(Resource.Id.msgbox);
                // All channel boxes start collapsed; LoadData or a later tap expands the right
                // one.
                ll_msgbox.Visibility = ViewStates.Gone;
                ll_emailbox = FindViewById<LinearLayout>(Resource.Id.emailbox);
                ll_emailbox.Visibility = ViewStates.Gone;
                ll_textvoicebox = FindViewById<LinearLayout>(Resource.Id.ll_textvoicebox);
                ll_textvoicebox.Visibility = ViewStates.Gone;
                ll_textvoice = FindViewById<LinearLayout>(Resource.Id.ll_textvoice);
                // Text-to-speech input is the default voice mode; the recording area below stays
                // hidden until switchTextvoice is turned on.
                ll_textvoice.Visibility = ViewStates.Visible;
                tvTTVHintMessage = FindViewById<TextView>(Resource.Id.tv_ttv_hint_message);
                tvTTVHintMessage.Visibility = ViewStates.Gone;
                ll_selectedrecording = FindViewById<LinearLayout>(Resource.Id.ll_selectedrecording);
                ll_selectedrecording.Visibility = ViewStates.Gone;
                // Tapping the chosen recording reopens the recording list so it can be replaced.
                ll_selectedrecording.Click += SelectedRecordingClick;
                ll_voicenotes = FindViewById<LinearLayout>(Resource.Id.ll_voicenotes);
                ll_voicenotes.Visibility = ViewStates.Gone;
                ll_calldialer = FindViewById<LinearLayout>(Resource.Id.calldialer);
                // The dial row opens the phone dialer with the number shown in txtVoiceCall.
                ll_calldialer.Click += this.OnVoiceCallClicked;

                // Creates the empty attachment list and wires the attach icon; the dialog and
                // adapter are only built when the icon is tapped.
                InitFileAttachment();
                #endregion
                #region Layout Toggle

                RelativeLayout rl_msg = FindViewById<RelativeLayout>(Resource.Id.rl_msg);
                rl_msg.Click += this.OnMessageClick;
                RelativeLayout rl_email = FindViewById<RelativeLayout>(Resource.Id.rl_email);
                rl_email.Click += this.OnEmailClick;
                RelativeLayout rl_voice = FindViewById<RelativeLayout>(Resource.Id.rl_voice);
                rl_voice.Click += this.OnVoiceClick;

                #region Select Voice Files
                rl_selectvoice = FindViewById<RelativeLayout>(Resource.Id.rl_selectvoice);
                rl_selectvoice.Visibility = ViewStates.Gone;
                rl_selectvoice.Click += this.OnVoiceFilesClick;

                #endregion

                #region Icon Tick
                msgtick = FindViewById<ImageView>(Resource.Id.msgtick);
                emailtick = FindViewById<ImageView>(Resource.Id.emailtick);
                voicetick = FindViewById<ImageView>(Resource.Id.voicetick);

                #endregion
                #endregion

                #region Bottom buttons
                ImageView cancel = FindViewById<ImageView>(Resource.Id.imgCancel);
                cancel.Click += this.OnCancelClick;
                TextView next = FindViewById<TextView>(Resource.Id.textNext);
                next.Click += this.OnNextClick;
                #endregion
                #region Call number
                txtVoiceCall = FindViewById<TextView>(Resource.Id.text_number);
                txtVoiceCall.Text = "800-555-0100";
                txtTextvoice = FindViewById<TextView>(Resource.Id.text_textvoice);
                txtRecording = FindViewById<TextView>(Resource.Id.text_recording);
                txtSelectedID = FindViewById<TextView>(Resource.Id.selectedItemId);
                txtSelectedTitle = FindViewById<TextView>(Resource.Id.selectedItemTitle);
                #endregion
                inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                editTxtMsg = FindViewById<EditText>(Resource.Id.edit_message);
                editTxtEmailName = FindViewById<EditText>(Resource.Id.edit_emailname);
                editTxtSubject = FindViewById<EditText>(Resource.Id.edit_subject);
                editTxtEmailMsg = FindViewById<EditText>(Resource.Id.edit_mesage);
                editTxtTextVoice = FindViewById<EditText>(Resource.Id.edit_textvoice);
                // Rewrites any non-ASCII character typed into the text-to-speech field.
                editTxtTextVoice.AfterTextChanged += EditTxt_textvoice_AfterTextChanged;

                // Starting state before any draft: every channel shows its switch and no tick.
                switchMsg.Visibility = ViewStates.Visible;
                switchEmail.Visibility = ViewStates.Visible;
                switchVoice.Visibility = ViewStates.Visible;
                msgtick.Visibility = ViewStates.Gone;
                emailtick.Visibility = ViewStates.Gone;
                voicetick.Visibility = ViewStates.Gone;

                messageCount = FindViewById<TextView>(Resource.Id.noOfMsg);
                messageCount.Text = "0";
                pageCount = FindViewById<TextView>(Resource.Id.noOfPage);
                pageCount.Text = "0";

                // Restores the draft, if one exists, now that every view it touches has been
                // found.
                LoadData();

                // Live counter for the text message: messageCount shows characters and pageCount
                // the number of 161-character parts.
                editTxtMsg.TextChanged += (sender, e) =>
                {
                    int n = e.Text.ToString().Length;
                    messageCount.Text = n.ToString();
                    // Integer division then plus one: 160 characters give 160/161 + 1 = 1 page,
                    // 161 give 1 + 1 = 2, 322 give 2 + 1 = 3.
                    pageCount.Text = (n / 161 + 1).ToString();
                    // Without this, an empty box would read one page, since 0/161 + 1 = 1.
                    if (n == 0)
                    {
                        pageCount.Text = "0";
                    }
                };
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }

        /// <summary>
        /// Reads the caller's permissions; the cast yields null if the extra is absent or of
        /// another type, and the next line then throws.
        /// </summary>
        private void GetArguments()
        {
            if (Intent != null)
            {
                NotifyPermissionParceble notifyPermissionParceble = (Intent.GetParcelableExtra(NOTIFY_PEMISSION) as NotifyPermissionParceble);
                NotifyPermissions = notifyPermissionParceble.NotifyPermission;
            }
        }

        #region Attachment

        /// <summary>
        /// Only the list and the icon click are set up here; recyclerViewFileList, adapterFileList
        /// and totalSize are assigned when the dialog is first shown.
        /// </summary>
        private void InitFileAttachment()
        {
            emailFiles = new List<AttachmentFile>();
            imgAttach = FindViewById<ImageView>(Resource.Id.notify_attach);
            imgAttach.Click += ImgAttach_Click;
        }

        private void ImgAttach_Click(object sender, EventArgs e)
        {

            Utils.LogDebug("TAG", "image");
            ShowAttachmentDialog();
        }

        /// <summary>
        /// Builds a fresh dialog each time, with its own adapter over emailFiles, so the list and
        /// total reflect the current attachments; the OK button only closes it while the total is
        /// under the size limit.
        /// </summary>
        private void ShowAttachmentDialog()
        {
            try
            {
                // Created empty; the inflated view is attached with SetView just before Show.
                dialogAttachment = new AndroidX.AppCompat.App.AlertDialog.Builder(this).Create();

                View view = LayoutInflater.Inflate(Resource.Layout.activity_file_list, null);


                totalSize = view.FindViewById<TextView>(Resource.Id.textTotalSize);


                view.FindViewById<TextView>(Resource.Id.dialog_file_ok).Click += delegate (object c, EventArgs e) { CheckForTotalFileSize(); };
                view.FindViewById<LinearLayout>(Resource.Id.new_file_attach).Click += this.Attach_Click;

                recyclerViewFileList = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewFileList);
                recyclerViewFileList.SetLayoutManager(new LinearLayoutManager(this));
                // Must be assigned before SetTotalFileSize, which reads the data through this
                // adapter.
                adapterFileList = new FileAttachAdapter(emailFiles);

                // Fills the total label right away so reopening the dialog shows the size of files
                // already attached.
                SetTotalFileSize();

                adapterFileList.DeleteClick += AdapterFileList_DeleteClick;
                recyclerViewFileList.SetAdapter(adapterFileList);
                dialogAttachment.SetCancelable(true);
                dialogAttachment.SetView(view);
                dialogAttachment.Show();
                // Window size is set after Show: width is the device width less 100 pixels, height
                // wraps the content; the transparent background lets the layout's own shape show.
                dialogAttachment.Window.SetLayout(Reusables.DeviceWidthPixal - 100, ViewGroup.LayoutParams.WrapContent);
                dialogAttachment.Window.SetBackgroundDrawable(new global::Android.Graphics.Drawables.ColorDrawable(Color.Transparent));
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Handler for the dialog's OK button: keeps the dialog open with an alert while the total
        /// reaches the limit, otherwise dismisses it. The files stay attached either way.
        /// </summary>
        private void CheckForTotalFileSize()
        {
            // Sums the byte sizes stored when each file was picked, e.g. 4 MiB + 7 MiB =
            // 11,534,336 bytes.
            long totalSize = adapterFileList.GetData().Select(it => it.FileSizeInInt).Sum();

            // 10485760 is 10 × 1024 × 1024 bytes; reaching it exactly already counts as too large,
            // so the 11,534,336-byte example above is rejected.
            if (totalSize >= 10485760)
            {
                Utils.AlertMessageWithTitle(this, GetString(Resource.String.text_alert_text), GetString(Resource.String.text_max_file_exeed));
            }
            else
            {
                dialogAttachment.Dismiss();
            }
        }

        /// <summary>
        /// Updates the dialog label with the summed size and colours it red at or above the same
        /// 10,485,760-byte limit that CheckForTotalFileSize enforces, primary colour below it.
        /// </summary>
        private void SetTotalFileSize()
        {
            if (adapterFileList.GetData() != null && adapterFileList.GetData().Count > 0)
            {
                long totalSize = adapterFileList.GetData().Select(it => it.FileSizeInInt).Sum();
                // Inside this block the local long hides the field of the same name, so the label
                // has to be reached through this.totalSize.
                this.totalSize.Text = GetString(Resource.String.text_total_size, Utils.SizeSuffix(Convert.ToInt64(totalSize), 1));
                if (totalSize >= 10485760)
                {
                    this.totalSize.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorBaseRed)));
                }
                else
                {
                    this.totalSize.SetTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
                }
            }
            else
            {
                // No local variable is in scope here, so totalSize is the label field again; an
                // empty list reads as "0 MB".
                totalSize.Text = GetString(Resource.String.text_total_size, "0 MB");
            }
        }

        /// <summary>
        /// Removes the tapped row from the adapter data, animates only that row out and then
        /// recalculates the total label.
        /// </summary>
        private void AdapterFileList_DeleteClick(object sender, int position)
        {
            // position comes from the adapter's delete event and indexes the adapter's own list.
            adapterFileList.GetData().RemoveAt(position);
            adapterFileList.NotifyItemRemoved(position);
            CheckFileList();
        }


        /// <summary>
        /// Forwards permission results to Xamarin.Essentials first so permission requests it made,
        /// such as for the file picker, can complete.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }


        /// <summary>
        /// async void because it is an event handler; PickAndShow catches its own exceptions.
        /// </summary>
        private async void Attach_Click(object sender, EventArgs e)
        {

            Utils.LogDebug("TAG", "image");
            PickOptions options = new PickOptions
            {
                PickerTitle = "Select Files for Attachments"
            };

            await PickAndShow(options);
        }

        /// <summary>
        /// Opens the system picker, rejects a file whose name is already attached, otherwise
        /// records name, path and size and refreshes the list. Returns the picked file even when it
        /// was rejected as a duplicate, and null when the user cancels or anything throws; errors
        /// are only written to the debug log.
        /// </summary>
        async Task<FileResult> PickAndShow(PickOptions options)
        {
            try
            {
                // PickAsync returns null when the user closes the picker without choosing, so
                // nothing is added.
                var result = await FilePicker.PickAsync(options);
                if (result != null)
                {
                    // Duplicates are found by file name alone, ignoring case.
                    if (CheckForFileAlready(result.FileName, result.FullPath))
                    {
                        Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.text_file_uploaded), Resources.GetString(Resource.String.text_file_already_uploaded, result.FileName));
                    }
                    else
                    {
                        Utils.LogDebug("TAG", "FileName-" + result.FileName);
                        Utils.LogDebug("TAG", "FullPath-" + result.FullPath);
                        // FileInfo reads the size in bytes from the picked file's full path.
                        FileInfo fileInfo = new FileInfo(result.FullPath);

                        emailFiles.Add(new AttachmentFile()
                        {
                            FileName = result.FileName,
                            ContentPath = result.FullPath,
                            FileSize = Utils.SizeSuffix(Convert.ToInt64(fileInfo.Length), 1),
                            FileSizeInInt = fileInfo.Length
                        });
                        // Refreshes the dialog list and total so the new file shows at once.
                        CheckFileList();
                    }

                }
                // Returned for both the added and the rejected duplicate case; Attach_Click
                // ignores the value.
                return result;
            }
            catch (Exception ex)
            {
                Utils.LogDebug("TAG", "error " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Scans the adapter's current list and stops at the first match; "Report.pdf" and
        /// "report.PDF" count as the same file. An empty list always gives false.
        /// </summary>
        private bool CheckForFileAlready(string fileName, string path)
        {
            bool isFileExist = false;
            List<AttachmentFile> attachmentFiles = adapterFileList.GetData();
            for (int i = 0; i < attachmentFiles.Count; i++)
            {
                if (string.Equals(attachmentFiles[i].FileName, fileName, StringComparison.OrdinalIgnoreCase))
                {
                    isFileExist = true;
                    break;
                }

            }

            return isFileExist;
        }

        /// <summary>
        /// Redraws the whole list only when it has items; the total label is refreshed even when
        /// the list is empty, so after the last delete it reads "0 MB".
        /// </summary>
        private void CheckFileList()
        {
            if (emailFiles != null && emailFiles.Count > 0)
            {
                adapterFileList.NotifyDataSetChanged();
            }

            SetTotalFileSize();
        }
        #endregion

        #region use this method only for User Enter keyboard event enter
        /// <summary>
        /// Setting editTxtTextVoice.Text below raises this event again, but by then the text is
        /// pure ASCII, so HasNonASCIIChars is false and the cycle stops after one pass.
        /// </summary>
        private void EditTxt_textvoice_AfterTextChanged(object sender, global::Android.Text.AfterTextChangedEventArgs e)
        {
            try
            {
                string text = e.Editable.ToString();
                // Every character outside carriage return, line feed, tab and the printable range
                // space through tilde becomes "?", e.g. "café" turns into "caf?".
                if (HasNonASCIIChars(text))
                    editTxtTextVoice.Text = Regex.Replace(text, @"[^\r\n -~\t]", "?");
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// True when the string holds any character above U+007F.
        /// </summary>
        bool HasNonASCIIChars(string str)
        {
            // UTF-8 writes characters up to U+007F in one byte and all others in two or more, so
            // the byte count differs from the length exactly when a non-ASCII character is
            // present: "abc" gives 3 vs 3, "café" gives 5 vs 4.
            return (System.Text.Encoding.UTF8.GetByteCount(str) != str.Length);
        }
        #endregion



        #region Data List

        /// <summary>
        /// Rebuilds the form from a stored draft. First it fills and checks each enabled channel,
        /// which also runs the toggle handlers, then it sets the final box and tick layout: the
        /// first enabled channel in the order text, email, voice is expanded, the other enabled
        /// ones show a tick, disabled ones show their switch. A missing or empty "draftsummary"
        /// leaves the form blank; invalid JSON throws and is logged, leaving the form partly
        /// filled.
        /// </summary>
        private void LoadData()
        {
            try
            {
                // Read here so the later handlers and NotifyDataForSummary use the same district
                // setting.
                isDistrictNotify = prefs.GetBoolean(KEY_DISTRICNOTIFY, false);

                // An empty preference value means there is no draft, and everything below is
                // skipped.
                if (!string.IsNullOrEmpty(prefs.GetString("draftsummary", "")))
                {
                    // notifyId is taken from the draft so Next and Back keep updating the same
                    // notification.
                    draftNotificationDetails = JsonConvert.DeserializeObject<NotificationDetails>(prefs.GetString("draftsummary", ""));
                    notifyId = draftNotificationDetails.NotificationId;

                    // Both checks are needed: a DTO can be present with IsEnabled false for a
                    // channel that was turned off.
                    if (draftNotificationDetails.NotificationDetailsTextDto != null)
                    if (draftNotificationDetails.NotificationDetailsTextDto.IsEnabled == true)
                    {
                        tvTTVHintMessage.Visibility = ViewStates.Gone;
                        msgtick.ClearAnimation();
                        // Changes the switch and so fires OnMessageToggle, which expands the
                        // message box; the layout block further down then sets the final state.
                        switchMsg.Checked = true;
                        editTxtMsg.Text = draftNotificationDetails.NotificationDetailsTextDto.TextMessage;
                        // The live counter is attached only after LoadData, so the counts for
                        // restored text are set here: 200 characters give 200/161 + 1 = 2 pages.
                        int n = editTxtMsg.Text.ToString().Length;
                        messageCount.Text = n.ToString();
                        pageCount.Text = (n / 161 + 1).ToString();
                    }
                    if (draftNotificationDetails.NotificationDetailsEmailDto != null)
                    if (draftNotificationDetails.NotificationDetailsEmailDto.IsEnabled == true)
                    {
                        tvTTVHintMessage.Visibility = ViewStates.Gone;
                        emailtick.ClearAnimation();
                        switchEmail.Checked = true;
                        editTxtEmailName.Text = draftNotificationDetails.NotificationDetailsEmailDto.DisplayName;
                        editTxtSubject.Text = draftNotificationDetails.NotificationDetailsEmailDto.EmailSubject;
                        editTxtEmailMsg.Text = draftNotificationDetails.NotificationDetailsEmailDto.EmailBody;
                    }
                    if (draftNotificationDetails.NotificationDetailsVoiceDto != null)
                    if (draftNotificationDetails.NotificationDetailsVoiceDto.IsEnabled == true)
                    {
                        // Voice is only restored when a caller ID exists; otherwise the alert
                        // below is shown and the voice part of the draft is not filled into the
                        // form.
                        if (NotifyPermissions != null && !string.IsNullOrEmpty(NotifyPermissions.CallerId))
                        {
                            voicetick.ClearAnimation();
                            switchVoice.Checked = true;
                            // "REC" means a recorded message: switchTextvoice on, recording area
                            // visible, text-to-speech input hidden.
                            if (draftNotificationDetails.NotificationDetailsVoiceDto.MessageType == "REC")
                            {
                                switchTextvoice.Checked = true;
                                txtTextvoice.SetTextColor(new Color(GetColor(Resource.Color.black70)));
                                txtRecording.SetTextColor(new Color(GetColor(Resource.Color.colorPrimary)));
                                ll_textvoice.Visibility = ViewStates.Gone;
                                tvTTVHintMessage.Visibility = ViewStates.Gone;
                                ll_voicenotes.Visibility = ViewStates.Visible;

                                if (!string.IsNullOrEmpty(draftNotificationDetails.NotificationDetailsVoiceDto.VoiceMessage))
                                {
                                    txtSelectedID.Text = draftNotificationDetails.NotificationDetailsVoiceDto.VoiceMessage;
                                    // The recording's display name is kept in its own preference,
                                    // since the draft holds only its id in VoiceMessage.
                                    string statusss = prefs.GetString("draftrecordingname", "");
                                    string statuss = !string.IsNullOrEmpty(statusss) ? statusss : "";
                                    // Falls back to get_rTitle, which only OnActivityResult
                                    // assigns, so during OnCreate this leaves the name null when
                                    // the preference is empty.
                                    SelectedRecordingFileName = !string.IsNullOrEmpty(statuss) ? statuss : get_rTitle;
                                    txtSelectedTitle.Text = SelectedRecordingFileName;
                                    ll_selectedrecording.Visibility = ViewStates.Visible;
                                    rl_selectvoice.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    ll_selectedrecording.Visibility = ViewStates.Gone;
                                    rl_selectvoice.Visibility = ViewStates.Visible;
                                }

                            }
                            // "TTS" means typed text-to-speech: switchTextvoice off, text box
                            // shown; the hint appears only when neither text nor email is enabled.
                            if (draftNotificationDetails.NotificationDetailsVoiceDto.MessageType == "TTS")
                            {
                                switchTextvoice.Checked = false;
                                txtTextvoice.SetTextColor(new Color(GetColor(Resource.Color.colorPrimary)));
                                txtRecording.SetTextColor(new Color(GetColor(Resource.Color.black70)));
                                ll_textvoice.Visibility = ViewStates.Visible;
                                // switchMsg and switchEmail were already set from the draft above,
                                // so this sees the restored state.
                                if (switchMsg.Checked || switchEmail.Checked)
                                {
                                    tvTTVHintMessage.Visibility = ViewStates.Gone;
                                } else
                                {
                                    tvTTVHintMessage.Visibility = ViewStates.Visible;
                                }
                                rl_selectvoice.Visibility = ViewStates.Gone;
                                ll_voicenotes.Visibility = ViewStates.Gone;
                                ll_selectedrecording.Visibility = ViewStates.Gone;
                                editTxtTextVoice.Text = draftNotificationDetails.NotificationDetailsVoiceDto.VoiceMessage;

                            }
                        }
                        else
                        {
                            // Marks that voice was requested without a caller ID, which lets
                            // SaveComposeData build a draft with no switch checked and set
                            // IsDeleted on it.
                            noCallerId = true;
                            var title = "";
                            var msg = "";
                            // Both branches share the title; the message differs between IntSchool
                            // permissions and all others.
                            if (NotifyPermissions != null && NotifyPermissions.IntSchool == true)
                            {
                                title = Resources.GetString(Resource.String.unavailable);
                                msg = Resources.GetString(Resource.String.caller_id_error);
                            } else
                            {
                                title = Resources.GetString(Resource.String.unavailable);
                                msg = Resources.GetString(Resource.String.caller_id_unavailable);
                            }
                            Utils.AlertMessageWithTitle(this, title, msg);
                            // The switch was never turned on in this branch, so this does not
                            // change it.
                            switchVoice.Checked = false;
                        }
                    }
                    // Final layout, text first: the message box is expanded and email and voice,
                    // when enabled, are shown as ticks with their switches hidden.
                    if (draftNotificationDetails.NotificationDetailsTextDto != null && draftNotificationDetails.NotificationDetailsTextDto.IsEnabled == true)
                    {


                        msgtick.Visibility = ViewStates.Gone;
                        switchMsg.Visibility = ViewStates.Visible;
                        ll_msgbox.Visibility = ViewStates.Visible;
                        SlideDown(this, ll_msgbox);
                        // Ticks replace the switch for every other enabled channel so only one box
                        // is open at a time.
                        if (draftNotificationDetails.NotificationDetailsEmailDto != null && draftNotificationDetails.NotificationDetailsEmailDto.IsEnabled == true)
                        {
                            emailtick.Visibility = ViewStates.Visible;
                            switchEmail.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            emailtick.Visibility = ViewStates.Gone;
                            switchEmail.Visibility = ViewStates.Visible;
                        }
                        ll_emailbox.Visibility = ViewStates.Gone;
                        if (draftNotificationDetails.NotificationDetailsVoiceDto != null && draftNotificationDetails.NotificationDetailsVoiceDto.IsEnabled == true)
                        {
                            voicetick.Visibility = ViewStates.Visible;
                            switchVoice.Visibility = ViewStates.Gone;

                        }
                        else
                        {
                            voicetick.Visibility = ViewStates.Gone;
                            switchVoice.Visibility = ViewStates.Visible;
                        }
                        ll_textvoicebox.Visibility = ViewStates.Gone;


                    }
                    else if (draftNotificationDetails.NotificationDetailsEmailDto != null && draftNotificationDetails.NotificationDetailsEmailDto.IsEnabled == true)
                    {
                        // Email is the first enabled channel: its box is expanded, text stays
                        // collapsed and voice shows a tick if enabled.
                        emailtick.Visibility = ViewStates.Gone;
                        switchEmail.Visibility = ViewStates.Visible;
                        ll_emailbox.Visibility = ViewStates.Visible;
                        SlideDown(this, ll_emailbox);


                        msgtick.Visibility = ViewStates.Gone;
                        switchMsg.Visibility = ViewStates.Visible;
                        ll_msgbox.Visibility = ViewStates.Gone;
                        if (draftNotificationDetails.NotificationDetailsVoiceDto != null && draftNotificationDetails.NotificationDetailsVoiceDto.IsEnabled == true)
                        {
                            voicetick.Visibility = ViewStates.Visible;
                            switchVoice.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            voicetick.Visibility = ViewStates.Gone;
                            switchVoice.Visibility = ViewStates.Visible;
                        }
                        ll_textvoicebox.Visibility = ViewStates.Gone;


                    }
                    else if (draftNotificationDetails.NotificationDetailsVoiceDto != null && draftNotificationDetails.NotificationDetailsVoiceDto.IsEnabled == true)
                    {
                        // Voice is the only enabled channel: its box is expanded and text and
                        // email show their switches.
                        voicetick.Visibility = ViewStates.Gone;
                        switchVoice.Visibility = ViewStates.Visible;
                        ll_textvoicebox.Visibility = ViewStates.Visible;
                        SlideDown(this, ll_textvoicebox);

                        msgtick.Visibility = ViewStates.Gone;
                        switchMsg.Visibility = ViewStates.Visible;
                        ll_msgbox.Visibility = ViewStates.Gone;
                        emailtick.Visibility = ViewStates.Gone;
                        switchEmail.Visibility = ViewStates.Visible;
                        ll_emailbox.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        // A draft with no enabled channel shows every switch and no box.
                        msgtick.Visibility = ViewStates.Gone;
                        switchMsg.Visibility = ViewStates.Visible;
                        ll_msgbox.Visibility = ViewStates.Gone;
                        emailtick.Visibility = ViewStates.Gone;
                        switchEmail.Visibility = ViewStates.Visible;
                        ll_emailbox.Visibility = ViewStates.Gone;
                        voicetick.Visibility = ViewStates.Gone;
                        switchVoice.Visibility = ViewStates.Visible;
                        ll_textvoicebox.Visibility = ViewStates.Gone;
                    }

                }

            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

        }
        #endregion

        #region Toggle functions

        /// <summary>
        /// Tapping the text row: shows the message switch instead of its tick, opens or closes the
        /// message box to match the switch, and shrinks any other checked channel to a tick so only
        /// one box is open.
        /// </summary>
        private void OnMessageClick(object sender, EventArgs e)
        {
            try
            {
                tvTTVHintMessage.Visibility = ViewStates.Gone;
                msgtick.ClearAnimation();
            msgtick.Visibility = ViewStates.Gone;
            switchMsg.Visibility = ViewStates.Visible;
            // The row tap does not flip the switch; it only shows the box when the switch is
            // already on.
            if (switchMsg.Checked)
            {
                ll_msgbox.Visibility = ViewStates.Visible;
                SlideDown(this, ll_msgbox);
            }
            else
            {
                Slideup(this, ll_msgbox);
                ll_msgbox.Visibility = ViewStates.Gone;
            }
            // A checked email channel is collapsed and its switch replaced by a tick; an unchecked
            // one is left untouched.
            if (switchEmail.Checked)
            {
                Slideup(this, ll_emailbox);
                ll_emailbox.Visibility = ViewStates.Gone;
                switchEmail.Visibility = ViewStates.Gone;
                emailtick.Visibility = ViewStates.Visible;
                SlideDown(this, emailtick);

            }
            if (switchVoice.Checked)
            {
                Slideup(this, ll_textvoicebox);
                ll_textvoicebox.Visibility = ViewStates.Gone;
                switchVoice.Visibility = ViewStates.Gone;
                voicetick.Visibility = ViewStates.Visible;
                SlideDown(this, voicetick);
            }
            // The recording area belongs to the voice box and is hidden whenever another channel
            // is in focus.
            ll_voicenotes.Visibility = ViewStates.Gone;
            if (inputMethodManager.IsAcceptingText)
                {
                    HideKeyboard();
                }
            }
            catch(Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same pattern as OnMessageClick with email in focus: the email box follows its switch and
        /// checked text or voice channels shrink to ticks.
        /// </summary>
        private void OnEmailClick(object sender, EventArgs e)
        {
            try
            {
                tvTTVHintMessage.Visibility = ViewStates.Gone;
                emailtick.ClearAnimation();
            emailtick.Visibility = ViewStates.Gone;
            switchEmail.Visibility = ViewStates.Visible;
            if (switchEmail.Checked)
            {
                ll_emailbox.Visibility = ViewStates.Visible;
                SlideDown(this, ll_emailbox);
            }
            else
            {
                Slideup(this, ll_emailbox);
                ll_emailbox.Visibility = ViewStates.Gone;
            }
            if (switchMsg.Checked)
            {
                Slideup(this, ll_msgbox);
                ll_msgbox.Visibility = ViewStates.Gone;
                switchMsg.Visibility = ViewStates.Gone;
                msgtick.Visibility = ViewStates.Visible;
                SlideDown(this, msgtick);

            }
            if (switchVoice.Checked)
            {
                Slideup(this, ll_textvoicebox);
                ll_textvoicebox.Visibility = ViewStates.Gone;
                switchVoice.Visibility = ViewStates.Gone;
                voicetick.Visibility = ViewStates.Visible;
                SlideDown(this, voicetick);

            }
            ll_voicenotes.Visibility = ViewStates.Gone;
            if (inputMethodManager.IsAcceptingText)
                {
                    HideKeyboard();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same pattern for the voice row, but only when a caller ID exists; otherwise an alert is
        /// shown and the voice switch is forced off.
        /// </summary>
        private void OnVoiceClick(object sender, EventArgs e)
        {
            try
            {
                // A null permission object and an empty CallerId are both treated as having no
                // caller ID.
                if (NotifyPermissions != null && !string.IsNullOrEmpty(NotifyPermissions.CallerId))
                {
                    voicetick.ClearAnimation();
                    voicetick.Visibility = ViewStates.Gone;
                    switchVoice.Visibility = ViewStates.Visible;
                    if (switchVoice.Checked)
                    {
                        // The hint is tied to the text-to-speech input: shown while that input is
                        // visible, hidden in recording mode.
                        if(ll_textvoice.Visibility == ViewStates.Gone)
                        {
                            tvTTVHintMessage.Visibility = ViewStates.Gone;
                        } else
                        {
                            tvTTVHintMessage.Visibility = ViewStates.Visible;
                        }
                        ll_textvoicebox.Visibility = ViewStates.Visible;
                        SlideDown(this, ll_textvoicebox);
                    }
                    else
                    {
                        Slideup(this, ll_textvoicebox);
                        ll_textvoicebox.Visibility = ViewStates.Gone;
                    }


                    if (switchMsg.Checked)
                    {
                        Slideup(this, ll_msgbox);
                        ll_msgbox.Visibility = ViewStates.Gone;
                        switchMsg.Visibility = ViewStates.Gone;
                        msgtick.Visibility = ViewStates.Visible;
                        SlideDown(this, msgtick);
                    }
                    if (switchEmail.Checked)
                    {
                        Slideup(this, ll_emailbox);
                        ll_emailbox.Visibility = ViewStates.Gone;
                        switchEmail.Visibility = ViewStates.Gone;
                        emailtick.Visibility = ViewStates.Visible;
                        SlideDown(this, emailtick);
                    }
                    // Recording mode also brings back the recording area that the other handlers
                    // hide.
                    if (switchTextvoice.Checked)
                    {
                        ll_voicenotes.Visibility = ViewStates.Visible;
                    }
                    if (inputMethodManager.IsAcceptingText)
                {
                    HideKeyboard();
                }
                }
                else
                {
                    // Same alert logic as in LoadData and OnVoiceToggle; unchecking the switch
                    // fires OnVoiceToggle only if it was on.
                    noCallerId = true;
                    var title = "";
                    var msg = "";
                    if (NotifyPermissions != null && NotifyPermissions.IntSchool == true)
                    {
                        title = Resources.GetString(Resource.String.unavailable);
                        msg = Resources.GetString(Resource.String.caller_id_error);
                    }
                    else
                    {
                        title = Resources.GetString(Resource.String.unavailable);
                        msg = Resources.GetString(Resource.String.caller_id_unavailable);
                    }
                    Utils.AlertMessageWithTitle(this, title, msg);
                    switchVoice.Checked = false;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        #endregion

        #region Toggle switch function
        /// <summary>
        /// Turning the text switch on shrinks any checked email or voice channel to a tick and then
        /// opens the message box; turning it off closes only the message box.
        /// </summary>
        private void OnMessageToggle(object sender, global::Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                tvTTVHintMessage.Visibility = ViewStates.Gone;
                msgtick.ClearAnimation();
            msgtick.Visibility = ViewStates.Gone;
            switchMsg.Visibility = ViewStates.Visible;
            // e.IsChecked is the new state; switchMsg.Checked already matches it when this runs.
            if (e.IsChecked == true)
            {


                if (switchEmail.Checked)
                {
                    Slideup(this, ll_emailbox);
                    ll_emailbox.Visibility = ViewStates.Gone;
                    switchEmail.Visibility = ViewStates.Gone;
                    emailtick.Visibility = ViewStates.Visible;
                    SlideDown(this, emailtick);

                }

                if (switchVoice.Checked)
                {
                    Slideup(this, ll_textvoicebox);
                    ll_textvoicebox.Visibility = ViewStates.Gone;
                    switchVoice.Visibility = ViewStates.Gone;
                    voicetick.Visibility = ViewStates.Visible;
                    SlideDown(this, voicetick);
                }
                ll_msgbox.Visibility = ViewStates.Visible;
                SlideDown(this, ll_msgbox);

            }
            else
            {
                Slideup(this, ll_msgbox);
                ll_msgbox.Visibility = ViewStates.Gone;
            }
            // Runs for both states so the recording area never stays open while text is in focus.
            ll_voicenotes.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same as OnMessageToggle with email in focus: on shrinks checked text or voice to ticks
        /// and opens the email box, off closes it.
        /// </summary>
        private void OnEmailToggle(object sender, global::Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
            tvTTVHintMessage.Visibility = ViewStates.Gone;
                emailtick.ClearAnimation();
            emailtick.Visibility = ViewStates.Gone;
            switchEmail.Visibility = ViewStates.Visible;
            if (e.IsChecked == true)
            {

                if (switchMsg.Checked)
                {
                    Slideup(this, ll_msgbox);
                    ll_msgbox.Visibility = ViewStates.Gone;
                    switchMsg.Visibility = ViewStates.Gone;
                    msgtick.Visibility = ViewStates.Visible;
                    SlideDown(this, msgtick);

                }
                if (switchVoice.Checked)
                {
                    Slideup(this, ll_textvoicebox);
                    ll_textvoicebox.Visibility = ViewStates.Gone;
                    switchVoice.Visibility = ViewStates.Gone;
                    voicetick.Visibility = ViewStates.Visible;
                    SlideDown(this, voicetick);

                }
                ll_emailbox.Visibility = ViewStates.Visible;
                SlideDown(this, ll_emailbox);
            }
            else
            {
                Slideup(this, ll_emailbox);
                ll_emailbox.Visibility = ViewStates.Gone;
            }
            ll_voicenotes.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Without a caller ID, switching voice on shows an alert and flips it back off. That flip
        /// fires this handler again, which then shows nothing.
        /// </summary>
        private void OnVoiceToggle(object sender, global::Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // With a caller ID the voice box follows the switch; without one only the
                // switch-on case is handled, in the else-if below.
                if (NotifyPermissions != null && !string.IsNullOrEmpty(NotifyPermissions.CallerId))
                {
                    voicetick.ClearAnimation();
                    voicetick.Visibility = ViewStates.Gone;
                    switchVoice.Visibility = ViewStates.Visible;
                    if (e.IsChecked == true)
                    {

                    // Shown by default and hidden again below when recording mode is on.
                    tvTTVHintMessage.Visibility = ViewStates.Visible;
                    if (switchMsg.Checked)
                        {
                            Slideup(this, ll_msgbox);
                            ll_msgbox.Visibility = ViewStates.Gone;
                            switchMsg.Visibility = ViewStates.Gone;
                            msgtick.Visibility = ViewStates.Visible;
                            SlideDown(this, msgtick);

                        }
                        if (switchEmail.Checked)
                        {
                            Slideup(this, ll_emailbox);
                            ll_emailbox.Visibility = ViewStates.Gone;
                            switchEmail.Visibility = ViewStates.Gone;
                            emailtick.Visibility = ViewStates.Visible;
                            SlideDown(this, emailtick);

                        }
                        // Recording mode: recording area shown and text-to-speech hint hidden.
                        if (switchTextvoice.Checked)
                        {
                            ll_voicenotes.Visibility = ViewStates.Visible;
                            tvTTVHintMessage.Visibility = ViewStates.Gone;
                        }
                        ll_textvoicebox.Visibility = ViewStates.Visible;
                        SlideDown(this, ll_textvoicebox);

                    }
                    else
                    {

                    tvTTVHintMessage.Visibility = ViewStates.Gone;
                    Slideup(this, ll_textvoicebox);
                        ll_textvoicebox.Visibility = ViewStates.Gone;
                        ll_voicenotes.Visibility = ViewStates.Gone;
                    }
                }
                else if (e.IsChecked)
                {
                    noCallerId = true;
                    var title = "";
                    var msg = "";
                    if (NotifyPermissions != null && NotifyPermissions.IntSchool == true)
                    {
                        title = Resources.GetString(Resource.String.unavailable);
                        msg = Resources.GetString(Resource.String.caller_id_error);
                    }
                    else
                    {
                        title = Resources.GetString(Resource.String.unavailable);
                        msg = Resources.GetString(Resource.String.caller_id_unavailable);
                    }
                    Utils.AlertMessageWithTitle(this, title, msg);
                    switchVoice.Checked = false;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Switches voice between recording mode (checked) and text-to-speech (unchecked): the
        /// active label is coloured with the primary colour and the other grey, and the matching
        /// input area is shown.
        /// </summary>
        private void OnTextVoiceToggle(object sender, global::Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Checked means recording, matching the "REC" MessageType that SaveComposeData and
                // NotifyDataForSummary build from this switch.
                if(e.IsChecked == true)
                {
                    txtTextvoice.SetTextColor(new Color(GetColor(Resource.Color.black70)));
                    txtRecording.SetTextColor(new Color(GetColor(Resource.Color.colorPrimary)));
                    ll_textvoice.Visibility = ViewStates.Gone;
                    tvTTVHintMessage.Visibility = ViewStates.Gone;
                    ll_voicenotes.Visibility = ViewStates.Visible;
                    // A recording already returned by RecordingListActivity is shown again;
                    // otherwise the "select recording" row appears.
                    if(get_rTitle != null && get_rTitle.Length > 0)
                    {
                        ll_selectedrecording.Visibility = ViewStates.Visible;
                        rl_selectvoice.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        ll_selectedrecording.Visibility = ViewStates.Gone;
                        rl_selectvoice.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    txtTextvoice.SetTextColor(new Color(GetColor(Resource.Color.colorPrimary)));
                    txtRecording.SetTextColor(new Color(GetColor(Resource.Color.black70)));
                    ll_textvoice.Visibility = ViewStates.Visible;
                    tvTTVHintMessage.Visibility = ViewStates.Visible;
                    rl_selectvoice.Visibility = ViewStates.Gone;
                    ll_voicenotes.Visibility = ViewStates.Gone;
                    ll_selectedrecording.Visibility = ViewStates.Gone;
                }

                // Final hint state follows ll_textvoice for either branch: visible only while the
                // text-to-speech input is shown.
                if (ll_textvoice.Visibility == ViewStates.Gone)
                {
                    tvTTVHintMessage.Visibility = ViewStates.Gone;
                } else
                {
                    tvTTVHintMessage.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnVoiceFilesClick(object sender, EventArgs e)
        {
            GotoRecordingList();
        }
        private void SelectedRecordingClick(object sender, EventArgs e)
        {
            GotoRecordingList();
        }

        /// <summary>
        /// Both the "select" row and the chosen-recording row open the list; the chosen id and
        /// title come back through OnActivityResult under REQUEST_RECODING.
        /// </summary>
        private void GotoRecordingList()
        {
            try
            {
                Intent intent = new Intent(this, typeof(RecordingListActivity));
                StartActivityForResult(intent, REQUEST_RECODING);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            NotifyDataForSummary();
        }

        /// <summary>
        /// Validates each checked channel, appending one message per problem, builds a
        /// NotificationDetails with a recipient spec and content for each valid channel and stores
        /// it as JSON in preferences. Only when no message was collected does it move on to
        /// GotoNextScreen; otherwise the collected messages are shown in one alert.
        /// </summary>
        private void NotifyDataForSummary()
        {
            try
            {
                ISharedPreferencesEditor sharedPreferencesEditor = prefs.Edit();
                // The empty value only reaches storage if the Commit further down runs; with no
                // channel checked the editor is never committed.
                sharedPreferencesEditor.PutString(RESPONSE_TYPE_SUMMARY, "");

                INotify notify = null;
                IDistrictNotify districtNotify = null;
                NotificationDetails notificationDetails = new NotificationDetails();

                // District mode takes its school, id and year from the "baseSchool…" keys and uses
                // the district factory; otherwise the single-school keys and NotifyFactory are
                // used. The same branch decides which object fetches recipient specs below.
                if (isDistrictNotify)
                {
                    districtNotify = DistrictNotifyFactory.GetInstance.CreateNotifyInstance(DistrictNotifyTypeEnum.SendNotify);
                    notificationDetails.SchoolCode = prefs.GetString("baseSchoolCode", "");
                    notificationDetails.SchoolID = prefs.GetString("baseSchoolID", "");
                    notificationDetails.YearID = prefs.GetString("baseSchoolYearID", "");
                    notificationDetails.IsDistrictNotify = true;
                }
                else
                {
                    notify = NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.SendNotify);
                    notificationDetails.SchoolCode = prefs.GetString(KEY_SCHOOLCODE, "");
                    notificationDetails.SchoolID = prefs.GetString(KEY_SCHOOLID, "");
                    notificationDetails.YearID = prefs.GetString(KEY_YEARID, "");
                    notificationDetails.IsDistrictNotify = false;
                }

                notificationDetails.CreatedBy = prefs.GetString(KEY_EMAILID, "");
                notificationDetails.EvveVikUserName = prefs.GetString(KEY_USERNAME, "");
                // Only an edit of a loaded draft carries an id and is flagged IsDraft.
                if (notifyId != null)
                {
                    notificationDetails.NotificationId = notifyId;
                    notificationDetails.IsDraft = true;
                }
                String errorMsg = "";
                // With no channel checked the only error is select_notify_channel and nothing is
                // stored.
                if (switchMsg.Checked || switchEmail.Checked || switchVoice.Checked)
                {

                    if (switchMsg.Checked)
                    {
                        // For non-null text the Trim check covers both empty and whitespace-only
                        // messages.
                        if (editTxtMsg.Text.Trim().Length == 0 || editTxtMsg.Text == null || editTxtMsg.Text.Length == 0)
                        {
                            errorMsg += Resources.GetString(Resource.String.enter_message_alert);
                        }
                        else
                        {
                            RecipientDto recipientDto = null;
                            if (isDistrictNotify)
                            {
                                recipientDto = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "text");
                            }
                            else
                            {
                                recipientDto = notify.GetRecipientSpec(prefs.GetString(KEY_SCHOOLCODE, ""), "text");
                            }
                            // Only the text part of the returned spec is serialized into this
                            // channel's DTO.
                            var textRecipiebtDto = recipientDto.RecipientTextSpecDto;

                            notificationDetails.NotificationDetailsTextDto = new NotificationDetailsTextDto()
                            {
                                IsEnabled = true,
                                RecipientSpec = JsonConvert.SerializeObject(textRecipiebtDto),
                                TextMessage = editTxtMsg.Text,
                                NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsTextDto != null ? notificationDetails.NotificationId : null
                            };
                            // Text content comes first for the list description, cut to 100
                            // characters.
                            notificationDetails.RecipientsDescription = Utils.TruncateText(notificationDetails.NotificationDetailsTextDto.TextMessage, 100);
                        }
                    }

                    if (switchEmail.Checked)
                    {
                        // Subject is checked before body, so at most one email error is added at a
                        // time.
                        if (editTxtSubject.Text.Trim().Length == 0 || editTxtSubject.Text == null || editTxtSubject.Text.Length == 0)
                        {
                            errorMsg += Resources.GetString(Resource.String.enter_subject_alert);
                        }
                        else if (editTxtEmailMsg.Text.Trim().Length == 0 || editTxtEmailMsg.Text == null || editTxtEmailMsg.Text.Length == 0)
                        {
                            errorMsg += Resources.GetString(Resource.String.enter_email_msg_alert);
                        }
                        else
                        {
                            RecipientDto recipientDto = null;
                            if (isDistrictNotify)
                            {
                                recipientDto = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "email");
                            }
                            else
                            {
                                recipientDto = notify.GetRecipientSpec(prefs.GetString(KEY_SCHOOLCODE, ""), "email");
                            }
                            var textRecipiebtDto = recipientDto.RecipientEmailSpecDto;

                            notificationDetails.NotificationDetailsEmailDto = new NotificationDetailsEmailDto()
                            {
                                IsEnabled = true,
                                RecipientSpec = JsonConvert.SerializeObject(textRecipiebtDto),
                                DisplayName = editTxtEmailName.Text,
                                EmailBody = editTxtEmailMsg.Text,
                                EmailSubject = editTxtSubject.Text,
                                FromAddress = prefs.GetString(KEY_EMAILID, ""),
                                NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsEmailDto != null ? notificationDetails.NotificationId : null
                            };
                            // When text already set a description, all three values equal it;
                            // otherwise each is the email field or null when empty.
                            string status = notificationDetails.RecipientsDescription == null ? notificationDetails.NotificationDetailsEmailDto.EmailBody != "" ? notificationDetails.NotificationDetailsEmailDto.EmailBody : null : notificationDetails.RecipientsDescription;
                            string status1 = notificationDetails.RecipientsDescription == null ? notificationDetails.NotificationDetailsEmailDto.EmailSubject != "" ? notificationDetails.NotificationDetailsEmailDto.EmailSubject : null : notificationDetails.RecipientsDescription;
                            string status2 = notificationDetails.RecipientsDescription == null ? notificationDetails.NotificationDetailsEmailDto.DisplayName != "" ? notificationDetails.NotificationDetailsEmailDto.DisplayName : null : notificationDetails.RecipientsDescription;
                            // The first non-null of body, subject and display name becomes the
                            // description: with an empty body and subject "Hi", status is null and
                            // "Hi" is used.
                            notificationDetails.RecipientsDescription = Utils.TruncateText(status ?? status1 ?? status2, 100);

                            //if email has file attachment 
                            if (adapterFileList != null && adapterFileList.GetData().Count > 0)
                            {
                                // Each picked file becomes an attachment with its name and local
                                // path; the size limit is not rechecked here.
                                var attachmentDtos = new List<AttachmentDto>();
                                foreach (var attachment in adapterFileList.GetData())
                                {
                                    attachmentDtos.Add(new AttachmentDto()
                                    {
                                        AttachmentName = attachment.FileName,
                                        FilePath = attachment.ContentPath
                                    });
                                }

                                notificationDetails.NotificationDetailsEmailDto.AttachmentDto = attachmentDtos;
                            }
                        }
                    }

                    if (switchVoice.Checked)
                    {
                        // Checked means recording mode, which needs a chosen recording id in
                        // txtSelectedID.
                        if (switchTextvoice.Checked)
                        {
                            // txtSelectedID holds the recording id set by OnActivityResult or
                            // restored from the draft.
                            if (txtSelectedID.Text == null || txtSelectedID.Text.Length == 0)
                            {
                                errorMsg += Resources.GetString(Resource.String.select_recordeing_alert);
                            }
                            else
                            {
                                RecipientDto recipientDto = null;
                                if (isDistrictNotify)
                                {
                                    recipientDto = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "voice");
                                }
                                else
                                {
                                    recipientDto = notify.GetRecipientSpec(prefs.GetString(KEY_SCHOOLCODE, ""), "voice");
                                }
                                var voiceRecipiebtDto = recipientDto.RecipientVoiceSpecDto;

                                notificationDetails.NotificationDetailsVoiceDto = new NotificationDetailsVoiceDto()
                                {
                                    IsEnabled = true,
                                    NoOfRedials = "0",
                                    RecipientSpec = JsonConvert.SerializeObject(voiceRecipiebtDto),
                                    VoiceMessage = txtSelectedID.Text,
                                    MessageType = "REC",
                                    NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsVoiceDto != null ? notificationDetails.NotificationId : null
                                };
                                var editor = sharedPreferencesEditor;
                                // Stored with the same editor, so it is saved by the Commit below
                                // together with the summary.
                                editor.PutString("voiceFileName", get_rTitle);
                                // The recording name is the description only when neither text nor
                                // email provided one.
                                notificationDetails.RecipientsDescription = notificationDetails.RecipientsDescription == null ? Utils.TruncateText(SelectedRecordingFileName, 100) : Utils.TruncateText(notificationDetails.RecipientsDescription, 100);

                            }
                        }
                        else if (editTxtTextVoice.Text.Trim().Length == 0 || editTxtTextVoice.Text == null || editTxtTextVoice.Text.Length == 0)
                        {
                            errorMsg += Resources.GetString(Resource.String.enter_textvoice_alert);
                        }
                        else
                        {
                            RecipientDto recipientDto = null;
                            if (isDistrictNotify)
                            {
                                recipientDto = districtNotify.GetDistrictRecipientSpec(prefs.GetString("baseSchoolCode", ""), "voice");
                            }
                            else
                            {
                                recipientDto = notify.GetRecipientSpec(prefs.GetString(KEY_SCHOOLCODE, ""), "voice");
                            }
                            var voiceRecipiebtDto = recipientDto.RecipientVoiceSpecDto;

                            notificationDetails.NotificationDetailsVoiceDto = new NotificationDetailsVoiceDto()
                            {
                                IsEnabled = true,
                                NoOfRedials = "0",
                                RecipientSpec = JsonConvert.SerializeObject(voiceRecipiebtDto),
                                VoiceMessage = editTxtTextVoice.Text,
                                MessageType = "TTS",
                                NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsVoiceDto != null ? notificationDetails.NotificationId : null
                            };
                            // For text-to-speech the spoken text is the fallback description.
                            notificationDetails.RecipientsDescription = notificationDetails.RecipientsDescription == null ? Utils.TruncateText(notificationDetails.NotificationDetailsVoiceDto.VoiceMessage, 100) : Utils.TruncateText(notificationDetails.RecipientsDescription, 100);
                        }
                    }

                    // Written even if one of the checked channels failed validation; the error
                    // alert below then keeps the user on this screen.
                    string notificationDetailsDataDto = JsonConvert.SerializeObject(notificationDetails);
                    sharedPreferencesEditor.PutString(RESPONSE_TYPE_SUMMARY, notificationDetailsDataDto);
                    sharedPreferencesEditor.PutBoolean("isFromFavOrHistory", false);
                    // Commit writes synchronously, so the summary is stored before the next screen
                    // could read it.
                    sharedPreferencesEditor.Commit();
                }
                else
                {
                    errorMsg += Resources.GetString(Resource.String.select_notify_channel);

                }
                // errorMsg starts empty and is only appended to, so any text here means at least
                // one check failed.
                if (errorMsg != null && errorMsg != "")
                {
                    Utils.AlertMessageWithTitle(this, Resources.GetString(Resource.String.notify_missed_alert), errorMsg);
                }
                else
                {
                    // Reached only when every checked channel passed validation.
                    GotoNextScreen();
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Builds a draft from the form for Back and cancel, returning null when there is nothing
        /// worth saving. Null results are returned when no channel is checked (unless noCallerId),
        /// when a channel that is checked alone is empty, when every checked channel is empty, when
        /// the result matches the loaded draft, and when an exception is caught. Channels that the
        /// loaded draft had but that are now off are sent as disabled DTOs so the draft loses them.
        /// </summary>
        private NotificationDetails SaveComposeData()
        {
            try
            {
                // With noCallerId set, a form with every switch off can still produce a draft,
                // which lets a voice-only draft be flagged IsDeleted below.
                if (!switchMsg.Checked && !switchEmail.Checked && !switchVoice.Checked && !noCallerId)
                {
                    return null;
                }


                // check atlease one of the notification type have some value if author enable
                if (switchMsg.Checked)
                {
                    // An empty message is only fatal when text is the sole checked channel; with
                    // email or voice also on, the check moves on.
                    if (string.IsNullOrEmpty(editTxtMsg.Text) || string.IsNullOrWhiteSpace(editTxtMsg.Text))
                    {
                        if (!switchEmail.Checked && !switchVoice.Checked)
                        {
                            return null;
                        }
                    }
                }
                if (switchEmail.Checked)
                {
                    // Email counts as empty only when display name, subject and body are all
                    // blank.
                    if (string.IsNullOrEmpty(editTxtEmailName.Text) || string.IsNullOrWhiteSpace(editTxtEmailName.Text))
                    {
                        if (string.IsNullOrEmpty(editTxtSubject.Text) || string.IsNullOrWhiteSpace(editTxtSubject.Text))
                        {
                            if (string.IsNullOrEmpty(editTxtEmailMsg.Text) || string.IsNullOrWhiteSpace(editTxtEmailMsg.Text))
                            {
                                if (!switchMsg.Checked && !switchVoice.Checked)
                                {
                                    return null;
                                }
                            }
                        }
                    }
                }
                // Text-to-speech mode: empty spoken text is fatal only when voice is the sole
                // checked channel.
                if (switchVoice.Checked && !switchTextvoice.Checked)
                {
                    if (string.IsNullOrEmpty(editTxtTextVoice.Text) || string.IsNullOrWhiteSpace(editTxtTextVoice.Text))
                    {
                        if (!switchEmail.Checked && !switchMsg.Checked)
                        {
                            return null;
                        }
                    }
                }
                // Recording mode: no chosen recording id is fatal only when voice is the sole
                // checked channel.
                if (switchVoice.Checked && switchTextvoice.Checked)
                {
                    if (string.IsNullOrEmpty(txtSelectedID.Text) && !switchEmail.Checked && !switchMsg.Checked)
                    {
                        return null;
                    }
                }

                //check if the content is empty than save to server
                if (CheckContentForSavingDraft())
                {
                    // Reached when all three channels are checked and every one is empty.
                    return null;
                }
                NotificationDetails notificationDetails = new NotificationDetails();

                // Same school and year source rule as NotifyDataForSummary; IsDistrictNotify is
                // only set in the district branch.
                if (!isDistrictNotify)
                {
                    notificationDetails.SchoolCode = prefs.GetString(KEY_SCHOOLCODE, "");
                    notificationDetails.SchoolID = prefs.GetString(KEY_SCHOOLID, "");
                    notificationDetails.YearID = prefs.GetString(KEY_YEARID, "");
                }
                else
                {
                    notificationDetails.SchoolCode = prefs.GetString("baseSchoolCode", "");
                    notificationDetails.SchoolID = prefs.GetString("baseSchoolID", "");
                    notificationDetails.YearID = prefs.GetString("baseSchoolYearID", "");
                    notificationDetails.IsDistrictNotify = true;
                }

                notificationDetails.CreatedBy = prefs.GetString(KEY_EMAILID, "");
                notificationDetails.EvveVikUserName = prefs.GetString(KEY_USERNAME, "");
                // Always a draft; the created and send times are both the current UTC time.
                notificationDetails.IsDraft = true;
                notificationDetails.NotificationName = "";
                var currentTime = DateTime.UtcNow;
                notificationDetails.CreatedDate = currentTime;
                notificationDetails.SendAt = currentTime;
                // Keeps the loaded draft's id so the service updates that draft; null for a new
                // composition.
                notificationDetails.NotificationId = draftNotificationDetails != null ? draftNotificationDetails.NotificationId : null;

                string recipientDescription = "";

                if (switchMsg.Checked)
                {
                    // The && makes this true only for a null or empty message; a whitespace-only
                    // message skips the fallback description.
                    if (string.IsNullOrEmpty(editTxtMsg.Text) && string.IsNullOrWhiteSpace(editTxtMsg.Text))
                    {
                        if (switchEmail.Checked)
                        {
                            recipientDescription = !string.IsNullOrEmpty(editTxtEmailName.Text) && !string.IsNullOrWhiteSpace(editTxtEmailName.Text) ? editTxtEmailName.Text : (!string.IsNullOrEmpty(editTxtSubject.Text) && !string.IsNullOrWhiteSpace(editTxtSubject.Text) ? editTxtSubject.Text : (!string.IsNullOrEmpty(editTxtEmailMsg.Text) && !string.IsNullOrWhiteSpace(editTxtEmailMsg.Text) ? editTxtEmailMsg.Text : ""));
                        }
                        else if (switchVoice.Checked)
                        {
                            recipientDescription = switchTextvoice.Checked ? (!string.IsNullOrEmpty(SelectedRecordingFileName) && !string.IsNullOrWhiteSpace(SelectedRecordingFileName) ? SelectedRecordingFileName : "") : (!string.IsNullOrEmpty(editTxtTextVoice.Text) && !string.IsNullOrWhiteSpace(editTxtTextVoice.Text) ? editTxtTextVoice.Text : "");
                        }
                    }

                    // Blank or whitespace-only text is stored as "" so the comparison with the
                    // loaded draft treats it as empty.
                    notificationDetails.NotificationDetailsTextDto = new NotificationDetailsTextDto()
                    {
                        IsEnabled = true,
                        RecipientSpec = "",
                        TextMessage = !string.IsNullOrEmpty(editTxtMsg.Text) && !string.IsNullOrWhiteSpace(editTxtMsg.Text) ? editTxtMsg.Text : "",
                        NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsTextDto != null ? notificationDetails.NotificationId : null
                    };
                    // Description uses the message when it has content, otherwise the email or
                    // voice fallback built above.
                    notificationDetails.RecipientsDescription = !string.IsNullOrEmpty(notificationDetails.NotificationDetailsTextDto.TextMessage) && !string.IsNullOrWhiteSpace(notificationDetails.NotificationDetailsTextDto.TextMessage) ? Utils.TruncateText(notificationDetails.NotificationDetailsTextDto.TextMessage, 100) : Utils.TruncateText(recipientDescription, 100);
                }
                else
                {
                    // The draft had a text part that is now off: a disabled DTO with its id is
                    // sent so that part is turned off too.
                    if (draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsTextDto != null)
                    {
                        notificationDetails.NotificationDetailsTextDto = new NotificationDetailsTextDto()
                        {
                            IsEnabled = false,
                            TextMessage = "",
                            RecipientSpec = "",
                            NotificationId = notificationDetails.NotificationId
                        };
                    }
                }

                if (switchEmail.Checked)
                {
                    notificationDetails.NotificationDetailsEmailDto = new NotificationDetailsEmailDto()
                    {
                        IsEnabled = true,

                        DisplayName = !string.IsNullOrEmpty(editTxtEmailName.Text) && !string.IsNullOrWhiteSpace(editTxtEmailName.Text) ? editTxtEmailName.Text : "",
                        EmailSubject = !string.IsNullOrEmpty(editTxtSubject.Text) && !string.IsNullOrWhiteSpace(editTxtSubject.Text) ? editTxtSubject.Text : "",
                        EmailBody = !string.IsNullOrEmpty(editTxtEmailMsg.Text) && !string.IsNullOrWhiteSpace(editTxtEmailMsg.Text) ? editTxtEmailMsg.Text : "",
                        FromAddress = prefs.GetString(KEY_EMAILID, ""),
                        RecipientSpec = "",
                        NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsEmailDto != null ? notificationDetails.NotificationId : null
                    };
                    // Three passes in order body, subject, display name: each fills a still-null
                    // description from a non-empty field, and once set, later passes only
                    // re-truncate it.
                    notificationDetails.RecipientsDescription = notificationDetails.RecipientsDescription == null ? (notificationDetails.NotificationDetailsEmailDto.EmailBody != "" ? Utils.TruncateText(notificationDetails.NotificationDetailsEmailDto.EmailBody, 100) : null) : Utils.TruncateText(notificationDetails.RecipientsDescription, 100);
                    notificationDetails.RecipientsDescription = notificationDetails.RecipientsDescription == null ? (notificationDetails.NotificationDetailsEmailDto.EmailSubject != "" ? Utils.TruncateText(notificationDetails.NotificationDetailsEmailDto.EmailSubject, 100) : null) : Utils.TruncateText(notificationDetails.RecipientsDescription, 100);
                    notificationDetails.RecipientsDescription = notificationDetails.RecipientsDescription == null ? (notificationDetails.NotificationDetailsEmailDto.DisplayName != "" ? Utils.TruncateText(notificationDetails.NotificationDetailsEmailDto.DisplayName, 100) : null) : Utils.TruncateText(notificationDetails.RecipientsDescription, 100);
                }
                else
                {

                    // Same rule as for text: a disabled email part is sent only when the loaded
                    // draft had one.
                    if (draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsEmailDto != null)
                    {
                        notificationDetails.NotificationDetailsEmailDto = new NotificationDetailsEmailDto()
                        {
                            IsEnabled = false,
                            DisplayName = "",
                            EmailSubject = "",
                            EmailBody = "",
                            FromAddress = "",
                            RecipientSpec = "",
                            NotificationId = notificationDetails.NotificationId
                        };
                    }
                }
                if (switchVoice.Checked)
                {
                    // switchTextvoice on stores the recording id with "REC", off stores the typed
                    // text with "TTS".
                    notificationDetails.NotificationDetailsVoiceDto = new NotificationDetailsVoiceDto()
                    {
                        IsEnabled = true,
                        MessageType = switchTextvoice.Checked ? "REC" : "TTS",
                        VoiceMessage = switchTextvoice.Checked ? txtSelectedID.Text : (!string.IsNullOrEmpty(editTxtTextVoice.Text) && !string.IsNullOrWhiteSpace(editTxtTextVoice.Text) ? editTxtTextVoice.Text : ""),
                        RecipientSpec = "",
                        NoOfRedials = "0",
                        NotificationId = draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsVoiceDto != null ? notificationDetails.NotificationId : null
                    };
                    // For a recording the name in SelectedRecordingFileName, not the id, becomes
                    // the fallback description.
                    notificationDetails.RecipientsDescription = notificationDetails.RecipientsDescription == null ? (notificationDetails.NotificationDetailsVoiceDto.MessageType == "REC" ? Utils.TruncateText(SelectedRecordingFileName, 100) : Utils.TruncateText(notificationDetails.NotificationDetailsVoiceDto.VoiceMessage, 100)) : Utils.TruncateText(notificationDetails.RecipientsDescription, 100);

                }
                else
                {
                    if (draftNotificationDetails != null && draftNotificationDetails.NotificationDetailsVoiceDto != null)
                    {
                        notificationDetails.NotificationDetailsVoiceDto = new NotificationDetailsVoiceDto()
                        {
                            IsEnabled = false,
                            MessageType = "",
                            VoiceMessage = "",
                            RecipientSpec = "",
                            NoOfRedials = "0",
                            NotificationId = notificationDetails.NotificationId
                        };
                    }
                }

                // Nothing to save when the three channel parts match the loaded draft, e.g. a
                // draft opened and left without edits.
                if (draftNotificationDetails != null &&
                CompareEmailDTO(notificationDetails.NotificationDetailsEmailDto, draftNotificationDetails.NotificationDetailsEmailDto) &&
                CompareTextDTO(notificationDetails.NotificationDetailsTextDto, draftNotificationDetails.NotificationDetailsTextDto) &&
                CompareVoiceDTO(notificationDetails.NotificationDetailsVoiceDto, draftNotificationDetails.NotificationDetailsVoiceDto)
                )
                {
                    return null;
                }

                // A loaded draft with no text or email part that hit the caller-ID block is marked
                // deleted, e.g. a voice-only draft opened on an account without a caller ID.
                if(draftNotificationDetails != null && notificationDetails.NotificationDetailsEmailDto == null 
                    && notificationDetails.NotificationDetailsTextDto == null && noCallerId == true)
                {
                    notificationDetails.IsDeleted = true;
                }
                return notificationDetails;


            }

            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
            return null;

        }

        /// <summary>
        /// True only when all three channels are checked and each is empty: a blank message, blank
        /// name, subject and body, and either blank spoken text or no recording id. Any unchecked
        /// channel or any content returns false straight away; an exception leaves whatever result
        /// was reached.
        /// </summary>
        private bool CheckContentForSavingDraft()
        {
            bool result = false;

            try
            {
                // Text is checked first, so an unchecked or filled text channel ends the check as
                // false.
                if (switchMsg.Checked)
                {
                    if (string.IsNullOrEmpty(editTxtMsg.Text) || string.IsNullOrWhiteSpace(editTxtMsg.Text))
                    {
                        result = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                // Email counts as empty only when name, subject and body are all blank.
                if (switchEmail.Checked)
                {
                    if (string.IsNullOrEmpty(editTxtEmailName.Text) || string.IsNullOrWhiteSpace(editTxtEmailName.Text))
                    {
                        if (string.IsNullOrEmpty(editTxtSubject.Text) || string.IsNullOrWhiteSpace(editTxtSubject.Text))
                        {
                            if (string.IsNullOrEmpty(editTxtEmailMsg.Text) || string.IsNullOrWhiteSpace(editTxtEmailMsg.Text))
                            {

                                result = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                // Voice decides the final result: empty content in the active mode gives true,
                // content or an unchecked switch gives false.
                if (switchVoice.Checked && !switchTextvoice.Checked)
                {


                    if (string.IsNullOrEmpty(editTxtTextVoice.Text) || string.IsNullOrWhiteSpace(editTxtTextVoice.Text))
                    {

                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else if (switchVoice.Checked && switchTextvoice.Checked)
                {


                    if (string.IsNullOrEmpty(txtSelectedID.Text))
                    {

                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }

            // Also the value returned when an exception was caught mid-way.
            return result;

        }

        /// <summary>
        /// Posts a draft built by SaveComposeData when the device is online; an updated draft goes
        /// through SendDraftAsNotification and a new one through SendAPNotification. Success and
        /// failure are only logged, except an unauthorized response, which shows an alert.
        /// </summary>
        async Task CallSendServiceAsync()
        {
            try
            {
                // Offline, only a network message is shown and no draft is built.
                if (Utils.IsConnected(this))
                {
                    var notificationDetails = SaveComposeData();
                    if (notificationDetails != null)
                    {
                        INotify notify = NotifyFactory.GetInstance.CreateNotifyInstance(NotifyTypeEnum.SendNotify);
                        // Both calls use NotifyFactory and the single-school code key, whatever
                        // isDistrictNotify says.
                        var getNotifyResponse = draftNotificationDetails != null ? await notify.SendDraftAsNotification(notificationDetails, prefs.GetString(KEY_SCHOOLCODE, "")) : await notify.SendAPNotification(notificationDetails, prefs.GetString(KEY_SCHOOLCODE, ""));
                        if (getNotifyResponse.IsResponseSuccess)
                        {
                            Utils.LogDebug("TAG", "Save api return");
                        }
                        else if (getNotifyResponse.IsUnauthorized)
                        {
                            Utils.UnAuthorizedAlert(this);
                        }
                        else
                        {
                            Utils.LogDebug("TAG", "Save api return error");
                        }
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
        /// <summary>
        /// Equal when both are null, or when display name, subject and body match; attachments and
        /// other members are not compared.
        /// </summary>
        private bool CompareEmailDTO(NotificationDetailsEmailDto e1, NotificationDetailsEmailDto e2)
        {
            if ((e1 == null && e2 != null) || (e1 != null && e2 == null))
                return false; // One is null, the other is not null: they don't match!

            if (e1 == null && e2 == null)
                return true; // Both are null!

            // String == compares by value, so two DTOs built from the same text are equal.
            return
                e1.DisplayName == e2.DisplayName &&
                e1.EmailSubject == e2.EmailSubject &&
                e1.EmailBody == e2.EmailBody
                ;
        }
        /// <summary>
        /// Equality for the text part compares only TextMessage.
        /// </summary>
        private bool CompareTextDTO(NotificationDetailsTextDto e1, NotificationDetailsTextDto e2)
        {

            if ((e1 == null && e2 != null) || (e1 != null && e2 == null))
                return false; // One is null, the other is not null: they don't match!

            if (e1 == null && e2 == null)
                return true; // Both are null!

            return
                e1.TextMessage == e2.TextMessage;
        }

        /// <summary>
        /// Equality for the voice part compares content and MessageType, so switching a recording
        /// to text-to-speech counts as a change even if the value is the same.
        /// </summary>
        private bool CompareVoiceDTO(NotificationDetailsVoiceDto e1, NotificationDetailsVoiceDto e2)
        {

            if ((e1 == null && e2 != null) || (e1 != null && e2 == null))
                return false; // One is null, the other is not null: they don't match!

            if (e1 == null && e2 == null)
                return true; // Both are null!

            // NoOfRedials, RecipientSpec and NotificationId are not part of the comparison.
            return
                e1.VoiceMessage == e2.VoiceMessage && e1.MessageType == e2.MessageType;
        }


        #region Voice Call
        /// <summary>
        /// Opens the dialer prefilled with the number in txtVoiceCall; ActionDial does not place
        /// the call itself.
        /// </summary>
        private void OnVoiceCallClicked(object sender, EventArgs e)
        {
            try
            {
                var voicenum = txtVoiceCall.Text;

                if (voicenum.Length > 0)
                {
                    // "tel:" plus the shown number forms the URI that the dialer reads.
                    var uri = global::Android.Net.Uri.Parse("tel:" + voicenum);
                    var intent = new Intent(Intent.ActionDial);
                    intent.SetData(uri);
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        #endregion

        #region Animation functions
        /// <summary>
        /// Loads the slide-up animation and restarts it on the view; callers usually hide the view
        /// right after.
        /// </summary>
        private void Slideup(Context ctx, LinearLayout v)
        {
            try
            {
                Animation viewOutAnim = AnimationUtils.LoadAnimation(ctx, Resource.Animation.slideup);
                if (viewOutAnim != null)
                {
                    // Reset and ClearAnimation make a repeated tap start the animation from the
                    // beginning.
                    viewOutAnim.Reset();
                    if (v != null)
                    {
                        v.ClearAnimation();
                        v.StartAnimation(viewOutAnim);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Same as Slideup with the slide-down animation, and takes any View so the tick icons can
        /// use it too.
        /// </summary>
        private void SlideDown(Context ctx, View v)
        {
            try
            {
                Animation viewInAnim = AnimationUtils.LoadAnimation(ctx, Resource.Animation.slideDown);
                if (viewInAnim != null)
                {
                    viewInAnim.Reset();
                    if (v != null)
                    {
                        v.ClearAnimation();
                        v.StartAnimation(viewInAnim);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }
        #endregion


        /// <summary>
        /// Function For Hiding Keyboard
        /// </summary>
        private void HideKeyboard()
        {
            try
            {
                // Any view's window token works; ll_main is the root layout, so its token always
                // refers to this window.
                inputMethodManager.HideSoftInputFromWindow(ll_main.WindowToken, 0);
            }
            catch (Exception ex)
            {
                Utils.LogException(this, ex);
            }
        }

        /// <summary>
        /// Cancel takes the same path as the system back button so the draft is saved either way.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// SaveComposeData runs here only to decide whether to return the draft flag;
        /// CallSendServiceAsync runs it again to build what it sends.
        /// </summary>
        public override void OnBackPressed()
        {
            if(SaveComposeData() != null)
            {
                SetReturnResult();
            }
            // Not awaited: the save request starts and the activity finishes at once.
            CallSendServiceAsync();
            base.OnBackPressed();
        }

        /// <summary>
        /// Tells the caller that a draft was produced; its result code is Result.Ok.
        /// </summary>
        private void SetReturnResult()
        {
            Intent intent = new Intent();

            intent.PutExtra(RESPONSE_TYPE_DRAFT, true);
            SetResult(Result.Ok, intent);
        }

        /// <summary>
        /// District mode first asks for schools, single-school mode goes straight to the recipient
        /// screen; both come back under REQUEST_SUMMARY.
        /// </summary>
        private void GotoNextScreen()
        {
            // Re-read from preferences so the choice matches the stored value.
            isDistrictNotify = prefs.GetBoolean(KEY_DISTRICNOTIFY, false);
            Intent intent;
            if (isDistrictNotify)
            {
                intent = new Intent(this, typeof(NotifySchoolSelectActivity));

            }
            else
            {
                intent = new Intent(this, typeof(NotifySendToActivity));
            }

            StartActivityForResult(intent, REQUEST_SUMMARY);
        }

        /// <summary>
        /// Handles the recording picker and the end of the send flow.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // The id and title are stored even when the switch is off, so OnTextVoiceToggle can
            // show the recording later.
            if (requestCode == REQUEST_RECODING && data != null && data.Extras != null)
            {
                get_rTitle = data.GetStringExtra("recodingTitle");
                get_rID = data.GetStringExtra("recodingId");
                // The chosen recording is only put on screen while recording mode is on and the
                // title is not empty.
                if (switchTextvoice.Checked && get_rTitle != null && get_rTitle.Length > 0)
                {
                    SelectedRecordingFileName = get_rTitle;
                    rl_selectvoice.Visibility = ViewStates.Gone;
                    ll_selectedrecording.Visibility = ViewStates.Visible;
                    txtSelectedID.Text = get_rID;
                    txtSelectedTitle.Text = get_rTitle;


                }
            }
            // Any non-null result data ends this screen; the result code itself is not checked.
            if (requestCode == REQUEST_SUMMARY)
            {
                if (data != null)
                {
                    Utils.LogDebug("TAG", "send to");
                    // The intent built by SetNotifyResult from the returned data is passed back to
                    // the caller before this activity closes.
                    SetResult(Result.Ok, SetNotifyResult(data));
                    Finish();
                }

            }
        }
    }

}
