/*
 * Lists a student's emergency contacts as label and value rows, and tapping a row opens a
 * full-screen popup that loads that contact's details from the student service. The popup starts
 * with a progress view. GetEmergencyDetails then fills the heading and relationship, builds one
 * row per non-empty phone or email field and hands them to DemographicsEmergencyPopupAdapter
 * before swapping the progress view for the data. OnClick stores the popup's views in instance
 * fields before starting the load, and the load copies them to locals before its first await, so
 * that order is required.
 */
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using Android.Widget;
using EvveVik.Entity;
using Android.Views;

using Android.App;

using EvveVik.Android.Common;
using EvveVik.Utility.Factory;
using System.Threading.Tasks;
using EvveVik.Entity.Common;
using EvveVik.Android.Models;

using Android;
using Android.Content;
using Android.Net;
using Android.Content.Res;

#pragma warning disable CS0219
#pragma warning disable CS4014
#pragma warning disable CS1998

namespace EvveVik.Android.Adapters
{
    class DemographicsEmergencyNestedAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Context for inflating the popup, checking connectivity, showing alerts and logging
        /// exceptions.
        /// </summary>
        readonly Activity activity;
        /// <summary>
        /// Student whose contacts are listed; sent with each contact id in the details request.
        /// </summary>
        readonly int studentID;
        /// <summary>
        /// Popup views set by OnClick each time a popup opens; a later tap overwrites them.
        /// </summary>
        private LinearLayout ll_progressBar;
        private LinearLayout ll_emergencyData;
        private TextView tv_popupHeading;
        private TextView tv_relation;
        /// <summary>
        /// Holder for one contact row; its click is attached once per inflated view and reports
        /// LayoutPosition at tap time.
        /// </summary>
        public class DemographicsHeaderHolder : RecyclerView.ViewHolder
        {

            public TextView NName { get; private set; }
            public TextView NValue { get; private set; }


            public DemographicsHeaderHolder(View itemView, Action<int> listener) : base(itemView)
            {
                NName = itemView.FindViewById<TextView>(Resource.Id.text_field_1);
                NValue = itemView.FindViewById<TextView>(Resource.Id.value_field_1);


                itemView.Click += (sender, e) =>
                {
                    listener(LayoutPosition);
                };
            }
        }

        /// <summary>
        /// Contact rows: FieldName is the label, FieldValue the value, and FieldId must parse as an
        /// integer contact id when the row is tapped.
        /// </summary>
        readonly List<DemoStudentAndContactModel> titleList;

        internal DemographicsEmergencyNestedAdapter(Activity activity, int _studentID, List<DemoStudentAndContactModel> _titleList)
        {
            titleList = _titleList;
            this.activity = activity;
            studentID = _studentID;
        }

