/*
 * Groups the count view, header view, background view, tab index and attendance type name for one
 * attendance tab, so the fragment can highlight tabs by index.
 */
using Android.Views;
using Android.Widget;

namespace EvveVik.Android.Fragments.DailyAttendance
{
    class TabItemsView
    {
        public TextView count, header;
        public View view;
        public int Id;
        public string attendanceType;

        public TabItemsView(TextView _count, TextView _header, View _view, int _id, string _attendanceType)
        {
            count = _count;
            header = _header;
            view = _view;
            Id = _id;
            attendanceType = _attendanceType;
        }


    }
}
