/*
 * Grade settings: the list of marking periods and the saved selection of two grade values, several
 * comment values and a course order.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class GradeSettingResponse
    {
        public MarkingPeriodSelection MarkingPeriodSelection { get; set; }
        public List<GradeMarkingPeroid> MarkingPeriods { get; set; }
    }
    /// <summary>
    /// A marking period has two numeric ids, three string labels named by length and a type.
    /// </summary>
    public class GradeMarkingPeroid
    {
        public int MpId { get; set; }
        public int ApMarkingPeriodId { get; set; }
        public string Char25 { get; set; }
        public string Char5 { get; set; }
        public string Char3 { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// IsSelected is not serialized, so it never travels through JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected { get; set; }
    }

    public class MarkingPeriodSelection
    {
        public int Grade1Selection { get; set; }
        public int Grade2Selection { get; set; }
        /// <summary>
        /// CommentSelection holds many ints, while the two grade selections hold one each.
        /// </summary>
        public List<int> CommentSelection { get; set; }
        public int CourseOrder { get; set; }
    }
}
