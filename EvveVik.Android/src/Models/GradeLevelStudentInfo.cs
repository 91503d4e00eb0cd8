/*
 * Holds a grade name, a student name and a Selected string in a Java.Lang.Object subclass.
 */
using Java.Lang;

namespace EvveVik.Android.Models
{
    public class GradeLevelStudentInfo:Object
    {
        public string GradeName { get; set; }

        public string StudentName { get; set; }

        public string Selected { get; set; }
        
    }
}
