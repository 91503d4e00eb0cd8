/*
 * User settings with a name format, an inactive flag and selectable grade levels.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class UserAppSettingDetails
    {
        public string NameFormat { get; set; }

        public List<GradeLevel> GradeLevels { get; set; }

        public bool IncludeInactive { get; set; }
    }

    public class GradeLevel
    {
        public bool IsSelected { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Prefixes the name, so "5" gives "Grade 5".
        /// </summary>
        public string NameWithGrade()
        {
            return "Grade " + Name;
        }

        /// <summary>
        /// Copies all three fields into a new object, so toggling IsSelected on the copy leaves the
        /// original as is.
        /// </summary>
        public GradeLevel Clone()
        {
            return new GradeLevel()
            {
                Id = Id,
                Name = Name,
                IsSelected = IsSelected
            };
        }

    }
}
