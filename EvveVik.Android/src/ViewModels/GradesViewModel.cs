/*
 * Backs the grades screens: it forwards GPA, grade list, course grade and marking period detail
 * requests to the student service and holds the fetched results for the screens. GetAdjustList,
 * GetSimpleList and GetCreditList split StudentGPAList by position. They therefore depend on the
 * GPA items arriving in a fixed order with at least seven entries. GetMPDetailParcebleList wraps
 * marking period grades as IParcelable for passing them on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Lifecycle;
using EvveVik.Android.Common;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Entity.Grades;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;

namespace EvveVik.Android.ViewModels
{
    public class GradesViewModel : AndroidViewModel
    {
        readonly IStudent studentFacade;
        public List<StudentGPAItem> StudentGPAList { get; set; }
        public CourseGrade CourseGrade { get; set; }
        public StudentGrade StudentGrade { get; set; }
        public List<MPGrade> MPGrades { get; set; }
       
        public GradesViewModel(Application application) : base(application)
        {
            var _studentfacadeFactory = StudentFactory.GetInstance;
            studentFacade = _studentfacadeFactory.CreateSearchInstance(StudentTypeEnum.EVVEVIK);
        }

        public async Task<BaseEntity<StudentGpaResponse>> GetStudentGPA(string schoolCode, int studentId)
        {
            return await studentFacade.GetStudentGPA(schoolCode, studentId);
        }

        public async Task<BaseEntity<List<StudentGrade>>> GetGrades(string schoolCode, string userGuid, int studentId)
        {
            return await studentFacade.GetGrades(schoolCode, userGuid, studentId);
        }

        /// <summary>
        /// Unlike GetGrades, the course and marking period detail calls take no user GUID.
        /// </summary>
        public async Task<BaseEntity<CourseGrade>> GetCourseGrades(string schoolCode, int studentId, int sectionId)
        {
            return await studentFacade.GetCourseGrades(schoolCode, studentId, sectionId);
        }

        public async Task<BaseEntity<MPDetailResponse>> GetMPDetails(string schoolCode, int studentId, int sectionId, int mpId)
        {
            return await studentFacade.GetMPDetails(schoolCode, studentId, sectionId, mpId);
        }

        public List<IParcelable> GetMPDetailParcebleList(List<MPGrade> list)
        {
            var parcelables = new List<IParcelable>();
            foreach (var mpGrade in list)
            {
                parcelables.Add(new MPGradeParceble()
                {
                    MPGrade = mpGrade
                });
            }
            return parcelables;
        }

        /// <summary>
        /// Takes positions 0 to 2. A null StudentGPAList, or one with fewer than three items,
        /// throws. Across the three split methods, positions 0 to 6 are used; any item after
        /// position 6 is in none of the returned lists.
        /// </summary>
        public List<StudentGPAItem> GetAdjustList()
        {
            var adjustlist = new List<StudentGPAItem>();
            adjustlist.Add(StudentGPAList[0]);
            adjustlist.Add(StudentGPAList[1]);
            adjustlist.Add(StudentGPAList[2]);
            return adjustlist;
        }

        /// <summary>
        /// Takes positions 3 to 5, directly after the items GetAdjustList returns.
        /// </summary>
        public List<StudentGPAItem> GetSimpleList()
        {
            var simpleList = new List<StudentGPAItem>();
            simpleList.Add(StudentGPAList[3]);
            simpleList.Add(StudentGPAList[4]);
            simpleList.Add(StudentGPAList[5]);
            return simpleList;
        }

        /// <summary>
        /// Takes only position 6, so this call needs StudentGPAList to hold at least seven items.
        /// </summary>
        public List<StudentGPAItem> GetCreditList()
        {
            var creditList = new List<StudentGPAItem>();
            creditList.Add(StudentGPAList[6]);
            return creditList;
        }
    }
}
