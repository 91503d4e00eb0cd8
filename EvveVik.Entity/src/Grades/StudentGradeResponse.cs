/*
 * Grade data for a student's courses and sections: marking period grades, skill grades, comments
 * and per-section attendance counts. Helpers turn missing values into display defaults, build a
 * markup string from the comments, and pad the marking period list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvveVik.Entity.Grades
{
	public class CourseGrade
	{
		public string CourseNarrative { get; set; }
		public List<MPGrade> MpGrades { get; set; }
		public List<SectionAttendance> SectionAttendance { get; set; }
		public List<Comment> Comments { get; set; }
	}

	public class SectionAttendance {
		public string AttendanceCodeDescription { get; set; }
		public double? Count { get; set; }

		/// <summary>
		/// A null Count gives "0"; otherwise the double is formatted in the current culture, so 3
		/// gives "3" and 2.5 gives "2.5" under en-US.
		/// </summary>
		public string GetCount()
        {
            if (Count.HasValue) {
				return Count.ToString();
            }
			return "0";
		}
	}

	public class MPDetailResponse
	{
		public int MpId { get; set; }

		public List<SkillGrade> SkillGrades { get; set; }

		public string Narratives { get; set; }
	}


	public class SkillGrade {

		/// <summary>
		/// Skill Name
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Skill Grade
		/// </summary>
		public string Grade { get; set; }

		public string GetGrade()
        {
            if (!string.IsNullOrEmpty(Grade)) {
				return Grade;
            }
			return "";

        }
	}


	public class StudentGrade {

		public int SectionId { get; set; }
		public string SectionName { get; set; }

        public string Course { get; set; }

		public string TeacherName { get; set; }

		public List<Comment> Comments { get; set; }

		public List<MPGrade> MPGrades { get; set; }

		/// <summary>
		/// Each comment becomes "&lt;b&gt;Name&lt;/b&gt; Value&lt;br/&gt;" in list order; a null or
		/// empty Comments list gives an empty string.
		/// </summary>
		public string GetFullCommentString() {

			StringBuilder sb = new StringBuilder();
			if (Comments != null && Comments.Count > 0) {
				foreach (var item in Comments) {
					sb.Append("<b>");
					sb.Append(item.Name);
					sb.Append("</b>");

					sb.Append(" ");
					sb.Append(item.Value);
					sb.Append("<br/>");
				}
			}
			return sb.ToString();
        }

		/// <summary>
		/// Guarantees at least two entries and changes MPGrades itself: null or empty becomes two
		/// blank MPGrade objects, and a one-item list gets one blank appended. Longer lists are
		/// returned untouched.
		/// </summary>
		public List<MPGrade> GetMPGrades() {
			if (MPGrades != null && MPGrades.Count > 0) {
				if (MPGrades.ElementAtOrDefault(1) == null) {
					MPGrades.Add(new MPGrade());
				} 
            } 
			else {
				MPGrades = new List<MPGrade> { new MPGrade(), new MPGrade() };
			}

			return MPGrades;
        }

	}

	public class Comment
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}

	public class MPGrade
	{
		/// <summary>
		/// Grade
		/// </summary>
		public string Grade { get; set; }

		/// <summary>
		///  Grading Marking Period Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Grading Marking Period ID
		/// </summary>
		public int Id { get; set; }

		/// <summary>
        /// Highlighted in summary
		/// </summary>
		public bool IsSelected { get; set; }

		/// <summary>
		/// A null or empty grade becomes an empty string.
		/// </summary>
		public string GetGrade()
        {
            if (!string.IsNullOrEmpty(Grade)) {
				return Grade;
            }
			return "";
        }

		/// <summary>
		/// A blank name shows as "--", so the blank periods padded in by GetMPGrades read as
		/// placeholders.
		/// </summary>
		public string GetName() {
			if (!string.IsNullOrEmpty(Name)) {
				return Name;
			}
			return "--";
		}

	}

	/// <summary>
	/// Pairs a user guid with a wrapped IdList string.
	/// </summary>
	public class StudentListByIds
	{
		public string UserGuid { get; set; }

		public StudentIds Ids { get; set; }
	}
	public class StudentIds
	{
		public string IdList { get; set; }
	}
}
