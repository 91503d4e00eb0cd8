/*
 * Moves a UserAppSettingDetailsDTO, holding the name format and the include-inactive setting,
 * through a Parcel. WriteToParcel writes the string and then the flag, and the Parcel constructor
 * reads them in that order.
 */
using Android.OS;
using Java.Interop;

namespace EvveVik.Android.Models.Parcelables
{
    internal class UserAppSettingDetailsDTOParceble : Java.Lang.Object, IParcelable
    {
        public UserAppSettingDetailsDTO UserAppSetting { get; set; }

        public UserAppSettingDetailsDTOParceble() { }

        /// <summary>
        /// IncludeInactive is true only when the stored int is 1.
        /// </summary>
        public UserAppSettingDetailsDTOParceble(Parcel parcel)
        {
            UserAppSetting = new UserAppSettingDetailsDTO
            {
                NameFormat = parcel.ReadString(),
                IncludeInactive = parcel.ReadInt() == 1
            };
        }

        /// <summary>
        /// Android finds this creator through the exported static CREATOR field.
        /// </summary>
        [ExportField("CREATOR")]
        public static GenericParcelableCreator<UserAppSettingDetailsDTOParceble> GetCreator()
        {
            return _creator;
        }

        public int DescribeContents()
        {
            return 0;
        }

        public void WriteToParcel(Parcel dest, [global::Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(UserAppSetting.NameFormat);
            // Stored as 1 or 0 to match the read in the Parcel constructor.
            dest.WriteInt(UserAppSetting.IncludeInactive ? 1 : 0);
        }

        private static readonly GenericParcelableCreator<UserAppSettingDetailsDTOParceble> _creator
            = new GenericParcelableCreator<UserAppSettingDetailsDTOParceble>((parcel) => { return new UserAppSettingDetailsDTOParceble(parcel); });
    }
}
