/*
 * Shows an Android date-picker dialog that starts on a chosen date, can be limited to a date
 * range, and passes the picked date to a callback. NewInstance stores the callback on the new
 * fragment, but the range and starting date go into static fields, so the latest call sets them
 * for every instance. OnCreateDialog reads those fields to build the dialog, and OnDateSet
 * receives the user's choice.
 */
using System;
using Java.Util;
using AndroidX.Fragment.App;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using EvveVik.Android.Common;
using static Android.App.DatePickerDialog;

namespace EvveVik.Android.Fragments
{
    public class DatePickerFragment : DialogFragment, IOnDateSetListener
    {
        /// <summary>
        /// Starts as an empty delegate, so a fragment not built through NewInstance can still
        /// invoke it without a null check.
        /// </summary>
        private Action<DateTime> _dateSelectedHandler = delegate { };
        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();
        private static DateTime fromDate, toDate,selectedDate;

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected,DateTime _fromDate,DateTime _toDate,DateTime _selectedDate)
        {
            var frag = new DatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            fromDate = _fromDate;
            toDate = _toDate;
            selectedDate = _selectedDate;
            return frag;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            try
            {
                DateTime currently = DateTime.Now;
                if (selectedDate.ToString().Length > 0)
                {
                    currently = selectedDate;
                }
                // Android months are 0-based, so March (Month 3) is passed as 2.
                DatePickerDialog dialog = new DatePickerDialog(Activity, Resource.Style.DatePickerDialogTheme, this, currently.Year, currently.Month - 1, currently.Day);
                
                // A default DateTime formats as "Jan 01, 0001", which is taken to mean no lower
                // bound.
                if (fromDate.ToString("MMM dd, yyyy") != "Jan 01, 0001")
                {
                    // The picker expects milliseconds since the Unix epoch, so the bound is
                    // converted to UTC and measured from 1970-01-01.
                    dialog.DatePicker.MinDate = (long)(fromDate.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalMilliseconds;
                }
                if(toDate.ToString("MMM dd, yyyy") !="Jan 01, 0001")
                {
                    dialog.DatePicker.MaxDate = (long)(toDate.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalMilliseconds;
                }
                return dialog;

            }
            catch (Exception ex)
            {
                // Any failure while building the dialog is logged, and null is returned.
                Utils.LogException(Activity, ex);
            }
            return null;
        }
        public void OnDateSet(global::Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            try
            {
                
                // Note: monthOfYear is 0-indexed, so we have to do +1
                DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
                global::Android.Util.Log.Debug(TAG, selectedDate.ToLongDateString());
                // The picked date has no time part, so it falls at midnight.
                _dateSelectedHandler(selectedDate);
                
            }
            catch (Exception ex)
            {
                Utils.LogException(Activity, ex);
            }            
        }
    }
}
