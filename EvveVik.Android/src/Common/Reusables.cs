/*
 * Holds process-wide static values shared between screens; each lasts until the process ends and
 * any code can overwrite it. IsDistrictServiceCall starts true, the other flags false, the numbers
 * zero.
 */
using EvveVik.Entity;

namespace EvveVik.Android.Common
{
    public static partial class Reusables
    {
        public static int DeviceHeightPixal { get; set; }

        public static int DeviceWidthPixal { get; set; }

        public static BaseSchoolResponse PermissionsResult { get; set; }

        public static bool IsStaffDetails { get; set; }

        public static bool DistrictSchoolSelectionPermissionChange { get; set; }

        public static bool IsDistrictServiceCall { get; set; } = true;

        public static bool NoSchlFound { get; set; } = false;

        public static bool SchoolsRefresh { get; set; } = false;
    }
}
