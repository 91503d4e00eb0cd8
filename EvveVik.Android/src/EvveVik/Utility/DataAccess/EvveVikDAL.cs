using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite;
using Environment = System.Environment;

namespace EvveVik.Utility.DataAccess
{
    /// <summary>
    /// Singleton wrapper over one sqlite-net connection shared by every table operation.
    /// </summary>
    public class EvveVikDAL
    {
        /// <summary>
        /// Changing this name points to a new empty file, and rows already stored stop being found.
        /// </summary>
        private const string EvveVikDBName = "APCloud.sqlite";
        private SQLiteConnection connection;

        private static readonly EvveVikDAL instance;

        //Initialize singleton variable
        static EvveVikDAL()
        {
            // A static constructor runs once per type, so every caller gets this same instance.
            instance = new EvveVikDAL();
        }

        public static EvveVikDAL Instance
        {
            get
            {
                // The connection is opened lazily on first access, not in the constructor.
                if (instance != null && instance.connection == null)
                {
                    instance.connection = new SQLiteConnection(instance.DbPath);
                }
                return instance;
            }
        }

        public string DbPath
        {
            get
            {
                // The database file sits directly inside the Personal special folder.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    EvveVikDBName);
            }
        }

        /// <summary>
        /// This has no null guard and relies on the connection being opened through Instance first.
        /// CreateTable leaves existing tables and their rows in place.
        /// </summary>
        public void CreateDatabase()
        {
            this.connection.CreateTable<StudentDetailsDB>();
            this.connection.CreateTable<SchoolDetailsDB>();
            this.connection.CreateTable<NotifySettingsDB>();
            this.connection.CreateTable<DistNotifySettingsDB>();
        }

        #region StudentDetails

        /// <summary>
        /// This only appends rows. StudentDetailsDB has no primary key, so repeated calls store
        /// duplicates.
        /// </summary>
        public void AddStudentDetails(List<StudentDetailsDB> studentDetailsDBList)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.InsertAll(studentDetailsDBList);
        }

        /// <summary>
        /// All rows are loaded, then filtered in memory. No match gives an empty list.
        /// </summary>
        public List<StudentDetailsDB> GetStudentDetails(int gradeLevelID)
        {
            return GetAllStudentDetails().Where(x => x.GradeId == gradeLevelID).ToList();
        }

        public List<StudentDetailsDB> GetAllStudentDetails()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            return connection.Table<StudentDetailsDB>().ToList();
        }

        public void UpdateStudentDetails(StudentDetailsDB studentDetailsDB)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.Update(studentDetailsDB);
        }

        public void DeleteAllStudentDetails()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }

            connection.DeleteAll<StudentDetailsDB>();
        }

        #endregion

        #region SchoolDetails

        public void AddSchoolDetails(List<SchoolDetailsDB> schoolDetailsDBs)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.InsertAll(schoolDetailsDBs);
        }

        public List<SchoolDetailsDB> GetAllSchoolDetails()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            return connection.Table<SchoolDetailsDB>().ToList();
        }

        public void DeleteAllSchoolDetails()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.DeleteAll<SchoolDetailsDB>();
        }

        #endregion

        #region NotifySettings

        public void AddNotifySettings(List<NotifySettingsDB> notifySettingsDBs)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            // The second argument runs the batch in one transaction. A duplicate ID rolls back the
            // whole batch.
            connection.InsertAll(notifySettingsDBs, true);
        }

        public List<NotifySettingsDB> GetAllNotifySettings()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            return connection.Table<NotifySettingsDB>().ToList();
        }

        public void DeleteAllNotifySettings()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.DeleteAll<NotifySettingsDB>();
        }

        /// <summary>
        /// Update finds the row by its ID primary key.
        /// </summary>
        public void UpdateNotifySettings(NotifySettingsDB notifySettingsDB)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.Update(notifySettingsDB);
        }

        #endregion

        #region DistrictNotifySettings

        public void AddDistNotifySettings(List<DistNotifySettingsDB> notifySettingsDBs)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            // This runs in one transaction, so a duplicate ID leaves none of the batch inserted.
            connection.InsertAll(notifySettingsDBs, true);
        }

        public List<DistNotifySettingsDB> GetAllDistNotifySettings()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            return connection.Table<DistNotifySettingsDB>().ToList();
        }

        public void UpdateDistNotifySettings(DistNotifySettingsDB notifySettingsDB)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.Update(notifySettingsDB);
        }

        public void UpdateSchoolList(List<SchoolDetailsDB> schoolDetailsDBs)
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.UpdateAll(schoolDetailsDBs, true);
        }

        public void DeleteAllDistNotifySettings()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(instance.DbPath);
            }
            connection.DeleteAll<DistNotifySettingsDB>();
        }

        #endregion
    }
}
