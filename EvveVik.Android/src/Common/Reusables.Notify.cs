using System.Collections.Generic;

namespace EvveVik.Android.Common
{
    /// <summary>
    /// The Notify favorites and history lists with their adapters, shared with NotifyItemDataHandler.
    /// </summary>
    public static partial class Reusables
    {
        public static List<Models.NotifyData> favorites_list { get; set; } = new List<Models.NotifyData>();

        public static List<Models.NotifyData> history_list { get; set; } = new List<Models.NotifyData>();

        public static Adapters.NotifyAdapter adapterFavStatic { get; set; }

        public static Adapters.NotifyAdapter adapterHisStatic { get; set; }
    }
}
