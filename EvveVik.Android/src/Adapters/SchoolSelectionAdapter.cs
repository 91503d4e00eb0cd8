/*
 * Lists the user's schools in a RecyclerView with a radio button, a side color bar and a
 * not-authenticated marker on each row, and lets one tap start a school switch. The checked row,
 * the row showing progress and the tap lock are static, so every instance shares them and they
 * outlive any one adapter. A tap sets the lock, marks its row as pending so it shows a spinner in
 * place of the radio, redraws the list and raises ItemClick. Further taps are ignored while the
 * lock is set. UpdateList swaps in new data and moves the check to the school with a given code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using EvveVik.Android.Classes;
using Google.Android.Material.Tabs;
using Java.Lang;
using Java.Util;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    internal class SchoolSelectionAdapter : RecyclerView.Adapter
    {
        private List<APUserSchool> items;
        private global::Android.App.Activity activity;

        /// <summary>
        /// Row showing the progress spinner; -1 means none.
        /// </summary>
        public static int OldPosition { get; set; } = -1;
        /// <summary>
        /// Row whose radio is checked; -1 from UpdateList means none.
        /// </summary>
        public static int LastSeletedPosition { get; set; }
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// Tap lock set by OnClick. Nothing in this class clears it, so other code must set it back
        /// to false before another tap is taken.
        /// </summary>
        public static bool DisableUsertap { get; set; }

        public SchoolSelectionAdapter(global::Android.App.Activity _activity, List<APUserSchool> data)
        {
            items = data;
            activity = _activity;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SchoolSelectionAdapterViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rowitem_schoollist, parent, false),
                                            OnClick);
        }

        public List<APUserSchool> GetAllData() {
            return this.items;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {

            try
            {
                var viewholder = viewHolder as SchoolSelectionAdapterViewHolder;
                var item = items[position];
                viewholder.SchoolName.Text = item.SchoolName;
                // ParseColor throws on a string it cannot parse. The catch then logs the error and
                // skips the rest of this row's bind.
                viewholder.SideColor.SetBackgroundColor(global::Android.Graphics.Color.ParseColor(item.Color));

                if (item.IsAuthenticated)
                {
                    viewholder.Exclamation.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewholder.Exclamation.Visibility = ViewStates.Visible;
                }

                // The footer marker appears only on the last row, and only if some school is not
                // authenticated. Example: with three schools and one unauthenticated, it shows at
                // position 2 alone.
                var NotAuthenticatedSchools = items.Where(x => !x.IsAuthenticated);

                if (items.Count == position + 1)
                {
                    if (NotAuthenticatedSchools.Count() > 0)
                    {
                        viewholder.ExclamationLayout.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        viewholder.ExclamationLayout.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    viewholder.ExclamationLayout.Visibility = ViewStates.Gone;
                }

                if (position == LastSeletedPosition)
                {
                    viewholder.SchoolSelection.Checked = true;
                }
                else
                {
                    viewholder.SchoolSelection.Checked = false;
                }

                // The pending row shows the spinner in place of its radio until OldPosition
                // changes.
                if (SchoolSelectionAdapter.OldPosition == position)
                {
                    viewholder.ProgressBarSchoolSelection.Visibility = ViewStates.Visible;
                    viewholder.SchoolSelection.Visibility = ViewStates.Gone;
                }
                else
                {
                    viewholder.ProgressBarSchoolSelection.Visibility = ViewStates.Gone;
                    viewholder.SchoolSelection.Visibility = ViewStates.Visible;
                }
                // Tagged with the position so Ll_radioOverlay_Click can pass it to OnClick. The
                // item view's own click passes LayoutPosition instead, so both routes end in
                // OnClick.
                viewholder.RadioOverlay.Tag = position;
                viewholder.RadioOverlay.Click += Ll_radioOverlay_Click;
                
            }
            catch (System.Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }


        public void UpdateRecyclerview()
        {
            this.NotifyDataSetChanged();
        }

        public void UpdateList(List<APUserSchool> data, string schoolCode)
        {
            try {
                items = data;
                if (string.IsNullOrEmpty(schoolCode))
                {
                    LastSeletedPosition = -1;
                }
                else
                {
                    // FindIndex gives -1 when no school has the code, which leaves no radio
                    // checked.
                    LastSeletedPosition = items.FindIndex(x => x.SchoolCode == schoolCode);
                }
                NotifyDataSetChanged();
            }
            catch (System.Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        private void Ll_radioOverlay_Click(object sender, EventArgs e)
        {
            try
            {
                var position = (int)((LinearLayout)sender).Tag;
                OnClick(position);
            }
            catch (System.Exception ex)
            {
                EvveVik.Android.Common.Utils.LogException(activity, ex);
            }
        }

        private void OnClick(int position)
        {
            try
            {
                // Taps while the lock is set are dropped, so only the first of several quick taps
                // raises ItemClick.
                if (!DisableUsertap)
                {
                    DisableUsertap = true;
                    OldPosition = position;
                    // The list is redrawn before the event so the spinner shows on the tapped row.
                    NotifyDataSetChanged();
                    ItemClick(this, position);
                }
            }
            catch (System.Exception ex)
            {
                Common.Utils.LogException(activity, ex);
            }
        }

        public override int ItemCount => items.Count;
    }


    /// <summary>
    /// Finds the row views and wires the whole item view's click to the adapter's handler with the
    /// holder's current layout position.
    /// </summary>
    public class SchoolSelectionAdapterViewHolder : RecyclerView.ViewHolder
    {
        public TextView SchoolName { get; set; }
        public TextView SideColor { get; set; }
        public RadioButton SchoolSelection { get; set; }
        public ProgressBar ProgressBarSchoolSelection { get; set; }
        public LinearLayout RadioOverlay { get; set; }
        public ImageView Exclamation { get; set; }
        public LinearLayout ExclamationLayout { get; set; }

        public SchoolSelectionAdapterViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            SchoolName = itemView.FindViewById<TextView>(Resource.Id.tv_schoolselection_school_name);
            SchoolSelection = itemView.FindViewById<RadioButton>(Resource.Id.radio_btn_schoolselection);
            SideColor = itemView.FindViewById<TextView>(Resource.Id.tv_schoolselection_color);
            ProgressBarSchoolSelection = itemView.FindViewById<ProgressBar>(Resource.Id.pb_schoolselection);
            RadioOverlay = itemView.FindViewById<LinearLayout>(Resource.Id.ll_radioOverlay);
            Exclamation = itemView.FindViewById<ImageView>(Resource.Id.iv_exclamation);
            ExclamationLayout = itemView.FindViewById<LinearLayout>(Resource.Id.ll_exclamationLayout);

            itemView.Click += (sender, e) => listener(LayoutPosition);
        }
    }
}
