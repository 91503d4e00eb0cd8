/*
 * Shows notification settings as a RecyclerView list in which some positions are section headers
 * and the rest are channel rows with an on/off switch. The caller passes the header positions, and
 * both kinds of row index into the same data list, so ItemCount counts the headers too. Each
 * channel row maps a known NotificationTo value to a localized label and shows SendNotification as
 * the switch state. On a toggle it updates the model, then either reports the change through the
 * INotifySettings listener or, if the Voice or E-Mail group would have every entry off, shows an
 * alert and turns the switch back on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Android.Activities;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager2.Widget;
using EvveVik.Android.Classes;
using Google.Android.Material.Tabs;
using Java.Lang;
using Java.Util;
using EvveVik.Android.Fragments;
using EvveVik.Entity;
using Newtonsoft.Json;
using AndroidX.Core.Content;
using static EvveVik.Android.Adapters.RecordingListAdapter;
using EvveVik.Android.Common;
using Xamarin.Essentials;
using FileProvider = AndroidX.Core.Content.FileProvider;
using Android.Graphics;
using Android.Net;
using IOException = System.IO.IOException;

namespace EvveVik.Android.Adapters
{
    public class NotifySettingsAdapter : RecyclerView.Adapter
    {
        private readonly FragmentActivity activity;
        private readonly List<NotifySettingsResponse> data;
        private const int TYPE_HEADER = 0;
        private const int TYPE_ITEM = 1;
        /// <summary>
        /// Counts rows bound since the last header, so the first row under each header can hide its
        /// separator line. It is shared across binds, so it matches the layout only when rows are
        /// bound in order from their header downward.
        /// </summary>
        private int count;
        private readonly INotifySettings homeInterface;

        /// <summary>
        /// Adapter positions drawn as headers; any other position is a channel row.
        /// </summary>
        private readonly int[] header;
        internal NotifySettingsAdapter(FragmentActivity _activity, List<NotifySettingsResponse> content, int[] header, INotifySettings listner)
        {
            activity = _activity;
            data = content;
            homeInterface = listner;
            this.header = header;
        }

        public override int GetItemViewType(int position)
        {
            // Example: with header {0, 4}, positions 0 and 4 get the header layout, and 1 to 3 and
            // 5 onward get channel rows.
            if (header.Contains(position))
            {
                return TYPE_HEADER;
            }
            return TYPE_ITEM;
        }

        public override int ItemCount => data.Count;
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // A header row shows its entry's SendNotification text as the title and resets the
                // row counter for the section below it.
                if (holder is HeaderViewHolder)
                {
                    ((HeaderViewHolder)holder).Header.Text = data[position].SendNotification;
                    count = 0;
                }
                else
                {
                    var viewHolderNotifySetting = (NotifySettingsHolder)holder;


                    // The raw NotificationTo text is shown first. A recognized value, compared
                    // ignoring case, is then replaced by its string resource, and any other value
                    // stays as it is.
                    viewHolderNotifySetting.Name.Text = data[position].NotificationTo;
                    var item = data[position];
                    if (string.Equals(item.NotificationTo, "Mobile", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.notsettings_mobile);
                    }
                    else if (string.Equals(item.NotificationTo, "Student E-Mail", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.alert_student_email);
                    }
                    else if (string.Equals(item.NotificationTo, "Household Phone", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.notset_household_phone);
                    }
                    else if (string.Equals(item.NotificationTo, "Primary E-Mail", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.not_setting_primaryemail);
                    }
                    else if (string.Equals(item.NotificationTo, "Alternate E-Mail", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.notset_alternateemail);
                    }
                    else if (string.Equals(item.NotificationTo, "Office Phone", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.notset_office_phone);
                    }
                    else if (string.Equals(item.NotificationTo, "School E-Mail", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.not_setting_schoolemail);
                    }
                    else if (string.Equals(item.NotificationTo, "Personal E-Mail", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.not_setting_personalemail);
                    }
                    else if (string.Equals(item.NotificationTo, "Home Phone", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Name.Text = global::Android.App.Application.Context.Resources.GetString(Resource.String.notset_homephone);
                    }
                    // Detached before the checked state is restored, so setting Checked on a
                    // recycled row fires no handler at all.
                    if (viewHolderNotifySetting.CheckedChangeHandler != null)
                    {
                        viewHolderNotifySetting.Switch.CheckedChange -= viewHolderNotifySetting.CheckedChangeHandler;
                    }
                    if (string.Equals(item.SendNotification, "Y", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Switch.Checked = true;
                    }
                    else
                    {
                        viewHolderNotifySetting.Switch.Checked = false;
                    }
                    // The tag carries the entry's ID so the handler can find the model by ID
                    // rather than by position.
                    viewHolderNotifySetting.Switch.Tag = item.ID;
                    // The first row after a header hides its separator line; later rows in the
                    // section show it.
                    if (count == 0)
                    {
                        viewHolderNotifySetting.Line.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        viewHolderNotifySetting.Line.Visibility = ViewStates.Visible;
                    }
                    count++;
                    // Text channels and Student E-Mail are shown greyed and take no taps. Other
                    // rows get these flags reset, so a recycled holder does not keep them.
                    if (string.Equals(item.MessageType, "Text", StringComparison.OrdinalIgnoreCase) || string.Equals(item.NotificationTo, "Student E-Mail", StringComparison.OrdinalIgnoreCase))
                    {
                        viewHolderNotifySetting.Switch.Alpha  = 0.5F;
                        viewHolderNotifySetting.Switch.Clickable = false;
                        viewHolderNotifySetting.Switch.Focusable = false;
                        viewHolderNotifySetting.Switch.FocusableInTouchMode = false;
                    }
                    else
                    {
                        viewHolderNotifySetting.Switch.Alpha = 1F;
                        viewHolderNotifySetting.Switch.Clickable = true;
                        viewHolderNotifySetting.Switch.Focusable = true;
                    }

                    // The handler from the previous bind is removed above, so a recycled
                    // switch fires only one handler for one toggle.
                    viewHolderNotifySetting.CheckedChangeHandler = (s, e) =>
                    {
                        var checkbox = (Switch)s;
                        var id = (int)checkbox.Tag;
                        // The entry is found by the ID tag, while the MessageType checks below use
                        // the item captured at bind time.
                        var notif = data.FirstOrDefault(x => x.ID == id);

                        if (e.IsChecked)
                        {
                            notif.SendNotification = "Y";
                        }
                        else
                        {
                            notif.SendNotification = "N";
                        }
                        // Example: two Voice rows, one already N. Turning the other off makes both
                        // N, so the alert shows, the switch and the entry go back to on, and
                        // SettingsChange is not called. If any Voice row is still Y, the change is
                        // passed on.
                        if (string.Equals(item.MessageType, "Voice", StringComparison.OrdinalIgnoreCase))
                        {
                            // The group filter compares MessageType exactly, while the row's own
                            // check above ignores case.
                            if (data.Where(x => x.MessageType == "Voice").ToList().All(x => x.SendNotification == "N"))
                            {
                                homeInterface.ShowNotificationSettingsAlert(global::Android.App.Application.Context.Resources.GetString(Resource.String.notset_voice));
                                viewHolderNotifySetting.Switch.Checked = true;
                                notif.SendNotification = "Y";
                            }
                            else
                            {
                                homeInterface.SettingsChange(id, e.IsChecked);
                            }
                        }

                        // The same rule applies to the E-Mail group. Rows of any other type update
                        // the model but call neither listener method.
                        if (string.Equals(item.MessageType, "E-Mail", StringComparison.OrdinalIgnoreCase))
                        {
                            if (data.Where(x => x.MessageType == "E-Mail").ToList().All(x => x.SendNotification == "N"))
                            {
                                homeInterface.ShowNotificationSettingsAlert(global::Android.App.Application.Context.Resources.GetString(Resource.String.notset_email));
                                viewHolderNotifySetting.Switch.Checked = true;
                                notif.SendNotification = "Y";
                            }
                            else
                            {
                                homeInterface.SettingsChange(id, e.IsChecked);
                            }
                        }
                    };
                    viewHolderNotifySetting.Switch.CheckedChange += viewHolderNotifySetting.CheckedChangeHandler;
                }
            }
            catch (System.Exception ex)
            {
                // A failure while binding is logged, and the row keeps whatever the bind had set
                // before the failure.
                Common.Utils.LogException(activity, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Header positions get the header layout; every other view type gets the switch row
            // layout.
            if (viewType == TYPE_HEADER)
            {
                return new HeaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.notifysetting_header, parent, false));
            }
            return new NotifySettingsHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rowitem_notifysettings, parent, false));
        }

        /// <summary>
        /// Holds the title view of a header row.
        /// </summary>
        public class HeaderViewHolder : RecyclerView.ViewHolder
        {
            public TextView Header { get; private set; }
            public HeaderViewHolder(View view) : base(view)
            {
                Header = view.FindViewById<TextView>(Resource.Id.notify_setting_category_name);
            }
        }


        /// <summary>
        /// Holds a channel row's views and the handler attached to its switch. The handler is kept
        /// so the next bind can detach it.
        /// </summary>
        public class NotifySettingsHolder : RecyclerView.ViewHolder
        {
            public TextView Name { get; private set; }
            public Switch Switch { get; private set; }
            public View Line { get; private set; }
            public EventHandler<CompoundButton.CheckedChangeEventArgs> CheckedChangeHandler { get; set; }
            public NotifySettingsHolder(View itemView) : base(itemView)
            {
                Name = itemView.FindViewById<TextView>(Resource.Id.tv_notifysetting_item);
                Switch = itemView.FindViewById<Switch>(Resource.Id.notifysetting_switch);
                Line = itemView.FindViewById<View>(Resource.Id.view_line_footer);
            }
        }
    }
}
