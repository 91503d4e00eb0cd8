/*
 * Shows a list of relationship entries, each a name with a checkbox, and reports every checkbox
 * toggle to an IContactAndRelation listener by the row's name. OnCreateViewHolder inflates a
 * NotifySettingsHolder, and OnBindViewHolder fills it and wires its events.
 * NCheckBox_CheckedChange forwards each change to the listener. Tapping anywhere on the row's
 * layout flips the checkbox, which then raises the same CheckedChange path, so the listener sees
 * row taps and direct checkbox taps alike.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Entity;

namespace EvveVik.Android.Adapters
{
    public class ContactAndRelationAdapter : RecyclerView.Adapter
    { 
        private readonly global::Android.App.Activity activity;
        /// <summary>
        /// The caller's list is kept by reference, and ItemCount and binding read it live, so
        /// changes to it show once the RecyclerView is notified.
        /// </summary>
        private readonly List<RelationshipResponse> nData;
        int count = 0;
        private readonly IContactAndRelation mainActivity;
        /// <summary>
        /// Holds the holders that already have a row-click delegate. An anonymous delegate cannot
        /// be removed with -=, so this set keeps a rebound holder from getting a second toggle
        /// delegate.
        /// </summary>
        private readonly HashSet<NotifySettingsHolder> clickHolders = new HashSet<NotifySettingsHolder>();

        public ContactAndRelationAdapter(global::Android.App.Activity activity, List<RelationshipResponse> content, IContactAndRelation listner)
        {
            this.activity = activity;
            nData = content;
            mainActivity = listner;
        }

        public override int ItemCount
        {
            get { return nData.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                NotifySettingsHolder vh = (NotifySettingsHolder)holder;


                vh.Name.Text = nData[position].Name;

                if (count == 0)
                {
                    vh.Divider.Visibility = ViewStates.Gone;
                }
                else
                {
                    vh.Divider.Visibility = ViewStates.Visible;
                }
                // Both tags carry the name rather than the position, and NCheckBox_CheckedChange
                // reads the checkbox tag, so two rows with the same Name report the same string.
                vh.CheckBox.Tag = nData[position].Name;
                vh.Layout.Tag = nData[position].Name;

                // The handler is detached before being attached, so a recycled holder fires once
                // for one toggle.
                vh.CheckBox.CheckedChange -= NCheckBox_CheckedChange;
                vh.CheckBox.CheckedChange += NCheckBox_CheckedChange;
                if (clickHolders.Add(vh))
                {
                    // The delegate closes over vh rather than position, so it still acts on the
                    // right checkbox after the holder is rebound. It only flips Checked and leaves
                    // the reporting to CheckedChange.
                    vh.Layout.Click += delegate
                    {
                        if (vh.CheckBox.Checked)
                        {
                            vh.CheckBox.Checked = false;
                        }
                        else
                        {
                            vh.CheckBox.Checked = true;
                        }
                    };
                }
                count++;
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        private void NCheckBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // The sender is the checkbox whose tag was set to the row's Name during binding.
                string tag = (string)((CheckBox)sender).Tag;
                mainActivity.CheckBoxChecked(tag);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }

        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_notifysettings, parent, false);
            return new NotifySettingsHolder(itemView);
        }

        /// <summary>
        /// Caches the row's name text, checkbox, divider and whole-row layout, so binding needs no
        /// repeated view lookups.
        /// </summary>
        public class NotifySettingsHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; private set; }

            public CheckBox CheckBox { get; private set; }

            public View Divider { get; private set; }
            public LinearLayout Layout { get; private set; }

            public NotifySettingsHolder(View itemView) : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.txt_Notifysetings);
                CheckBox = itemView.FindViewById<CheckBox>(Resource.Id.chbox_NotifysetingsName);
                Divider = itemView.FindViewById<View>(Resource.Id.viewDivider);
                Layout = itemView.FindViewById<LinearLayout>(Resource.Id.linLayoutAll);
            }
        }
    }
}
