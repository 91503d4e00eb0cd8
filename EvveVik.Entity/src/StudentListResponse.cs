/*
 * A grade level's id, name and student total with the students in it, each reduced to an id and a
 * name.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StudentListResponse
    {
        public int GradeLevlelId { get; set; }
        public string GradeLevelName { get; set; }
        public int TotalStudentsInGrade { get; set; }
        public List<Student> Students { get; set; }
    }

    public class Student
    {
        public int StudentId { get; set; }
        public string StudentName { get; set; }
    }
}
