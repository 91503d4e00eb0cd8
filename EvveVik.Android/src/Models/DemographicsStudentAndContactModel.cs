/*
 * Holds one field's id, name, value and type as strings, plus a list of
 * DemographicsStudentInfoModel child items.
 */
using System.Collections.Generic;
using EvveVik.Entity;
using Android.Text;

namespace EvveVik.Android.Models
{
    public class DemographicsStudentAndContactModel
    {
        public string FieldId { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string FieldType { get; set; }

        public List<DemographicsStudentInfoModel> ChildItem { get; set; }

    }
}
