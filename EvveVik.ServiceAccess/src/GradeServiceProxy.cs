using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;
using EvveVik.Entity.Grades;

namespace EvveVik.ServiceAccess
{
    /// <summary>
    /// Client of the grade service: GPA, course grades and marking period details.
    /// </summary>
    public class GradeServiceProxy
    {
        /// <summary>
        /// Becomes the api/{area} URL segment. Each method's own name, through CallerMemberName,
        /// becomes the next segment, so renaming a method changes the endpoint it calls.
        /// </summary>
        const string Area = "Grade";

        /// <summary>
        /// None of these names starts with a verb in ServiceClient's POST list, so all four go as
        /// GET with every argument in the query string.
        /// </summary>
        public Task<BaseEntity<StudentGpaResponse>> GetStudentGPA(string schoolCode, int studentId) => ServiceClient.Call<StudentGpaResponse>(Area, new { schoolCode, studentId });
        public Task<BaseEntity<List<StudentGrade>>> GetGrades(string schoolCode, string userGuid, int studentId) => ServiceClient.Call<List<StudentGrade>>(Area, new { schoolCode, userGuid, studentId });
        public Task<BaseEntity<CourseGrade>> GetCourseGrades(string schoolCode, int studentId, int sectionId) => ServiceClient.Call<CourseGrade>(Area, new { schoolCode, studentId, sectionId });
        public Task<BaseEntity<MPDetailResponse>> GetMPDetails(string schoolCode, int studentId, int sectionId, int mpId) => ServiceClient.Call<MPDetailResponse>(Area, new { schoolCode, studentId, sectionId, mpId });
    }
}
