/*
 * Students as list items and details that share one item type, with a total count. Each item has
 * first, last and full names and photo bytes.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StudentByGradeResponse
    {
        public int TotalCount { get; set; }
        public List<StudentListItem> StudentListItems { get; set; }
        public List<StudentListItem> StudentDetails { get; set; }
    }
    public class StudentListItem
    {
        public int StudentId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Photo is a byte array, which Newtonsoft.Json writes as a base64 string.
        /// </summary>
        public byte[] Photo { get; set; }
    }
}