        public override int ItemCount => titleList.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {

                DemographicsHeaderHolder viewHolder = (DemographicsHeaderHolder)holder;
                viewHolder.NName.Text = titleList[position].FieldName;
                viewHolder.NValue.Text = titleList[position].FieldValue;

            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_emergency_content, parent, false);
            return new DemographicsHeaderHolder(itemView, OnClick);
        }
        private void OnClick(int position)
        {
            try
            {

                // Inflated with no parent because the view becomes the popup's content rather than
                // part of the list.
                View popupView = ((LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService)).Inflate(
                        Resource.Layout.search_emergency_contact_popup, null);

                ll_progressBar = popupView.FindViewById<LinearLayout>(Resource.Id.ll_progressBar);

                ll_emergencyData = popupView.FindViewById<LinearLayout>(Resource.Id.ll_emergencyData);

                // The progress view stays up until the details request succeeds.
                ll_progressBar.Visibility = ViewStates.Visible;
                ll_emergencyData.Visibility = ViewStates.Gone;

                TextView img_close = (TextView)popupView.FindViewById(Resource.Id.img_close);
                tv_popupHeading = (TextView)popupView.FindViewById(Resource.Id.tv_popup_heading);
                RecyclerView RecyclerView = popupView.FindViewById<RecyclerView>(Resource.Id.recycler_view);



                // Sized to the device's full width and height; the last argument makes the popup
                // focusable.
                PopupWindow popupWindow = new PopupWindow(popupView, Reusables.DeviceWidthPixal, Reusables.DeviceHeightPixal, true);

                RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(activity);
                RecyclerView.SetLayoutManager(layoutManager);

                tv_relation = (TextView)popupView.FindViewById(Resource.Id.tv_relation);


                // Shows the row's own value and label right away; a successful load replaces them
                // with the contact's full name and relationship.
                tv_popupHeading.Text = titleList[position].FieldValue;
                tv_relation.Text = titleList[position].FieldName;
                // Not awaited: the method runs up to its first await, then the popup is shown
                // while the request is in flight. A FieldId that is not a number makes int.Parse
                // throw here, so the exception is logged and the popup is never shown.
                GetEmergencyDetails(activity, int.Parse(titleList[position].FieldId), RecyclerView);


                popupWindow.ShowAtLocation(popupView, GravityFlags.Center, 0, 0);
                // The handler is attached to this popup's own close label, so it dismisses only
                // this popup.
                img_close.Click += (sender2, e2) =>
                {

                    popupWindow.Dismiss();
                };

            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        private async Task GetEmergencyDetails(Activity _activity, int contactId, RecyclerView recyclerView)
        {
            // Captured before the await so that, if another row is tapped meanwhile and the fields
            // now point to the new popup, this response still fills the popup it was started for.
            LinearLayout progressBar = ll_progressBar;
            LinearLayout emergencyData = ll_emergencyData;
            TextView popupHeading = tv_popupHeading;
            TextView relation = tv_relation;
            try
            {
                if (Common.Utils.IsConnected(_activity) == true)
                {
                    // The school code and user GUID saved in the app's shared preferences are sent
                    // along with the student and contact ids.
                    ISharedPreferences sharedPreferences = global::Android.App.Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);

                    BaseEntity<StudentEmergency> result = await StudentFactory.GetInstance.
                        CreateSearchInstance(StudentTypeEnum.Student).
                        GetStudentEmergencyInfo(sharedPreferences.GetString("schoolCode", ""), sharedPreferences.GetString("UserGuID", ""), studentID, contactId);

                    if (result.IsResponseSuccess == true)
                    {
                        popupHeading.Text = result.Response.GetFullName();
                        relation.Text = result.Response.Relationship;

                        // Only non-empty contact fields become rows, in a fixed order: home phone,
                        // mobile, office phone, primary email, office email. For example, a
                        // contact with only Mobile and HomeEmail set yields two rows, Mobile and
                        // Primary Email.
                        List<DemographicsStudentAndContactModel> contentList = new List<DemographicsStudentAndContactModel>();

                        if (!string.IsNullOrEmpty(result.Response.HomePhone)) { contentList.Add(new DemographicsStudentAndContactModel() { FieldName = "Home Phone", FieldValue = result.Response.HomePhone }); }
                        if (!string.IsNullOrEmpty(result.Response.Mobile)) { contentList.Add(new DemographicsStudentAndContactModel() { FieldName = "Mobile", FieldValue = result.Response.Mobile }); }
                        if (!string.IsNullOrEmpty(result.Response.OfficePhone)) { contentList.Add(new DemographicsStudentAndContactModel() { FieldName = "Office Phone", FieldValue = result.Response.OfficePhone }); }
                        if (!string.IsNullOrEmpty(result.Response.HomeEmail)) { contentList.Add(new DemographicsStudentAndContactModel() { FieldName = "Primary Email", FieldValue = result.Response.HomeEmail }); }
                        if (!string.IsNullOrEmpty(result.Response.OfficeEmail)) { contentList.Add(new DemographicsStudentAndContactModel() { FieldName = "Office Email", FieldValue = result.Response.OfficeEmail }); }
                        // With no fields at all, a single row named nodata is added, which
                        // DemographicsEmergencyPopupAdapter shows as its empty state.
                        if (contentList.Count == 0) { contentList.Add(new DemographicsStudentAndContactModel() { FieldName = "nodata", FieldValue = "" }); }
                        recyclerView.SetAdapter(new DemographicsEmergencyPopupAdapter(activity, contentList));



                        // Swapped only on success; when offline or when the service fails, an
                        // alert is shown and the popup keeps its progress view.
                        progressBar.Visibility = ViewStates.Gone;
                        emergencyData.Visibility = ViewStates.Visible;

                    }
                    else
                    {
                        // An unauthorized response gets its own alert; any other failure shows the
                        // service's message.
                        if (result.IsUnauthorized)
                            Common.Utils.UnAuthorizedAlert(_activity);
                        else
                            Common.Utils.ServiceResponseAlert(_activity, result.ResponseMessage);
                    }
                }
                else
                {
                    Common.Utils.NetworkMessage(_activity);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged here rather than thrown, since nothing awaits this task.
                Utils.LogException(_activity, ex);
            }


        }
    }
}
