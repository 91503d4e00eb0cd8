/*
 * Shows one row per DisciplineSummary: the penalty description with its served, outstanding and
 * extra counts. The outstanding section appears when either the served or the outstanding count is
 * above zero. The extra section appears only when the extra count is above zero. The list is used
 * as given, and binding errors go to Utils.LogException with the activity.
 */
using Android.Widget;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using System;
using System.Collections.Generic;

using Android.Content;
using Android.App;
using Android.OS;
using Android.Runtime;

using EvveVik.Entity.Discipline;
using EvveVik.Android.Common;

namespace EvveVik.Android.Adapters
{
    class DisciplinePenaltyAdapter : RecyclerView.Adapter
    {
        readonly Activity activity;
        readonly List<DisciplineSummary> disciplineSummary;

        public DisciplinePenaltyAdapter(Activity _context, List<DisciplineSummary> _penaltyResult)
        {
            activity = _context;
            disciplineSummary = _penaltyResult;
        }

        public override int ItemCount
        {
            get { return disciplineSummary.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // This is a direct cast, so a holder of any other type throws
                // InvalidCastException, which the catch logs.
                PenaltyAdapterHolder _holder = (PenaltyAdapterHolder)holder;
                DisciplineSummary item = disciplineSummary[position];
                _holder.PenaltyName.Text = item.PenaltyDescription;
                // Counts are shown with ToString; for example, 3 is shown as "3".
                _holder.ServedCount.Text = item.ServedAmount.ToString();
                _holder.OutstandingCount.Text = item.OutstandingAmount.ToString();
                _holder.ExtraCount.Text = item.Extra.ToString();
                // For example, served 2 and outstanding 0 still shows the section, while both at 0
                // hides it.
                _holder.OutstandingLayout.Visibility = (item.OutstandingAmount > 0 || item.ServedAmount > 0) ? ViewStates.Visible : ViewStates.Gone;
                // Each visibility line sets either Visible or Gone, so a recycled row drops
                // whatever state it had before.
                _holder.ExtraLayout.Visibility = (item.Extra > 0) ? ViewStates.Visible : ViewStates.Gone;
            }
            catch (Exception ex)
            {
                Utils.LogException(activity, ex);
            }
        }
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new PenaltyAdapterHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.discipline_penalty_layout, parent, false));
        }

        /// <summary>
        /// Caches the row's views once per inflated layout. ServedCount is bound to serves_tv.
        /// </summary>
        public class PenaltyAdapterHolder : RecyclerView.ViewHolder
        {
            public TextView PenaltyName { get; private set; }
            public LinearLayout OutstandingLayout { get; private set; }
            public TextView OutstandingCount { get; private set; }
            public LinearLayout ExtraLayout { get; private set; }
            public TextView ExtraCount { get; private set; }
            public TextView ServedCount { get; private set; }
            public PenaltyAdapterHolder(View itemView) : base(itemView)
            {
                PenaltyName = itemView.FindViewById<TextView>(Resource.Id.nameTxt);
                OutstandingLayout = itemView.FindViewById<LinearLayout>(Resource.Id.outstanding_ll);
                OutstandingCount = itemView.FindViewById<TextView>(Resource.Id.outstanding_tv);
                ExtraLayout = itemView.FindViewById<LinearLayout>(Resource.Id.extra_ll);
                ExtraCount = itemView.FindViewById<TextView>(Resource.Id.extra_cnt);
                ServedCount = itemView.FindViewById<TextView>(Resource.Id.serves_tv);
            }
        }
    }

}
