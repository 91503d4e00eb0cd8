/*
 * Displays discipline incidents as two nested lists. The outer adapter shows one row per
 * IncidentHistory, holding a year label and an inner RecyclerView, and binding a row builds a new
 * DisciplineIncidentsHistoryAdapter over that year's incidents. Both adapters share the same click
 * listener, which receives an incident id when an inner row is tapped. Each inner row shows either
 * the incident date with an arrow or a progress bar in their place, depending on the incident's
 * ShowProgress flag. Binding errors are logged through Utils.LogException.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using EvveVik.Entity.Discipline;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;

namespace EvveVik.Android.Adapters
{
    class DisciplineAdapter : RecyclerView.Adapter
    {
        readonly Activity activity;
        /// <summary>
        /// Kept as given. GetAllData returns this same instance, not a copy.
        /// </summary>
        readonly List<IncidentHistory> data;  
        readonly IIncidentItemClickListener clickListener;

        public DisciplineAdapter(Activity _activity, List<IncidentHistory> content, IIncidentItemClickListener _clickListener)
        {
            activity = _activity;
            data = content;
            clickListener = _clickListener;
        }

        /// <summary>
        /// A null list counts as zero rows.
        /// </summary>
        public override int ItemCount => data?.Count ?? 0;
        public List<IncidentHistory> GetAllData() => data;

        public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            return new DisciplineViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.discipline_item_group, parent, false));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                IncidentHistory item = data[position];
                DisciplineViewHolder _holder = holder as DisciplineViewHolder;

                _holder.Year.Text = item.Year;
                // A fresh layout manager and inner adapter are created on every bind, so a
                // recycled row fully replaces the previous year's incidents.
                _holder.RecyclerView.SetLayoutManager(new LinearLayoutManager(_holder.RecyclerView.Context));
                // The same listener is handed down so that inner-row taps reach the handler
                // supplied to the outer adapter.
                DisciplineIncidentsHistoryAdapter incidentsAdapter = new DisciplineIncidentsHistoryAdapter(activity, item.Incidents, clickListener);
                _holder.RecyclerView.SetAdapter(incidentsAdapter);
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        public class DisciplineViewHolder : RecyclerView.ViewHolder
        {
            public TextView Year { get; private set; }
            public RecyclerView RecyclerView { get; private set; }
            public DisciplineViewHolder(View itemView) : base(itemView)
            {
                Year = itemView.FindViewById<TextView>(Resource.Id.year_tv);
                RecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.incident_rv);
            }
        }

    }

    /// <summary>
    /// Inner list: one row per Incident within a single year.
    /// </summary>
    class DisciplineIncidentsHistoryAdapter : RecyclerView.Adapter
    {
        readonly Activity activity;
        readonly List<Incident> IncidentsList;
        readonly IIncidentItemClickListener clickListener;

        public DisciplineIncidentsHistoryAdapter (Activity _activity, List<Incident> _incidentResult, IIncidentItemClickListener _clickListener)
        {
            activity = _activity;
            IncidentsList = _incidentResult;
            clickListener = _clickListener;
        }

        public override int ItemCount => IncidentsList.Count;


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                IncidentsAdapterHolder _holder = (IncidentsAdapterHolder)holder;
                Incident item = IncidentsList[position];
                _holder.IncidentName.Text = item.InfractionDescription;
                _holder.IncidentDate.Text = item.GetIncidentDateLocal();
                // Both branches set all three views, so a recycled row never keeps the date, arrow
                // or progress state of the incident it showed before.
                if (item.ShowProgress)
                {
                    _holder.IncidentDate.Visibility = ViewStates.Gone;
                    _holder.Arrow.Visibility = ViewStates.Gone;
                    _holder.ProgressBar.Visibility = ViewStates.Visible;
                }
                else
                {
                    _holder.IncidentDate.Visibility = ViewStates.Visible;
                    _holder.Arrow.Visibility = ViewStates.Visible;
                    _holder.ProgressBar.Visibility = ViewStates.Gone;
                }

                // The position is stored on the Main view's Tag, and Main_Click reads it back to
                // find the tapped incident.
                _holder.Main.Tag = position;
                // Main_Click is a method of this adapter instance, so removing it before adding
                // leaves exactly one subscription when a holder is bound again.
                _holder.Main.Click -= Main_Click;
                _holder.Main.Click += Main_Click;
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
                
            }
        }
        
        /// <summary>
        /// Ignores the tap if no listener was supplied. The sender must be the Main RelativeLayout,
        /// because its Tag holds the position from the last bind.
        /// </summary>
        private void Main_Click(object sender, EventArgs e)
        {
            try
            {
                if(clickListener != null)
                {
                    int position = (int)((RelativeLayout)sender).Tag;
                    // The listener is given the incident id, not the row position.
                    clickListener.IncidentItemClick(IncidentsList[position].IncidentId);
                }
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }

        /// <summary>
        /// Every inner row inflates discipline_item, whatever the viewType.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new IncidentsAdapterHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.discipline_item, parent, false));
        }

        public class IncidentsAdapterHolder : RecyclerView.ViewHolder
        {
            public TextView IncidentName { get; private set; }
            public TextView IncidentDate { get; private set; }
            public View Viewbottom { get; private set; }
            public RelativeLayout Main { get; private set; }
            public ProgressBar ProgressBar { get; private set; }
            public ImageView Arrow { get; private set; }

            public IncidentsAdapterHolder(View itemView) : base(itemView)
            {
                Main = itemView.FindViewById<RelativeLayout>(Resource.Id.main);
                IncidentName = itemView.FindViewById<TextView>(Resource.Id.incident_name);
                IncidentDate = itemView.FindViewById<TextView>(Resource.Id.incident_date);
                ProgressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar);
                Arrow = itemView.FindViewById<ImageView>(Resource.Id.arrow);
                Viewbottom = itemView.FindViewById<View>(Resource.Id.view_bottom);
            }
        }

    }
}
