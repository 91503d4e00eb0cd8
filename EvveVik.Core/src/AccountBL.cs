using EvveVik.Entity;
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Core
{
    /// <summary>
    /// Business rules for a user's school logins: colour tagging, ordering, syncing the stored list
    /// with the server list, and grade selections.
    /// </summary>
    public class AccountBL
    {
        #region Public Methods

        /// <summary>
        /// Adds colors to each RS4UserGuid.
        /// Sorts the school list to show authenticated school in the beginning of the list.
        /// </summary>
        /// <param name="schoolDetails"></param>
        /// <returns></returns>
        public List<APUserSchool> SortSchoolListByRS4WithColors(List<EvveVikUserSchoolDto> schoolDetails)
        {
            // Remove duplicates to iterate each RS4 ID to add a color
            var schoolListTemp = schoolDetails.GroupBy(d => d.RS4Guid).Select(e => e.First()).ToList();
            // Five colours are used in turn, so the sixth distinct RS4 ID gets the first colour
            // again.
            var colors = new List<string>()
            {
                "#FF8989", "#FFF189", "#33DE61", "#687FFD", "#F189FF"
            };
            var schoolDetailDb = new Dictionary<string, string>();

            // Example: with seven distinct IDs, indexes 5 and 6 take colours[0] and colours[1].
            for (var i = 0; i < schoolListTemp.Count; i++)
            {
                // Each RS4Guid appears once in schoolListTemp, so Add never meets a duplicate key.
                // A null RS4Guid would make Add throw.
                schoolDetailDb.Add(schoolListTemp[i].RS4Guid, colors[i % 5]);
            }
            var SortList = new List<APUserSchool>();

            // Sort the list based on IsAuthenticated. IsAuthenticated schools will be at the top of the list.
            foreach (var d in schoolDetails.GroupBy(sd => new { sd.RS4Guid, sd.IsAuthenticated }))
            {
                // Grouping only keeps rows with the same RS4Guid and authentication state next to
                // each other. Every input row is still copied over.
                foreach (var q in d)
                {
                    SortList.Add(new APUserSchool(q.UserGuid, q.SchoolCode, q.SchoolName,
                        q.ApUserName, q.IsAuthenticated, q.RS4Guid, q.AuthToken,
                        q.ExpiresOn, schoolDetailDb[q.RS4Guid], q.DistrictCode));
                }
            }
            // OrderBy is a stable sort, so authenticated schools come first and each part keeps
            // its grouped order.
            SortList = SortList.OrderBy(x => x.IsAuthenticated ? 0 : 1).ToList();
            return SortList;
        }

        /// <summary>
        /// Compares the school code for request along with Authentication status for school list stored in Local Database
        /// </summary>
        /// <param name="schoolDetailsDB"></param>
        /// <param name="schoolDetails"></param>
        /// <returns></returns>
        public List<EvveVikUserSchoolDto> AuthorizeSchoolsInTable(List<EvveVikUserSchoolDto> schoolDetailsDB, List<EvveVikUserSchoolDto> schoolDetails)
        {
            for (var i = 0; i < schoolDetailsDB.Count; i++)
            {
                // Schools are matched by SchoolCode only. A flag is only set to true here and
                // never cleared, and the stored list is changed in place.
                if (schoolDetails.Any(x => x.SchoolCode == schoolDetailsDB[i].SchoolCode))
                {
                    schoolDetailsDB[i].IsAuthenticated = true;
                }
            }
            return schoolDetailsDB;
        }

        /// <summary>
        /// Update local DB with list received from Api
        /// </summary>
        /// <param name="schoolDetailsDB"></param>
        /// <param name="schoolDetails"></param>
        /// <returns></returns>
        public List<EvveVikUserSchoolDto> RefreshLocalDBSchoolList(List<EvveVikUserSchoolDto> schoolDetailsDB, List<EvveVikUserSchoolDto> schoolDetails)
        {
            foreach(EvveVikUserSchoolDto item in schoolDetails)
            {
                // Only school codes not already stored are added. Existing entries keep their
                // stored fields.
                if (!schoolDetailsDB.Any(x => x.SchoolCode == item.SchoolCode))
                {
                    EvveVikUserSchoolDto oldItem = schoolDetailsDB.FirstOrDefault(x => x.RS4Guid == item.RS4Guid);
                    // A new code that shares an RS4Guid with a stored login takes over that
                    // login's authentication state.
                    if(oldItem?.SchoolCode!=null)
                    {
                        item.IsAuthenticated = oldItem.IsAuthenticated;
                    }
                    schoolDetailsDB.Add(item);
                }
            }
            // After adding, any stored school whose code is not in the server list is dropped, so
            // the result ends up holding the server's codes.
            var removeSchoolList = schoolDetails.Select(k => k.SchoolCode).ToList<string>();
            schoolDetailsDB.RemoveAll(s => !removeSchoolList.Contains(s.SchoolCode));
            return schoolDetailsDB;            
        }

        /// <summary>
        /// Return if any of the user school credentials have DistrictCode
        /// </summary>
        /// <param name="schoolDetailsDB"></param>
        /// <returns></returns>
        public bool CheckDistNotifyTabPermsn(List<EvveVikUserSchoolDto> schoolDetailsDB)
        {
            foreach (var evveVikUserSchoolDto in schoolDetailsDB)
            {
                // The second test already covers the first. A district code made only of spaces
                // does not count.
                if ((!string.IsNullOrEmpty(evveVikUserSchoolDto.DistrictCode)) ||
                    (!string.IsNullOrWhiteSpace(evveVikUserSchoolDto.DistrictCode)))
                {
                    return true;
                };
            }
            return false;
        }

        /// <summary>
        /// For push notification, get grade list from App Setting
        /// </summary>
        /// <returns></returns>
        public List<GradeLevelResponse> GetGradeFromUserAppSetting(UserAppSettingDetails userAppSetting)
        {
            var gradeResponse = new List<GradeLevelResponse>();
            // Only selected grades are returned, in stored order. An empty selection gives an
            // empty list.
            foreach (var grade in userAppSetting.GradeLevels.Where(x=>x.IsSelected).ToList())
            {
                gradeResponse.Add(new GradeLevelResponse { ID = grade.Id, Name = grade.Name });
            }
            return gradeResponse;
        }

        #endregion
    }
}
