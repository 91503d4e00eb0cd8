using System;
using SQLite;

namespace EvveVik.Utility.DataAccess
{
    #region StudentDetails

    /// <summary>
    /// This table has no primary key, so identical rows can coexist and Update has no key to match
    /// on.
    /// </summary>
    [Table("StudentDetails")]
    public class StudentDetailsDB
    {
        public int GradeId { get; set; }
        public int StudentId { get; set; }
        public string FullName { get; set; }
        public byte[] Photo { get; set; }
        public bool IsSelected { get; set; }
    }

    #endregion

    #region SchoolDetails

    /// <summary>
    /// This table has no primary key. The BL layer always clears it before inserting.
    /// </summary>
    [Table("SchoolDetails")]
    public class SchoolDetailsDB
    {
        public string UserGuid { get; set; }
        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        public string ApUserName { get; set; }
        public bool IsAuthenticated { get; set; }
        public string RS4Guid { get; set; }
        public string AuthToken { get; set; }
        /// <summary>
        /// Nullable, so a missing expiry is stored as NULL instead of a default date.
        /// </summary>
        public DateTime? ExpiresOn { get; set; }
        public string DistrictCode { get; set; }

    }

    #endregion

    #region NotifySettings

    /// <summary>
    /// The table name matches the class name, and differs from the style of the other tables.
    /// </summary>
    [Table("NotifySettingsDB")]
    public class NotifySettingsDB
    {
        public string SchoolCode { get; set; }
        /// <summary>
        /// ID alone is the key, so the same ID under two school codes cannot be stored together.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }
        public string RecipientType { get; set; }
        public string MessageType { get; set; }
        public string NotificationTo { get; set; }
        public string SendNotification { get; set; }
    }

    #endregion

    #region DistrictNotifySettings

    [Table("DistNotifySettingsDB")]
    public class DistNotifySettingsDB
    {
        public string SchoolCode { get; set; }
        /// <summary>
        /// Same rule as NotifySettingsDB: ID must be unique within this table across all school
        /// codes.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; }
        public string RecipientType { get; set; }
        public string MessageType { get; set; }
        public string NotificationTo { get; set; }
        public string SendNotification { get; set; }
    }
    #endregion
}
