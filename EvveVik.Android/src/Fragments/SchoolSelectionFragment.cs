/*
 * Shows the user's schools in a list and switches the app to the school the user picks. A tap on a
 * row finds the school by code. An authenticated school goes through a chain of view model calls
 * (school info, notify permission, notify settings when needed, module rights) that ends in
 * SaveUserDataAndNavigate, which stores the choice in UserDetails and tells HomeActivity to
 * rebuild its tabs and fragment. A school that is not yet authenticated opens a password dialog;
 * an accepted login refreshes the list and runs the selection again. A reload icon fetches the
 * list again and checks whether the stored school is still in it. Network work runs on background
 * tasks, and most UI changes are posted back with RunOnUiThread.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Adapters;
using EvveVik.Android.Common;
using EvveVik.Android.Models;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Utility.Common;
using EvveVik.Utility.DataAccess;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Java.Interop;
using static Android.Widget.TextView;

namespace EvveVik.Android.Fragments
{
    /// <summary>
    /// The casts in GetNotifyPermission and SaveUserDataAndNavigate assume the host is a
    /// HomeActivity. Any other host throws InvalidCastException there, and the surrounding catch
    /// logs it.
    /// </summary>
    public class SchoolSelectionFragment : BaseFragment
    {
        RecyclerView mRecyclerView;
        SchoolSelectionAdapter mAdapter;
        bool startingPageOrNot, isDontShowChecked;
        /// <summary>
        /// Set to true while a reload runs. It returns to false when the reload ends or fails, and
        /// at the start of each school selection.
        /// </summary>
        bool disableTouch = false;
        /// <summary>
        /// dlgAlert keeps the password dialog so HideNonAuthenticatedPopUp can dismiss it from the
        /// failure paths. alertDialog_Reload is built anew on each reload check.
        /// </summary>
        AlertDialog dlgAlert, alertDialog_Reload;
        /// <summary>
        /// Filled from the view model's sorted list, and adapter row positions index into it. Each
        /// refresh replaces the whole list, so a position saved before a refresh is read against
        /// the new list.
        /// </summary>
        List<APUserSchool> schoolList;
        TextView tv_Psd_show, tv_errorMessage;
        EditText et_Psd;
        ProgressBar progress_popup, progressbar_reload;
        /// <summary>
        /// tempSchoolID and tempYearID hold the school info result until SaveUserDataAndNavigate
        /// stores it. selectedItemPosition is the last tapped row, which Login reads. The parity of
        /// count picks the password display mode, and count is reset to 2 each time the dialog
        /// opens.
        /// </summary>
        int tempSchoolID, tempYearID, selectedItemPosition, count = 2;
        ImageView imgIcon, img_arrow;
        View view_PsdLine;
        bool isShcoolSelectionIsOpen = false;
        View fragmentView, mainView;
        /// <summary>
        /// Receives the value given to NewInstance when GetArguemnts reads it back from the
        /// arguments.
        /// </summary>
        NotifyPermissionResponse notifyPermissionResponse;
        HomeViewModel viewModel;
        LinearLayout ll_popupOptions;
        /// <summary>
        /// Holds the notify permission fetched for the school being selected. It is passed to
        /// HomeActivity and later saved as JSON.
        /// </summary>
        private NotifyPermissionResponse NotifyPermissionResponse;
        LinearLayout llReload;
        /// <summary>
        /// The response is wrapped in a parcelable under the key "NotifyPermission". A null
        /// response attaches no bundle, so Arguments stays null and GetArguemnts reads nothing.
        /// </summary>
        public static SchoolSelectionFragment NewInstance(NotifyPermissionResponse NotifyPermissionResponse)
        {
            var fragment = new SchoolSelectionFragment();
            Bundle bundle = new Bundle();

            if (NotifyPermissionResponse != null)
            {
                var parceble = new NotifyPermissionParceble { NotifyPermission = NotifyPermissionResponse };
                bundle.PutParcelable("NotifyPermission", parceble);
                fragment.Arguments = bundle;
            }

            return (fragment);
        }
        #region Page Overrides
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_schoolselection, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fragmentView = view;
            // The fragment is the ViewModelStoreOwner here, so this HomeViewModel instance belongs
            // to this fragment and is not shared with the host activity's scope.
            viewModel = new ViewModelProvider(this, new ViewModelProvider.AndroidViewModelFactory(this.RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(HomeViewModel))) as HomeViewModel;

            GetArguemnts();
            // InitViews must run after viewModel is set, because it loads the list through
            // GetSortedSchoolList.
            InitViews();
        }
        #endregion

        private void InitViews()
        {
            mainView = fragmentView.FindViewById(Resource.Id.layout_main);
            mRecyclerView = fragmentView.FindViewById<RecyclerView>(Resource.Id.school_recyclerView);
            llReload = fragmentView.FindViewById<LinearLayout>(Resource.Id.reloaadImage);
            imgIcon = fragmentView.FindViewById<ImageView>(Resource.Id.img_reload);
            img_arrow = fragmentView.FindViewById<ImageView>(Resource.Id.schoolSelect_arrow);
            progressbar_reload = fragmentView.FindViewById<ProgressBar>(Resource.Id.progressbar_reload);

            //we need to create a layout manager for our recyclerview
            mRecyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));

            // This is the idle state of the reload control: spinner hidden and icon shown. Every
            // reload path ends by returning to this pair.
            progressbar_reload.Visibility = ViewStates.Gone;
            imgIcon.Visibility = ViewStates.Visible;

            imgIcon.Click += Img_Reload_Click;

            // This must run before the adapter is built, because the adapter receives schoolList.
            // If the view model throws, the exception is logged and schoolList keeps its old
            // value, which is null on the first load.
            GetSortedSchoolList();

            mAdapter = new SchoolSelectionAdapter(RequireActivity(), schoolList);
            // Row taps reach OnItemClick with the adapter position.
            mAdapter.ItemClick += OnItemClick;
            mRecyclerView.SetAdapter(mAdapter);
        }

        private void Img_Reload_Click(object sender, EventArgs e)
        {
            try
            {
                // The icon is hidden while the spinner shows, so it cannot be tapped again while a
                // reload is in flight.
                progressbar_reload.Visibility = ViewStates.Visible;
                imgIcon.Visibility = ViewStates.Gone;
                disableTouch = true;
                // ReloadSchoolList runs on the thread pool. The catch below only covers starting
                // the task; faults inside the task are handled by ReloadSchoolList's own catch.
                Task.Run(async () =>
                {
                    await ReloadSchoolList();
                });

            }
            catch (Exception ex)
            {
                this.RequireActivity().RunOnUiThread(() =>
                {

                    progressbar_reload.Visibility = ViewStates.Gone;
                    imgIcon.Visibility = ViewStates.Visible;
                    disableTouch = false;
                    Utils.LogException(RequireActivity(), ex);
                });

            }
        }

        private async Task ReloadSchoolList()
        {
            try
            {
                // With no network, the service is not called. The busy state is undone and a
                // network message is shown.
                if (Utils.IsConnected(RequireActivity()))
                {
                    // The email stored in UserDetails identifies the user whose schools are
                    // reloaded.
                    var schoolListResponse = await viewModel.ReloadSchoolList(UserDetails.GetEmail());

                    if (schoolListResponse.IsResponseSuccess)
                    {
                        // schoolList is rebuilt from the view model on the background thread. The
                        // adapter then gets the new list together with the stored school code on
                        // the UI thread.
                        GetSortedSchoolList();
                        this.RequireActivity().RunOnUiThread(() =>
                        {
                            mAdapter.UpdateList(schoolList, UserDetails.GetSchoolCode());
                            // This decides whether the stored school is still in the refreshed
                            // list.
                            CheckSchoolStatusAfterReload();
                        });
                    }
                    else
                    {
                        if (schoolListResponse.IsUnauthorized)
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                Utils.UnAuthorizedAlert(this.RequireActivity());
                            });
                        }
                        else
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                disableTouch = false;
                                progressbar_reload.Visibility = ViewStates.Gone;
                                imgIcon.Visibility = ViewStates.Visible;
                                Utils.ServiceResponseAlert(this.RequireActivity(), schoolListResponse.ResponseMessage);
                            });
                        }
                    }
                }
                else
                {
                    this.RequireActivity().RunOnUiThread(() =>
                    {
                        disableTouch = false;
                        progressbar_reload.Visibility = ViewStates.Gone;
                        imgIcon.Visibility = ViewStates.Visible;
                        Utils.NetworkMessage(this.RequireActivity());
                    });
                }
            }
            catch (Exception ex)
            {
                this.RequireActivity().RunOnUiThread(() =>
                {
                    disableTouch = false;
                    progressbar_reload.Visibility = ViewStates.Gone;
                    imgIcon.Visibility = ViewStates.Visible;
                    Utils.LogException(RequireActivity(), ex);
                });
            }
        }

        /// <summary>
        /// Compares the stored school code with the refreshed list. If the code is empty or still
        /// present, the method only leaves the busy state. If the code is gone and the list is
        /// empty, a non-cancelable alert appears whose OK opens LoginActivity. If the code is gone
        /// but other schools remain, the alert's OK clears the adapter selection. In both "gone"
        /// cases the stored school identity is blanked at once, before the user taps OK.
        /// </summary>
        private void CheckSchoolStatusAfterReload()
        {
            try
            {
                this.RequireActivity().RunOnUiThread(() =>
                {
                    // The dialog is built on every call, but only the "gone" branches fill it in
                    // and show it.
                    var builder = new AlertDialog.Builder(this.RequireActivity(), Resource.Style.Cus_Progress);
                    alertDialog_Reload = builder.Create();
                    alertDialog_Reload.SetTitle(Resources.GetString(Resource.String.text_alert));

                    string lastSelSchlUD = UserDetails.GetSchoolCode();

                    // An empty stored code means no school is selected yet, so there is nothing to
                    // check.
                    if (!string.IsNullOrEmpty(lastSelSchlUD))
                    {
                        if (schoolList.Any(x => x.SchoolCode == lastSelSchlUD))
                        {
                            disableTouch = false;
                            progressbar_reload.Visibility = ViewStates.Gone;
                            imgIcon.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            if (schoolList.Count == 0)
                            {
                                alertDialog_Reload.SetMessage(GetString(Resource.String.dialog_title_nocurschl));
                                alertDialog_Reload.SetCancelable(false);
                                alertDialog_Reload.SetButton(Resources.GetString(Resource.String.text_ok), (c, ev) =>
                                {
                                    alertDialog_Reload.Dismiss();
                                    // Clears the adapter's static selection so that no row stays
                                    // marked for the lost school.
                                    SchoolSelectionAdapter.LastSeletedPosition = -1;

                                    this.StartActivity(new Intent(this.RequireActivity(), typeof(LoginActivity)));
                                    disableTouch = false;
                                });
                                alertDialog_Reload.Show();
                            }
                            else
                            {
                                alertDialog_Reload.SetMessage(GetString(Resource.String.dialog_title_noaccess));
                                alertDialog_Reload.SetCancelable(false);
                                alertDialog_Reload.SetButton(Resources.GetString(Resource.String.text_ok), (c, ev) =>
                                {
                                    alertDialog_Reload.Dismiss();
                                    SchoolSelectionAdapter.LastSeletedPosition = -1;
                                    // Redraws the rows so the cleared selection shows.
                                    mAdapter.UpdateRecyclerview();
                                });
                                alertDialog_Reload.Show();
                            }

                            // Blanking these keys leaves the stored school code empty, so the next
                            // reload takes the empty-code branch above.
                            UserDetails.SaveItem("schoolName", "");
                            UserDetails.SaveItem("schoolCode", "");
                            UserDetails.SaveItem("UserGuID", "");
                            UserDetails.SaveItem("userName", "");

                            progressbar_reload.Visibility = ViewStates.Gone;
                            imgIcon.Visibility = ViewStates.Visible;

                        }
                    }
                    else
                    {
                        disableTouch = false;
                        progressbar_reload.Visibility = ViewStates.Gone;
                        imgIcon.Visibility = ViewStates.Visible;
                    }
                });

            }
            catch (Exception ex)
            {
                this.RequireActivity().RunOnUiThread(() =>
                {
                    disableTouch = false;
                    progressbar_reload.Visibility = ViewStates.Gone;
                    imgIcon.Visibility = ViewStates.Visible;
                    Utils.LogException(RequireActivity(), ex);
                });
            }
        }

        /// <summary>
        /// An out-of-range position throws and is logged here. selectedItemPosition is kept because
        /// Login builds its request from schoolList at this index.
        /// </summary>
        public void OnItemClick(object sender, int position)
        {
            try
            {
                SchoolSelectionEvent(position, schoolList[position].SchoolCode);
                selectedItemPosition = position;
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Any exception is logged, and schoolList keeps its previous contents.
        /// </summary>
        private void GetSortedSchoolList()
        {
            try
            {
                schoolList = viewModel.GetSortedSchoolListWithColors();
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        /// <summary>
        /// position_old is not read; the row is found again by school code. A code that is not in
        /// the list gives index -1, and indexing with -1 throws ArgumentOutOfRangeException, which
        /// the catch logs.
        /// </summary>
        private async Task SchoolSelectionEvent(int position_old, string schoolCode)
        {
            try
            {
                disableTouch = false;

                var index = schoolList.FindIndex(x => x.SchoolCode == schoolCode);
                // An authenticated school skips the password dialog and goes straight into the
                // info chain.
                if (schoolList[index].IsAuthenticated)
                {
                    await GetschoolInfo(schoolList[index].SchoolCode);
                }
                else
                {
                    ShowNon_authenticatedUserDialog(schoolList[index].SchoolName);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// First step of the selection chain. Failures are handled three ways: unauthorized shows
        /// the app-wide alert, other service errors close the password popup and show the server
        /// message, and no network shows a network message. The method returns false on every path.
        /// </summary>
        private async Task<bool> GetschoolInfo(string schoolCode)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    var schoolInfoResponse = await viewModel.GetSchoolInfo(schoolCode);

                    if (schoolInfoResponse.IsResponseSuccess)
                    {
                        // These values stay in the temp fields until SaveUserDataAndNavigate saves
                        // them at the end of this same chain.
                        tempSchoolID = schoolInfoResponse.Response.SchoolID;
                        tempYearID = schoolInfoResponse.Response.YearID;

                        // Only a successful info call moves the chain on.
                        await GetNotifyPermission(schoolCode);
                    }
                    else
                    {
                        if (schoolInfoResponse.IsUnauthorized)
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                Utils.UnAuthorizedAlert(this.RequireActivity());
                            });
                        }
                        else
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                HideNonAuthenticatedPopUp();

                                Utils.ServiceResponseAlert(this.RequireActivity(), schoolInfoResponse.ResponseMessage);
                            });
                        }
                    }
                }
                else
                {
                    this.RequireActivity().RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this.RequireActivity());
                    });
                }
            }
            catch (Exception ex)
            {
                this.RequireActivity().RunOnUiThread(() =>
                {
                    HideNonAuthenticatedPopUp();
                    Utils.LogException(RequireActivity(), ex);
                });
            }
            return false;
        }

        /// <summary>
        /// Fetches the notify permission for this school and the user's email, keeps it in
        /// NotifyPermissionResponse and hands it to HomeActivity. Notify settings are fetched only
        /// when APNotify, APNotifyEnabled and SendNotifications are all true. Otherwise the saved
        /// notify settings in the local database are deleted and the chain goes straight to module
        /// rights. Both routes end in SaveUserDataAndNavigate.
        /// </summary>
        private async Task GetNotifyPermission(string schoolCode)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    var notifyPermissionRepsonse = await viewModel.GetNotifyPermission(schoolCode, UserDetails.GetEmail());

                    if (notifyPermissionRepsonse.IsResponseSuccess)
                    {
                        NotifyPermissionResponse = notifyPermissionRepsonse.Response;
                        ((HomeActivity)this.RequireActivity()).UpdateNotifyObject(NotifyPermissionResponse);

                        // If any one of the three flags is false, the settings step is skipped.
                        if (NotifyPermissionResponse.APNotify && NotifyPermissionResponse.APNotifyEnabled && NotifyPermissionResponse.SendNotifications)
                        {
                            await GetNotifySettings(schoolCode);
                        }
                        else
                        {
                            //Delete the savedsettings
                            EvveVikDBBL dBBL = new EvveVikDBBL();
                            dBBL.DeleteAllNotifySettings();

                            // The school is looked up again by code. An index of -1 would make the
                            // next line throw, and the catch would close the popup and log it.
                            int schoolIndex = schoolList.FindIndex(x => x.SchoolCode == schoolCode);

                            // GetModulesRights has no catch of its own, so its exceptions land in
                            // this method's catch.
                            await GetModulesRights(schoolCode, schoolList[schoolIndex].UserGuid.ToString());

                            SaveUserDataAndNavigate(schoolIndex);
                        }
                    }
                    else
                    {
                        if (notifyPermissionRepsonse.IsUnauthorized)
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                Utils.UnAuthorizedAlert(this.RequireActivity());
                            });
                        }
                        else
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                HideNonAuthenticatedPopUp();

                                Utils.ServiceResponseAlert(this.RequireActivity(), notifyPermissionRepsonse.ResponseMessage);
                            });
                        }
                    }

                }
                else
                {
                    this.RequireActivity().RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this.RequireActivity());
                    });
                }
            }
            catch (Exception ex)
            {
                this.RequireActivity().RunOnUiThread(() =>
                {
                    HideNonAuthenticatedPopUp();
                    Utils.LogException(RequireActivity(), ex);
                });
            }
        }

        /// <summary>
        /// Called only when all three notify flags are true. The settings payload is not read here;
        /// a successful call only lets the chain go on to module rights and saving. Failures are
        /// handled the same three ways as in the other chain steps.
        /// </summary>
        private async Task GetNotifySettings(string schoolCode)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    var notifySettingsResponse = await viewModel.GetNotifySettings(schoolCode);

                    if (notifySettingsResponse.IsResponseSuccess)
                    {
                        // The index comes from the school code and is the same lookup used in the
                        // branch that skips settings.
                        int schoolIndex = schoolList.FindIndex(x => x.SchoolCode == schoolCode);
                        await GetModulesRights(schoolCode, schoolList[schoolIndex].UserGuid.ToString());

                        SaveUserDataAndNavigate(schoolIndex);
                    }
                    else
                    {
                        if (notifySettingsResponse.IsUnauthorized)
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                Utils.UnAuthorizedAlert(this.RequireActivity());
                            });
                        }
                        else
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                HideNonAuthenticatedPopUp();

                                Utils.ServiceResponseAlert(this.RequireActivity(), notifySettingsResponse.ResponseMessage);
                            });
                        }
                    }
                }
                else
                {
                    this.RequireActivity().RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this.RequireActivity());
                    });
                }
            }
            catch (Exception ex)
            {
                this.RequireActivity().RunOnUiThread(() =>
                {
                    HideNonAuthenticatedPopUp();
                    Utils.LogException(RequireActivity(), ex);
                });
            }
        }

        /// <summary>
        /// Last step of a successful selection. It marks the row, saves the school identity and the
        /// notify permission, clears the saved schedule items, closes the popup and has
        /// HomeActivity rebuild its tabs and fragment.
        /// </summary>
        private void SaveUserDataAndNavigate(int schoolIndex)
        {
            try
            {
                // These are static members on the adapter type, so every adapter instance sees
                // this selection.
                SchoolSelectionAdapter.OldPosition = -1;
                SchoolSelectionAdapter.LastSeletedPosition = schoolIndex;
                this.RequireActivity().RunOnUiThread(() =>
                {
                    mAdapter.UpdateRecyclerview();
                });

                // This serializes the NotifyPermissionResponse member set in GetNotifyPermission,
                // not the notifyPermissionResponse field filled from the fragment arguments in
                // GetArguemnts; the two are separate members.
                string NotifyPermissionObj = JsonConvert.SerializeObject(NotifyPermissionResponse);

                // Every value is saved as a string. The school and year IDs come from the
                // GetschoolInfo step of this same selection.
                UserDetails.SaveItem("NotifyPermissionObjUDKey", NotifyPermissionObj);
                UserDetails.SaveItem("schoolID", tempSchoolID.ToString());
                UserDetails.SaveItem("YearID", tempYearID.ToString());
                UserDetails.SaveItem("UserGuID", schoolList[schoolIndex].UserGuid.ToString());
                UserDetails.SaveItem("schoolCode", schoolList[schoolIndex].SchoolCode.ToString());
                UserDetails.SaveItem("userName", schoolList[schoolIndex].ApUserName.ToString());
                UserDetails.SaveItem("schoolName", schoolList[schoolIndex].SchoolName);
                UserDetails.SaveItem("RS4Guid", schoolList[schoolIndex].RS4Guid.ToString());
                ((BaseActivity)this.RequireActivity()).ClearScheduleSavedItems();
                // Closes the password dialog, if one was shown, before HomeActivity swaps its
                // content.
                HideNonAuthenticatedPopUp();
                ((HomeActivity)this.RequireActivity()).SetBottomTabItems();
                ((HomeActivity)this.RequireActivity()).UpdateFragment();

                Reusables.IsDistrictServiceCall = true;

            }
            catch (Exception ex)
            {
                HideNonAuthenticatedPopUp();
                Utils.LogException(RequireActivity(), ex);
            }
        }

        /// <summary>
        /// No try/catch here, so exceptions surface in the calling step's catch. A failed or
        /// offline call only shows a message. The caller still goes on to SaveUserDataAndNavigate,
        /// but no module rights are saved for this school.
        /// </summary>
        private async Task GetModulesRights(string schoolCode, string userGuid)
        {
            if (IsInternetAvailable())
            {
                var response = await viewModel.GetModuleRights(schoolCode, userGuid);

                if (response.IsResponseSuccess)
                {
                    ProcessModuleRightsResponse(response.Response);
                }
                else
                {
                    if (response.IsUnauthorized)
                    {
                        Utils.UnAuthorizedAlert(this.RequireActivity());
                    }
                    else
                    {
                        Utils.NetworkMessage(this.RequireActivity());
                    }
                }
            }
            else
            {
                Utils.NetworkMessage(this.RequireActivity());
            }
        }

        /// <summary>
        /// A null rights object is ignored, and UserDetails keeps whatever rights it already holds.
        /// </summary>
        private void ProcessModuleRightsResponse(ModuleRights moduleRights)
        {
            if (moduleRights != null)
            {
                UserDetails.SaveModuleRights(moduleRights);
            }
        }

        /// <summary>
        /// Shared reset used by the cancel button, by the service-error and exception paths, and by
        /// the success path. It clears OldPosition, turns row taps back on through DisableUsertap,
        /// redraws the list and dismisses the password dialog. The static fields are set on the
        /// calling thread; the redraw and dismiss are posted to the UI thread.
        /// </summary>
        private void HideNonAuthenticatedPopUp()
        {
            try
            {
                SchoolSelectionAdapter.OldPosition = -1;
                SchoolSelectionAdapter.DisableUsertap = false;
                this.RequireActivity().RunOnUiThread(() =>
                {
                    mAdapter.UpdateRecyclerview();
                    // dlgAlert stays null until the first password dialog is built, so a failure
                    // for an authenticated school skips the dismiss.
                    if (dlgAlert != null)
                    {
                        dlgAlert.Dismiss();
                    }
                });
            }
            catch(Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        #region SchoolSelect_Confirmation

        /// <summary>
        /// Builds the password dialog for a school that is not yet authenticated. Each call
        /// inflates a new layout, so the view fields point at the current dialog's views and each
        /// handler is attached once per new view.
        /// </summary>
        private void ShowNon_authenticatedUserDialog(string schoolname)
        {
            try
            {
                dlgAlert = new AlertDialog.Builder(RequireActivity()).Create();
                View view1 = LayoutInflater.Inflate(Resource.Layout.schoolselect_password_dialogue, null);

                TextView tv_cancel = (TextView)view1.FindViewById(Resource.Id.tv_cancel);

                TextView tv_login = (TextView)view1.FindViewById(Resource.Id.tv_login);

                ll_popupOptions = (LinearLayout)view1.FindViewById(Resource.Id.ll_options_popup);

                tv_errorMessage = (TextView)view1.FindViewById(Resource.Id.tv_error_message);

                TextView tv_DialogPrompt = (TextView)view1.FindViewById(Resource.Id.tv_alertPopup_Prompt);

                progress_popup = (ProgressBar)view1.FindViewById(Resource.Id.progress_popup);

                et_Psd = (EditText)view1.FindViewById(Resource.Id.et_popup_pass);
                view_PsdLine = (View)view1.FindViewById(Resource.Id.view_et_pass_line);

                tv_Psd_show = (TextView)view1.FindViewById(Resource.Id.tv_show);

                // The field starts masked by using the password variation of the text class. count
                // = 2 is even and matches this state, so the first tap on Show unmasks the text.
                et_Psd.InputType = InputTypes.TextVariationPassword | InputTypes.ClassText;
                count = 2;
                tv_Psd_show.SetText(Resource.String.text_show);


                tv_Psd_show.Click += Tv_ShowHidePsd_Click;
                tv_cancel.Click += Tv_cancel_Click;
                tv_login.Click += Tv_login_Click;

                // The prompt is the welcome text, the school name and the enter-password text,
                // joined by single spaces.
                tv_DialogPrompt.Text = Resources.GetString(Resource.String.text_welcome) + " " +
                                   schoolname + " " + Resources.GetString(Resource.String.enter_password);

                // Because the dialog is not cancelable, Back and outside taps do not close it. It
                // closes only through HideNonAuthenticatedPopUp, on cancel, on failure or on
                // success.
                dlgAlert.SetCancelable(false);


                dlgAlert.SetView(view1);

                dlgAlert.Show();
                // The size is applied after Show. The width is three quarters of
                // Reusables.DeviceWidthPixal in integer math, for example 1080 * 3 / 4 = 810
                // pixels, and the height wraps the content.
                dlgAlert.Window.SetLayout(Reusables.DeviceWidthPixal * 3 / 4, ViewGroup.LayoutParams.WrapContent);
                // The transparent window background leaves the inflated layout to draw its own
                // background.
                dlgAlert.Window.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.Transparent));

                // Typing in the field or a focus change hides the error line.
                et_Psd.TextChanged += Et_Psd_TextChanged;

                et_Psd.FocusChange += Et_Psd_FocusChange;

                et_Psd.EditorAction += Et_Psd_EditorAction;
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Any editor action, not only Done, hides the keyboard and submits.
        /// </summary>
        private void Et_Psd_EditorAction(object sender, EditorActionEventArgs e)
        {
            try
            {

                InputMethodManager imm = (InputMethodManager)this.RequireActivity().GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(et_Psd.WindowToken, HideSoftInputFlags.None);

            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }

            // This call is outside the try, so Login still runs if hiding the keyboard throws.
            Login();
        }

        private void Et_Psd_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            try
            {
                // The underline is light pink without focus and the carrot color with focus.
                // Either change hides the error text.
                if (!e.HasFocus)
                {
                    view_PsdLine.SetBackgroundResource(Resource.Color.light_pink);
                }
                else
                {
                    view_PsdLine.SetBackgroundResource(Resource.Color.evvevik_carrot_color);

                }
                tv_errorMessage.Visibility = ViewStates.Invisible;
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Editing the password clears any error that is showing.
        /// </summary>
        private void Et_Psd_TextChanged(object sender, TextChangedEventArgs e)
        {
            tv_errorMessage.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Switches modes by the parity of count: even shows plain text and sets the label to Hide,
        /// odd masks the text and sets the label to Show. From the reset value 2, the first tap
        /// sees 2, unmasks and makes count 3; the second tap sees 3, masks and makes count 4. After
        /// each switch the cursor is placed back at the end of the text.
        /// </summary>
        private void Tv_ShowHidePsd_Click(object sender, EventArgs e)
        {
            try
            {
                if (count % 2 == 0)
                {
                    et_Psd.InputType = InputTypes.ClassText;
                    count++;
                    tv_Psd_show.SetText(Resource.String.text_hide);
                    et_Psd.SetSelection(et_Psd.Length());
                }
                else
                {
                    et_Psd.InputType = InputTypes.TextVariationPassword | InputTypes.ClassText;
                    count++;
                    tv_Psd_show.SetText(Resource.String.text_show);
                    et_Psd.SetSelection(et_Psd.Length());
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        private void Tv_cancel_Click(object sender, EventArgs e)
        {
            HideNonAuthenticatedPopUp();
        }

        private void Tv_login_Click(object sender, EventArgs e)
        {
            Login();
        }

        /// <summary>
        /// Focus is cleared first. That raises Et_Psd_FocusChange, which hides the error and
        /// recolors the line. Doing it first keeps the empty-password error set below from being
        /// wiped by that focus event.
        /// </summary>
        private void Login()
        {
            try
            {
                et_Psd.ClearFocus();

                // Only a null or empty string is rejected; whitespace is sent as typed.
                if (string.IsNullOrEmpty(et_Psd.Text))
                {
                    view_PsdLine.SetBackgroundResource(Resource.Color.empty_user_password);
                    tv_errorMessage.Visibility = ViewStates.Visible;
                    tv_errorMessage.Text = "Password cannot be empty";
                }
                else
                {
                    // Dims and disables the buttons and shows the spinner while the request runs.
                    // AuthenticateUserForRS4 restores them when the service returns an error.
                    ll_popupOptions.Alpha = (float)0.5;
                    ll_popupOptions.Focusable = false;
                    ll_popupOptions.FocusableInTouchMode = false;
                    ll_popupOptions.Clickable = false;
                    progress_popup.Visibility = ViewStates.Visible;
                    tv_Psd_show.Visibility = ViewStates.Gone;

                    // The school code and RS4Guid come from the row at selectedItemPosition, which
                    // OnItemClick sets. The password goes through CipherUtility.Encrypt before it
                    // is put in the request.
                    LoginRequest loginRequest = new LoginRequest
                    {
                        UserName = UserDetails.GetEmail(),
                        DeviceName = UserDetails.GetItem("deviceName"),
                        SchoolCode = schoolList[selectedItemPosition].SchoolCode,
                        Password = CipherUtility.Encrypt(et_Psd.Text),
                        RS4Guid = schoolList[selectedItemPosition].RS4Guid

                    };
                    // Runs on the thread pool; AuthenticateUserForRS4 posts its UI changes back
                    // itself.
                    Task.Run(async () =>
                    {
                        await AuthenticateUserForRS4(loginRequest, schoolList[selectedItemPosition].SchoolCode);
                    });
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Sends the password request. If the response has at least one entry with IsAuthenticated
        /// set, schoolList is reloaded from the view model and the adapter gets it with this school
        /// code. SchoolSelectionEvent then runs again, so the selection is tried once more against
        /// the refreshed list.
        /// </summary>
        private async Task AuthenticateUserForRS4(LoginRequest loginRequest, string schoolCode)
        {
            try
            {
                if (IsInternetAvailable())
                {
                    var loginResponse = await viewModel.AuthorizeUserForRS4(loginRequest);

                    if (loginResponse.IsResponseSuccess)
                    {
                        // Only entries marked IsAuthenticated count toward going on.
                        var authenticatedSchoolsList = loginResponse.Response.Where(x => x.IsAuthenticated).ToList();
                        if (authenticatedSchoolsList != null && authenticatedSchoolsList.Count > 0)
                        {
                            GetSortedSchoolList();
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                mAdapter.UpdateList(schoolList,schoolCode);
                                SchoolSelectionEvent(selectedItemPosition,schoolCode);
                            });
                        }
                    }
                    else
                    {
                        if (loginResponse.IsUnauthorized)
                        {
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                Utils.UnAuthorizedAlert(this.RequireActivity());
                            });
                        }
                        else
                        {
                            // A rejected login shows the server message inside the dialog and
                            // turns its controls back on so the user can try again.
                            this.RequireActivity().RunOnUiThread(() =>
                            {
                                tv_errorMessage.Visibility = ViewStates.Visible;
                                tv_errorMessage.Text = loginResponse.ResponseMessage;
                                progress_popup.Visibility = ViewStates.Gone;
                                tv_Psd_show.Visibility = ViewStates.Visible;
                                ll_popupOptions.Alpha = 1;
                                ll_popupOptions.Focusable = true;
                                ll_popupOptions.FocusableInTouchMode = true;
                                ll_popupOptions.Clickable = true;
                            });
                        }
                    }

                }
                else
                {
                    this.RequireActivity().RunOnUiThread(() =>
                    {
                        Utils.NetworkMessage(this.RequireActivity());
                    });
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(this.RequireActivity(), ex);
            }
        }
        #endregion

        #region Arguments
        /// <summary>
        /// Reads the value stored by NewInstance. The key check is needed because NewInstance
        /// attaches no bundle when it is given null.
        /// </summary>
        private void GetArguemnts()
        {
            if (Arguments != null && Arguments.ContainsKey("NotifyPermission"))
            {
                var arguments = (NotifyPermissionParceble)Arguments.GetParcelable("NotifyPermission");
                notifyPermissionResponse = arguments.NotifyPermission;
            }
        }
        #endregion
    }
}
