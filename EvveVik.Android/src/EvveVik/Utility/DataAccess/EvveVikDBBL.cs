using System.Collections.Generic;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Utility.DataAccess;

namespace EvveVik.Utility.DataAccess
{
    /// <summary>
    /// Maps entity and response types to their table rows, and back, for EvveVikDAL.
    /// </summary>
    public class EvveVikDBBL
    {
        private readonly EvveVikDAL evveVikDAL;

        public EvveVikDBBL()
        {
            // Taking Instance opens the shared connection before any other call is made.
            this.evveVikDAL = EvveVikDAL.Instance;
        }

        public void CreateEvveVikDB()
        {
            this.evveVikDAL.CreateDatabase();
        }

        #region StudentDetails

        /// <summary>
        /// Every row gets the given grade, so one call stores one grade's students. Existing rows
        /// are not cleared, so reloading a grade needs DeleteAllStudentDetails first.
        /// </summary>
        public void AddSTudentDetails(List<StudentDetails> studentDetails, int gradeLevelID)
        {
            List<StudentDetailsDB> studentDetailsDBList = studentDetails.Select(x => new StudentDetailsDB
            {
                GradeId = gradeLevelID,
                StudentId = x.StudentId,
                FullName = x.FullName,
                Photo = x.Photo,
                IsSelected = x.IsSelected
            }).ToList();

            evveVikDAL.AddStudentDetails(studentDetailsDBList);
        }

        public List<StudentDetails> GetStudentDetailsByGradeID(int gradeLevelID)
        {
            // GradeId is only a filter and is not copied back, so callers must track which grade
            // they asked for.
            return evveVikDAL.GetStudentDetails(gradeLevelID).Select(x => new StudentDetails
            {
                StudentId = x.StudentId,
                FullName = x.FullName,
                Photo = x.Photo,
                IsSelected = x.IsSelected
            }).ToList();
        }

        /// <summary>
        /// Updates the student details.
        /// </summary>
        /// <param name="studentDetails">The student details.</param>
        /// <param name="gradeLevelID">The grade level id.</param>
        public void UpdateStudentDetails(StudentDetails studentDetails, int gradeLevelID)
        {
            // A fresh row is built from the arguments, so every column is overwritten, including
            // Photo and IsSelected.
            StudentDetailsDB studentDetailsDB = new StudentDetailsDB
            {
                GradeId = gradeLevelID,
                StudentId = studentDetails.StudentId,
                FullName = studentDetails.FullName,
                Photo = studentDetails.Photo,
                IsSelected = studentDetails.IsSelected
            };

            evveVikDAL.UpdateStudentDetails(studentDetailsDB);
        }

        public void DeleteAllStudentDetails()
        {
            this.evveVikDAL.DeleteAllStudentDetails();
        }

        #endregion

        #region SchoolDetails

        public void AddSchoolDetails(List<EvveVikUserSchoolDto> evveVikUserSchoolDtos)
        {
            // ToList never returns null, so the table is always emptied. The call replaces all
            // stored schools instead of merging.
            if (evveVikDAL.GetAllSchoolDetails() != null)
            {
                evveVikDAL.DeleteAllSchoolDetails();
            }

            // AuthToken and ExpiresOn are stored exactly as given. A null ExpiresOn is kept as
            // null.
            List<SchoolDetailsDB> schoolDetailsDBs = evveVikUserSchoolDtos.Select(x => new SchoolDetailsDB
            {
                UserGuid = x.UserGuid,
                SchoolCode = x.SchoolCode,
                SchoolName = x.SchoolName,
                ApUserName = x.ApUserName,
                RS4Guid = x.RS4Guid,
                AuthToken = x.AuthToken,
                ExpiresOn = x.ExpiresOn,
                IsAuthenticated = x.IsAuthenticated,
                DistrictCode = x.DistrictCode
            }).ToList();

            evveVikDAL.AddSchoolDetails(schoolDetailsDBs);
        }

        public List<EvveVikUserSchoolDto> GetSchoolDetails()
        {
            // An empty table gives an empty list, not null.
            return evveVikDAL.GetAllSchoolDetails().Select(x => new EvveVikUserSchoolDto
            {
                UserGuid = x.UserGuid,
                SchoolCode = x.SchoolCode,
                SchoolName = x.SchoolName,
                ApUserName = x.ApUserName,
                RS4Guid = x.RS4Guid,
                AuthToken = x.AuthToken,
                ExpiresOn = x.ExpiresOn,
                IsAuthenticated = x.IsAuthenticated,
                DistrictCode = x.DistrictCode
            }).ToList();
        }

        public void DeleteAllSchoolDetails()
        {
            this.evveVikDAL.DeleteAllSchoolDetails();
        }


        #endregion

        #region NotifySettings

