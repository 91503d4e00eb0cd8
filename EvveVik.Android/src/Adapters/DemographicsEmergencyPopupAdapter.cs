/*
 * Renders the fields of one emergency contact inside the contact popup, one row per phone number
 * or email address. A row whose field name contains "mobile" or "phone" gets SMS and call buttons,
 * and one with "email" gets only an email button. The special name "nodata" switches the row to an
 * empty-state view. Click handlers are kept on the holder so each bind can detach the previous
 * pair before attaching new ones.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.App;
using EvveVik.Android.Common;
using System;
using EvveVik.Android.Models;
using Android.Net;
using EvveVik.Entity.Common;
using EvveVik.Utility.Factory;
using EvveVik.Android.Activities;
using Android.Content;

#pragma warning disable CS0169
#pragma warning disable CS0649

namespace EvveVik.Android.Adapters
{
    class DemographicsEmergencyPopupAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Not readonly because UpdateList can replace both the activity and the list.
        /// </summary>
        private Activity activity;
        private List<DemographicsStudentAndContactModel> data;
        internal DemographicsEmergencyPopupAdapter(Activity activity, List<DemographicsStudentAndContactModel> content)
        {
            this.activity = activity;
            data = content;
        }

        public override int ItemCount => data.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                DemographicsEmergencyHolder viewHolder = (DemographicsEmergencyHolder)holder;

                // The single row added when the contact has no phone or email fields; it shows the
                // no-data view instead of a value.
                if (data[position].FieldName == "nodata")
                {
                    viewHolder.ContentArea.Visibility = ViewStates.Gone;
                    viewHolder.NoData.Visibility = ViewStates.Visible;
                }
                else
                {

                    viewHolder.ContentArea.Visibility = ViewStates.Visible;
                    viewHolder.NoData.Visibility = ViewStates.Gone;

                    viewHolder.Value.Text = data[position].FieldValue;

                    // Matching lowercases the name first. For example, "Office Phone" becomes
                    // "office phone" and gets the SMS and call icons, while "Primary Email" hides
                    // the SMS icon and shows the email icon.
                    if (data[position].FieldName.ToLower().Contains("mobile") || data[position].FieldName.ToLower().Contains("phone"))
                    {
                        viewHolder.Img1.Visibility = ViewStates.Visible;
                        viewHolder.Img1.SetImageResource(Resource.Drawable.ic_sms_purple);
                        viewHolder.Img2.SetImageResource(Resource.Drawable.ic_phone_purple);

                    }
                    else if (data[position].FieldName.ToLower().Contains("email"))
                    {

                        viewHolder.Img1.Visibility = ViewStates.Gone;
                        viewHolder.Img2.SetImageResource(Resource.Drawable.ic_email_purple);
                    }

                    // Handlers are replaced on every bind, so a rebound holder keeps only the
                    // latest handler; they capture the bound position.
                    if (viewHolder.SmsClick != null) viewHolder.Img1.Click -= viewHolder.SmsClick;
                    viewHolder.SmsClick = (sender, e) =>
                    {
                        // Opens an SMS composer addressed to the row's value through an smsto URI.
                        Utils.SendSMS(global::Android.Net.Uri.Parse("smsto:" + data[position].FieldValue));

                    };
                    viewHolder.Img1.Click += viewHolder.SmsClick;


                    if (viewHolder.ActionClick != null) viewHolder.Img2.Click -= viewHolder.ActionClick;
                    viewHolder.ActionClick = (sender, e) =>
                    {
                        // The field name is checked again at tap time to choose between dialling
                        // the number and composing an email.
                        if (data[position].FieldName.ToLower().Contains("mobile") || data[position].FieldName.ToLower().Contains("phone"))
                        {
                            Utils.CallPhone(data[position].FieldValue);

                        }
                        else if (data[position].FieldName.ToLower().Contains("email"))
                        {
                            // The email helper takes an array of recipients; this row supplies a
                            // single address.
                            string[] emailIds = { data[position].FieldValue };
                            Utils.SendEmail(emailIds);

                        }




                    };
                    viewHolder.Img2.Click += viewHolder.ActionClick;
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }
        /// <summary>
        /// Replaces the activity and the list, then rebinds every visible row; existing holders
        /// keep their views and get fresh handlers on that rebind.
        /// </summary>
        public void UpdateList(Activity activity, List<DemographicsStudentAndContactModel> content)
        {
            this.activity = activity;
            data = content;
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.search_emergency_popup_field, parent, false);
            return new DemographicsEmergencyHolder(itemView);
        }

        public class DemographicsEmergencyHolder : RecyclerView.ViewHolder
        {
            public TextView Value { get; private set; }
            public ImageView Img1 { get; private set; }
            public ImageView Img2 { get; private set; }
            public RelativeLayout ContentArea { get; private set; }
            public LinearLayout NoData { get; private set; }
            /// <summary>
            /// Handlers from the last bind, kept so the next bind can detach them before attaching
            /// new ones.
            /// </summary>
            internal EventHandler SmsClick;
            internal EventHandler ActionClick;

            public DemographicsEmergencyHolder(View itemView) : base(itemView)
            {
                Value = itemView.FindViewById<TextView>(Resource.Id.value_field_1);
                Img1 = itemView.FindViewById<ImageView>(Resource.Id.img_sms);
                Img2 = itemView.FindViewById<ImageView>(Resource.Id.img_phone);
                ContentArea = itemView.FindViewById<RelativeLayout>(Resource.Id.emergency_popup);
                NoData = itemView.FindViewById<LinearLayout>(Resource.Id.no_data_emergency_popup);

            }
        }
    }
}
