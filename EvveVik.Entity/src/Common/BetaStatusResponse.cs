/*
 * Holds a status flag with a message, a fixed list of four grade sort choices, and the row type
 * that list uses; an int extension maps a sort id back to its label.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvveVik.Entity.Common
{
    public class BetaStatusResponse
    {
        public bool Status { get; set; }
        public string Message { get; set; }
    }

    public static class EntityUtils {
        public static List<NameAndStringWithProgress> GetGradeSortOption() {
            return new List<NameAndStringWithProgress> {
                new NameAndStringWithProgress{FieldId = 1, Field = "Course/Section Number - Ascending",Count = "" },
                new NameAndStringWithProgress{FieldId = 2, Field = "Course/Section Number - Descending",Count = "" },
                new NameAndStringWithProgress{FieldId = 3, Field = "Course Name - Ascending",Count = "" },
                new NameAndStringWithProgress{FieldId = 4, Field = "Course Name - Descending",Count = "" },
            };
        }
        /// <summary>
        /// Rebuilds the option list on every call and returns the label whose FieldId matches, so 3
        /// gives "Course Name - Ascending"; an id outside 1 to 4 yields null.
        /// </summary>
        public static string GetSelectedGradeSort(this int id) {
            return GetGradeSortOption().FirstOrDefault(x => x.FieldId == id)?.Field;
        }

    }

    public class NameAndStringWithProgress
    {
        public int FieldId { get; set; }
        public string Field { get; set; }
        public string Count { get; set; }
        public bool IsShowProgress { get; set; } = true;
    }
}
