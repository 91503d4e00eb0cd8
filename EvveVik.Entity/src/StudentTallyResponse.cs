/*
 * A total plus named groups, each with a count and a string of student ids; a group can nest more
 * groups of the same type under StudentTallyDetails.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class StudentTallyResponse
    {
        public int Total { get; set; }
        public List<StudentTallyGroup> StudentTallyGroup { get; set; }
    }
    public class StudentTallyGroup
    {
        public string StudentIds { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Count
        /// </summary>
        public int Count { get; set; }
        public List<StudentTallyGroup> StudentTallyDetails { get; set; }
    }
}
