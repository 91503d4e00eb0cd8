/*
 * Lists a student's contacts in an expandable list with pull-to-refresh. It loads them as soon as
 * the view is created, and again when Update(true) is called through IUpdateDailyFragmentListener.
 * GetStudentContact checks connectivity and then starts the API call without awaiting it. The call
 * goes through the active-student facade, using the school code and user GUID from shared
 * preferences and the student id from arguments. An empty contact list shows the no-data panel;
 * otherwise the facade turns the contacts into adapter groups. When offline, failed or
 * unauthorized, the fragment stops the refresh, alerts the user and shows the list.
 */
using System;
using EvveVik.Android.Common;
using EvveVik.Android.Adapters;
using EvveVik.Entity;
using EvveVik.Utility.Contracts;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.Core.View;

namespace EvveVik.Android.Fragments
{
    public class StudentContactFragment : BaseFragment, IUpdateDailyFragmentListener
    {
        int studentId;
        LinearLayout ll_progressBar;
        ISharedPreferences prefs;
        ExpandableListView expandableListView;
        LinearLayout ll_nocardData;
        SwipeRefreshLayout swipeRefreshLayout;

        public StudentContactFragment()
        {
        }

        /// <summary>
        /// Stores the id under "studentid", the key GetArguments reads back.
        /// </summary>
        public static StudentContactFragment NewInstance(int studentId)
        {
            var frag = new StudentContactFragment();
            var bundle = new global::Android.OS.Bundle();
            bundle.PutInt("studentid", studentId);
            frag.Arguments = bundle;

            return frag;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.tabStudentContact, container, false);
            return view;
        }
        public override void OnViewCreated(View view, global::Android.OS.Bundle savedInstanceState)
        {
            prefs = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", global::Android.Content.FileCreationMode.Private);
            GetArguments();
            InitViews(view);
            GetStudentContact();
        }

        private void InitViews(View view)
        {
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.themeColor);
            swipeRefreshLayout.SetProgressBackgroundColorSchemeResource(Resource.Color.whitecolor);
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            ll_nocardData = view.FindViewById<LinearLayout>(Resource.Id.ll_nodataview);
            ll_progressBar = view.FindViewById<LinearLayout>(Resource.Id.llay_progressBar);
            expandableListView = view.FindViewById<ExpandableListView>(Resource.Id.el_studentContactList);
            // Enables nested scrolling both through the view property and through ViewCompat, so
            // the list can share scroll events with its nested-scrolling parent.
            expandableListView.NestedScrollingEnabled = true;
            ViewCompat.SetNestedScrollingEnabled(expandableListView, true);
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            swipeRefreshLayout.Refreshing = true;
            GetStudentContact();
        }

        void GetStudentContact()
        {
            try
            {
                if (Utils.IsConnected(RequireActivity()))
                {
                    // A swipe refresh already shows its own spinner, so the progress bar is shown
                    // only for the first load or for Update calls.
                    if (!swipeRefreshLayout.Refreshing)
                        ll_progressBar.Visibility = ViewStates.Visible;
                    expandableListView.Visibility = ViewStates.Gone;
                    // The task is discarded, so this method returns at once. The catch below only
                    // covers errors raised before the call reaches its first await.
                    _ = CallGetStudentContactAPI();
                }
                else
                {
                    swipeRefreshLayout.Refreshing = false;
                    Utils.NetworkMessage(RequireActivity());
                    LoadEmptyData();
                }
            }
            catch (Exception ex)
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.LogException(RequireActivity(), ex);
                LoadEmptyData();
            }


        }

        /// <summary>
        /// Hides the progress bar and shows the list with whatever adapter it already has; the
        /// no-data panel is left as it is.
        /// </summary>
        void LoadEmptyData()
        {
            ll_progressBar.Visibility = ViewStates.Gone;
            expandableListView.Visibility = ViewStates.Visible;
        }

        private async System.Threading.Tasks.Task CallGetStudentContactAPI()
        {
            var baseEntity = await EvveVik.Utility.Factory.StudentFactory.GetInstance.CreateSearchInstance(Entity.Common.StudentTypeEnum.Active).GetStudentContactDemographic(prefs.GetString("schoolCode", ""), prefs.GetString("UserGuID", ""), studentId);
            if (baseEntity.IsResponseSuccess)
            {
                // GetStudentContact showed only one of the two indicators, so only that one is
                // cleared.
                if (swipeRefreshLayout.Refreshing)
                    swipeRefreshLayout.Refreshing = false;
                else
                    ll_progressBar.Visibility = ViewStates.Gone;

                // A contact count of zero shows the no-data panel in place of the list.
                if (baseEntity.Response.Contacts.Count == 0)
                {
                    ll_nocardData.Visibility = ViewStates.Visible;
                    expandableListView.Visibility = ViewStates.Gone;
                }
                else
                {
                    ll_nocardData.Visibility = ViewStates.Gone;
                    ProcessGetStudentContactResponse(baseEntity.Response);
                }
            }
            else if (baseEntity.IsUnauthorized)
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.UnAuthorizedAlert(Activity);
                LoadEmptyData();
            }
            else
            {
                swipeRefreshLayout.Refreshing = false;
                Utils.ServiceResponseAlert(Activity, baseEntity.ResponseMessage);
                LoadEmptyData();
            }
        }

        void ProcessGetStudentContactResponse(StudentContactDemographicResponse response)
        {
            IStudent studentFacade = EvveVik.Utility.Factory.StudentFactory.GetInstance.CreateSearchInstance(Entity.Common.StudentTypeEnum.Active);
            // The facade reshapes the response into groups and children for the adapter, which
            // needs an AppCompatActivity, so the host activity is cast.
            expandableListView.SetAdapter(new StudentContactExpandebleAdapter(studentFacade.ProcessStdContactResponse(response), (AppCompatActivity)RequireActivity()));
            ll_progressBar.Visibility = ViewStates.Gone;
            expandableListView.Visibility = ViewStates.Visible;
        }

        void GetArguments()
        {
            if (Arguments != null)
            {
                studentId = Arguments.GetInt("studentid");
            }
        }

        /// <summary>
        /// Reloads only when isUpdate is true; false does nothing.
        /// </summary>
        public void Update(bool isUpdate)
        {
            if (isUpdate)
            {
                GetStudentContact();
            }
        }


    }
}