        public void AddNotifySettings(List<NotifySettingsResponse> notifySettingsResponses, string schoolCode)
        {
            // The table is always emptied first, so it only holds the settings from the latest
            // call. An empty list leaves it empty.
            if (evveVikDAL.GetAllNotifySettings() != null)
            {
                evveVikDAL.DeleteAllNotifySettings();
            }

            // The same schoolCode is stamped on every row. This keeps only one school's settings
            // after the delete above.
            List<NotifySettingsDB> notifySettingsDBs = notifySettingsResponses.Select(x => new NotifySettingsDB
            {
                SchoolCode = schoolCode,
                ID = x.ID,
                MessageType = x.MessageType,
                RecipientType = x.RecipientType,
                NotificationTo = x.NotificationTo,
                SendNotification = x.SendNotification
            }).ToList();

            evveVikDAL.AddNotifySettings(notifySettingsDBs);
        }

        public List<NotifySettingsTable> GetAllNotifySettings()
        {
            // RecipientType and the other string fields pass through unchanged. Null stays null.
            return evveVikDAL.GetAllNotifySettings().Select(x => new NotifySettingsTable
            {
                SchoolCode = x.SchoolCode,
                ID = x.ID,
                MessageType = x.MessageType,
                NotificationTo = x.NotificationTo,

                RecipientType = x.RecipientType,
                SendNotification = x.SendNotification
            }).ToList();
        }

        /// <summary>
        /// Updates the notify settings.
        /// </summary>
        /// <param name="notifySettingsResponse">The notify setting.</param>
        /// <param name="schoolCode">The school code.</param>
        public void UpdateNotifySettings(NotifySettingsResponse notifySettingsResponse, string schoolCode)
        {
            // The ID chooses which stored row is replaced. All other columns take the values
            // passed in.
            NotifySettingsDB notifySettingsDB = new NotifySettingsDB
            {
                SchoolCode = schoolCode,
                ID = notifySettingsResponse.ID,
                MessageType = notifySettingsResponse.MessageType,
                NotificationTo = notifySettingsResponse.NotificationTo,
                RecipientType = notifySettingsResponse.RecipientType,
                SendNotification = notifySettingsResponse.SendNotification
            };

            evveVikDAL.UpdateNotifySettings(notifySettingsDB);
        }

        public void DeleteAllNotifySettings()
        {
            this.evveVikDAL.DeleteAllNotifySettings();
        }

        #endregion

        #region DistrictNotifySettings

        public void AddDistrictNotifySettings(List<NotifySettingsResponse> notifySettingsResponses, string schoolCode)
        {
            // The district table is cleared separately from the school-level table. Replacing one
            // never touches the other.
            if (evveVikDAL.GetAllDistNotifySettings() != null)
            {
                evveVikDAL.DeleteAllDistNotifySettings();
            }

            // This mirrors AddNotifySettings, but writes to DistNotifySettingsDB.
            List<DistNotifySettingsDB> notifySettingsDBs = notifySettingsResponses.Select(x => new DistNotifySettingsDB
            {
                SchoolCode = schoolCode,
                ID = x.ID,
                MessageType = x.MessageType,
                RecipientType = x.RecipientType,
                NotificationTo = x.NotificationTo,
                SendNotification = x.SendNotification
            }).ToList();

            evveVikDAL.AddDistNotifySettings(notifySettingsDBs);
        }

        public List<NotifySettingsTable> GetAllDistrictNotifySettings()
        {
            // Rows are returned as NotifySettingsTable, the same type used for school-level
            // settings. The two lists are only told apart by the method called.
            return evveVikDAL.GetAllDistNotifySettings().Select(x => new NotifySettingsTable
            {
                SchoolCode = x.SchoolCode,
                ID = x.ID,
                MessageType = x.MessageType,
                NotificationTo = x.NotificationTo,
                RecipientType = x.RecipientType,
                SendNotification = x.SendNotification
            }).ToList();
        }

        /// <summary>
        /// Updates the district notify settings.
        /// </summary>
        /// <param name="notifySettingsResponse">The notify setting.</param>
        /// <param name="schoolCode">The school code.</param>
        public void UpdateDistrictNotifySettings(NotifySettingsResponse notifySettingsResponse, string schoolCode)
        {
            DistNotifySettingsDB notifySettingsDB = new DistNotifySettingsDB
            {
                SchoolCode = schoolCode,
                ID = notifySettingsResponse.ID,
                MessageType = notifySettingsResponse.MessageType,
                NotificationTo = notifySettingsResponse.NotificationTo,
                RecipientType = notifySettingsResponse.RecipientType,
                SendNotification = notifySettingsResponse.SendNotification
            };

            evveVikDAL.UpdateDistNotifySettings(notifySettingsDB);
        }

        public void DeleteAllDistrictNotifySettings()
        {
            this.evveVikDAL.DeleteAllDistNotifySettings();
        }

        #endregion
    }
}
