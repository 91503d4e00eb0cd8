/*
 * Turns a GPA response of seven numbers into labelled text rows. StudentGpa keeps the response and
 * builds its list once in the constructor, so later changes to the response are not reflected.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StudentGpaResponse
    {
        public double AdjustedQualityPoints { get; set; }
        public double SimpleQualityPoints { get; set; }

        public double AdjustedWeight { get; set; }
        public double SimpleWeight { get; set; }

        public double AdjustedGpa { get; set; }
        public double SimpleGpa { get; set; }

        public double Credits { get; set; }
    }


    public class StudentGpa
    {
        readonly StudentGpaResponse StudentGPAResponse;
        public List<StudentGPAItem> StudentGPAList { get; set; }
        /// <summary>
        /// A null response makes the list build throw NullReferenceException.
        /// </summary>
        public StudentGpa(StudentGpaResponse _studentGPAResponse)
        {
            StudentGPAResponse = _studentGPAResponse;
            PrepareStudentGPAList();
        }

        /// <summary>
        /// Rows come in a fixed order, the three adjusted values, the three simple values, then
        /// credits, each formatted with two decimals, so 3.456 gives "3.46" and 4 gives "4.00".
        /// </summary>
        private void PrepareStudentGPAList()
        {
            StudentGPAList = new List<StudentGPAItem>() {
                new StudentGPAItem("Adjusted Quality Points", StudentGPAResponse.AdjustedQualityPoints.ToString("0.00")),
                new StudentGPAItem("Adjusted Weight", StudentGPAResponse.AdjustedWeight.ToString("0.00")),
                new StudentGPAItem("Adjusted GPA", StudentGPAResponse.AdjustedGpa.ToString("0.00")),
                new StudentGPAItem("Simple Quality Points", StudentGPAResponse.SimpleQualityPoints.ToString("0.00")),
                new StudentGPAItem("Simple Weight", StudentGPAResponse.SimpleWeight.ToString("0.00")),
                new StudentGPAItem("Simple GPA", StudentGPAResponse.SimpleGpa.ToString("0.00")),
                new StudentGPAItem("Credits", StudentGPAResponse.Credits.ToString("0.00")),
            };
        }
    }

    /// <summary>
    /// A label and its preformatted value text; the parameterless constructor leaves both null.
    /// </summary>
    public class StudentGPAItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public StudentGPAItem()
        {
        }

        public StudentGPAItem(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
