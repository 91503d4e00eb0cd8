/*
 * Search result rows extending StudentBase with a view type defaulting to 1, a field value and
 * photo bytes, plus a separate photo lookup and a result wrapper with a total count.
 */
using System.Collections.Generic;
using EvveVik.Entity.Common;

namespace EvveVik.Entity
{
    public class StudentResultResponse : StudentBase
    {
        public int ViewType { get; set; } = 1;
        public string FieldValue { get; set; }
        public byte[] Photo { get; set; }
    }

    public class StudentPhotoResponse
    {
        public int Id { get; set; }
        public string Image { get; set; }
    }

    public class QuickSearchResponse
    {
        public int TotalCount { get; set; }
        public List<StudentResultResponse> SearchList { get; set; }
    }
}
