using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    /// <summary>
    /// One grade section in a student picker, holding paging counters and selection state together
    /// with the students loaded so far.
    /// </summary>
    public class StudentsByGradeLevel
    {

        /// <summary>
        /// Grade ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Page Index
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// Page Size
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Display name of the grade, shown as the section header.
        /// </summary>
        public string GradeName { get; set; }

        /// <summary>
        /// IsExpanded
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// IsAllSelected
        /// </summary>
        public bool IsAllSelected { get; set; }

        /// <summary>
        /// NoStudentsInGrade
        /// </summary>
        public bool NoStudentsInGrade { get; set; }

        /// <summary>
        /// GradeSelectionState
        /// </summary>
        public int GradeSelectionState { get; set; }

        /// <summary>
        /// SelectedCount
        /// </summary>
        public int SelectedCount { get; set; }

        /// <summary>
        /// TotalRowCount
        /// </summary>
        public int TotalRowCount { get; set; }

        /// <summary>
        /// RowCountForStudentList
        /// </summary>
        public int RowCountForStudentList { get; set; }

        /// <summary>
        /// StudentDetails
        /// </summary>
        public List<StudentDetails> StudentDetails { get; set; }
    }
}
