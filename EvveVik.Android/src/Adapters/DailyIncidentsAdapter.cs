/*
 * Binds a list of incidents, each row showing its infraction text above a nested vertical list of
 * the students involved. Every bind creates a fresh layout manager and student adapter from the
 * incident's Students, while the divider is added only once per row view. Tapping a student
 * switches the home screen to its dashboard tab and replaces the fragment with that student's
 * details. For that, the hosting fragment must belong to a HomeActivity, or the cast in the click
 * handler throws.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using System;
using System.Collections.Generic;
using Android.Widget;
using EvveVik.Android.Activities;
using EvveVik.Android.Common;
using EvveVik.Entity;
using EvveVik.Android.Fragments.StudentStaffDetails;
using EvveVik.Android.Adapters.StudentList;
using EvveVik.Entity.Common;
using Android.Graphics;
using EvveVik.Android.Fragments.DailyIncidents;

namespace EvveVik.Android.Adapters
{
    class DailyIncidentsAdapter : RecyclerView.Adapter
    {

        /// <summary>
        /// Incidents in display order; ItemCount and every bind read this list directly, so it must
        /// not be null.
        /// </summary>
        private readonly List<IncidentDetails> incidentList;
        /// <summary>
        /// Host fragment, used for its activity context and for fragment navigation;
        /// RequireActivity throws if the fragment is detached when a row binds or a student is
        /// tapped.
        /// </summary>
        private readonly DailyIncidentFragment activity;
        /// <summary>
        /// Passed unchanged to each nested student adapter.
        /// </summary>
        private readonly string schoolCode;
        public class StudentIncidentsHolder : RecyclerView.ViewHolder
        {
            public RecyclerView RecyclerView { get; set; }
            public TextView Infraction { get; set; }


            public StudentIncidentsHolder(View itemView) : base(itemView)
            {
                RecyclerView = itemView.FindViewById<RecyclerView>(Resource.Id.recyclerView);
                Infraction = itemView.FindViewById<TextView>(Resource.Id.textView_infraction);


            }
        }
        public DailyIncidentsAdapter(DailyIncidentFragment _activity, List<IncidentDetails> _incidentList, string _schoolCode)
        {
            incidentList = _incidentList;
            activity = _activity;
            schoolCode = _schoolCode;
        }

        public override int ItemCount => incidentList.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            try
            {
                IncidentDetails col = incidentList[position];

                StudentIncidentsHolder holder = viewHolder as StudentIncidentsHolder;

                holder.Infraction.Text = col.Infraction;

                // Holders are recycled, so without this check every rebind would stack another
                // divider on the same nested list.
                if (holder.RecyclerView.ItemDecorationCount == 0)
                {
                    DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(activity.RequireActivity(), DividerItemDecoration.Vertical);
                    holder.RecyclerView.AddItemDecoration(dividerItemDecoration);
                }

                holder.RecyclerView.SetLayoutManager(new LinearLayoutManager(activity.RequireActivity()));

                // Each student row shows the full name, the APID subtitle and a round badge built
                // from the student's initials.
                StudentListBaseAdapter<StudentBase> studentListBaseAdapter = new StudentListBaseAdapter<StudentBase>(activity.RequireActivity(), col.Students,
                    delegate (StudentBase item, StudentListViewHolder t)
                    {
                        t.StudentName.Text = item.GetFullName();
                        t.StudentApId.Text = item.GetAPIdSubTitle();
                        t.StudentImg.Background = BaseActivity.GetTextRoundDrawable(item.GetIntials());

                    }, schoolCode);
                // Clicks from every nested adapter go to the same handler, which receives the
                // tapped student.
                studentListBaseAdapter.ItemClick -= Adapter_ItemClick;
                studentListBaseAdapter.ItemClick += Adapter_ItemClick;
                holder.RecyclerView.SetAdapter(studentListBaseAdapter);

            }
            catch (Exception ex)
            {
                // Any failure is logged and leaves the row partly bound, such as a holder of
                // another type making the cast above yield null.
                Common.Utils.LogException(activity.RequireActivity(), ex);
            }
        }

        /// <summary>
        /// Selects the dashboard tab before replacing the fragment, so the student details
        /// open under that tab.
        /// </summary>
        private void Adapter_ItemClick(object sender, StudentBase item)
        {
            ((EvveVik.Android.Activities.HomeActivity)activity.RequireActivity()).UpdateSelectedTab(Resource.Id.menu_dashboard);
            // Opens the details screen for the tapped student, passing its id, initials, APID and
            // full name along with the student type.
            var fragment = StudentStaffDetailsFragment.NewInstance((int)StudentTypeEnum.Student, item.Id, item.GetIntials(), item.GetAPID(), item.GetFullName());
            activity.GotoNextReplaceFragment(fragment);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            // Inflated without attaching to the parent; the RecyclerView attaches the row view
            // itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.studentincidents_row_1, parent, false);


            return new StudentIncidentsHolder(itemView);
        }
    }
}
