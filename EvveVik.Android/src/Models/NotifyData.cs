/*
 * Settable record for one list entry: an id, title, description and date, flags for loading and
 * deletion state, and an integer tab type.
 */
using EvveVik.Entity;
using System;

namespace EvveVik.Android.Models
{
    public class NotifyData
    {
        public string FavID { get; set; }
        public string FavTitle { get; set; }
        public string FavDesc { get; set; }
        public DateTime FavDate { get; set; }
        public bool IsLoader { get; set; }
        public bool IsDelete { get; set; }
        public bool IsDeleteAdded { get; set; }
        public int TabType { get; set; }
    }
}
