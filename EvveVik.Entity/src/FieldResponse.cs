/*
 * Describes one field by number, name, type and derived format; selection and sort state are kept
 * out of JSON.
 */
using Newtonsoft.Json;

namespace EvveVik.Entity
{
    public class FieldResponse
    {
        public int FieldNo { get; set; }

        public string FieldName { get; set; }

        public string FieldType { get; set; }

        public string DerivedFormat { get; set; }

        [JsonIgnore]
        public bool IsSelected { get; set; }

        [JsonIgnore]
        public int SortNumber { get; set; }

        /// <summary>
        /// Returns a new instance with the same values, but SortNumber is not copied and stays 0 in
        /// the copy.
        /// </summary>
        public FieldResponse Clone()
        {

            return new FieldResponse()
            {
                FieldNo = this.FieldNo,
                FieldName = this.FieldName,
                FieldType = this.FieldType,
                DerivedFormat = this.DerivedFormat,
                IsSelected = this.IsSelected
            };
        }
    }


}
