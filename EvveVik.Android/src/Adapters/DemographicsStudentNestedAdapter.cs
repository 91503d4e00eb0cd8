/*
 * Shows a list of labelled field values, one name and value per row. Rows whose type is address,
 * phone or email get action icons that open a map, send a text, place a call or start an email
 * through Utils. The adapter reads from the list given at construction and keeps no other state.
 * Each holder remembers the click handlers it was last given, so rebinding a recycled row can
 * detach the old ones before attaching new ones. Errors raised while binding or handling a tap are
 * passed to Utils.LogException with the owning activity.
 */
using System;
using System.Collections.Generic;

using AndroidX.RecyclerView.Widget;

using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Net;
using EvveVik.Entity;
using EvveVik.Android.Common;

namespace EvveVik.Android.Adapters
{
    class DemographicsStudentNestedAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Used only as the context handed to Utils.LogException.
        /// </summary>
        readonly Activity activity;
        /// <summary>
        /// The list is kept as given, not copied, so each row shows the list's contents at the
        /// moment it is bound.
        /// </summary>
        readonly List<DemoStudentAndContactModel> data;
        internal DemographicsStudentNestedAdapter (Activity activity, List<DemoStudentAndContactModel> content)
        {
            this.activity = activity;
            data = content;
        }

        public override int ItemCount => data.Count;

        public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // OnCreateViewHolder only ever creates DemographicsStudentHolder, so this cast
                // matches. If it failed, _holder would be null and the resulting exception would
                // go to the catch below.
                var _holder = holder as DemographicsStudentHolder;

                _holder.Name.Text = data [position].FieldName;
                _holder.Value.Text = data [position].FieldValue;

                // The type is compared after ToLower, so "Address" and "ADDRESS" both take this
                // branch. An address row shows only the second icon, with the direction image.
                if (!string.IsNullOrEmpty(data[position].FieldType)
                    && data[position].FieldType.ToLower() == "address"
                    && !string.IsNullOrEmpty(data[position].FieldType))
                {
                    _holder.ImgLayout.Visibility = ViewStates.Visible;
                    _holder.Img1.Visibility = ViewStates.Gone;
                    _holder.Img2.SetImageResource(Resource.Drawable.direction);
                }
                else if (!string.IsNullOrEmpty(data[position].FieldType)
                    && data[position].FieldType.ToLower() == "phone"
                    && !string.IsNullOrEmpty(data[position].FieldType))
                {
                    _holder.ImgLayout.Visibility = ViewStates.Visible;
                    _holder.Img1.Visibility = ViewStates.Visible;
                    _holder.Img1.SetImageResource(Resource.Drawable.message2);
                    _holder.Img2.SetImageResource(Resource.Drawable.calling);

                }
                else if (!string.IsNullOrEmpty(data[position].FieldType)
                    && data[position].FieldType.ToLower() == "email"
                    && !string.IsNullOrEmpty(data[position].FieldType))
                {
                    _holder.ImgLayout.Visibility = ViewStates.Visible;
                    _holder.Img1.Visibility = ViewStates.Gone;
                    _holder.Img2.SetImageResource(Resource.Drawable.email);

                }
                else
                {
                    // Any other type, including null or empty, hides the whole icon row. Handlers
                    // are still attached below, but the hidden icons cannot be tapped.
                    _holder.ImgLayout.Visibility = ViewStates.Gone;
                }

                // A recycled holder still carries the handler from its previous binding. Removing
                // it first keeps exactly one handler per icon, so one tap does not also fire the
                // actions of earlier rows.
                if (_holder.Img1Handler != null)
                    _holder.Img1.Click -= _holder.Img1Handler;
                // The delegate captures the position from this binding and reads data[position]
                // only when the icon is tapped.
                _holder.Img1Handler = delegate
                {
                    // The field value is appended to an "smsto:" URI; for example, a value of 555
                    // gives "smsto:555".
                    Utils.SendSMS(global::Android.Net.Uri.Parse("smsto:" + data[position].FieldValue));
                };
                _holder.Img1.Click += _holder.Img1Handler;

                if (_holder.Img2Handler != null)
                    _holder.Img2.Click -= _holder.Img2Handler;
                // The second icon checks the type again at tap time and does nothing for types
                // other than the three handled. A null type makes ToLower throw, and the inner
                // catch logs that exception.
                _holder.Img2Handler = delegate
                {
                    try
                    {
                        if (data[position].FieldType.ToLower() == "address")
                        {
                            // Builds a geo URI with the address as a search query, e.g.
                            // "geo:0,0?q=" followed by the address text.
                            Utils.OpenMap("geo:0,0?q=" + data[position].FieldValue);
                        }
                        else if (data[position].FieldType.ToLower() == "phone")
                        {
                            Utils.CallPhone(data[position].FieldValue);
                        }
                        else if (data[position].FieldType.ToLower() == "email")
                        {
                            // The address is passed as a one-element recipient array.
                            Utils.SendEmail(new String[] { data[position].FieldValue });
                        }
                    }
                    catch(Exception ex)
                    {
                        Utils.LogException(activity, ex);
                    }
                };
                _holder.Img2.Click += _holder.Img2Handler;
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }

        }

        /// <summary>
        /// Every row uses demographics_layout, whatever the viewType. Passing false for
        /// attachToRoot leaves it to RecyclerView to add the view to its parent.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            return new DemographicsStudentHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.demographics_layout,parent, false));
        }

        /// <summary>
        /// Looks up the row's views once per inflated layout. Img1Handler and Img2Handler hold the
        /// delegates currently attached, so the next bind can remove them.
        /// </summary>
        public class DemographicsStudentHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; private set; }
            public TextView Value { get; private set; }
            public LinearLayout ImgLayout { get; private set; }
            public ImageView Img1 { get; private set; }
            public ImageView Img2 { get; private set; }
            public EventHandler Img1Handler { get; set; }
            public EventHandler Img2Handler { get; set; }

            public DemographicsStudentHolder(View itemView) : base(itemView) 
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.nameTxt);
                Value = itemView.FindViewById<TextView>(Resource.Id.valueTxt);
                ImgLayout = itemView.FindViewById<LinearLayout>(Resource.Id.parent_img_ll);
                Img1 = itemView.FindViewById<ImageView>(Resource.Id.im_icon_1);
                Img2 = itemView.FindViewById<ImageView>(Resource.Id.im_icon_2);
            }
        }




    }
}
