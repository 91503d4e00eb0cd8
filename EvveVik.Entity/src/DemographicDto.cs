/*
 * Demographic entries with an id, name, type and value, and a tree-shaped field model whose items
 * can nest child items.
 */
namespace EvveVik.Entity
{
    public class DemographicDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
    }
    public class DemoStudentAndContactModel
    {
        public string FieldId { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string FieldType { get; set; }
        /// <summary>
        /// The list holds the same type, so fields can nest to any depth.
        /// </summary>
        public System.Collections.Generic.List<DemoStudentAndContactModel> ChildItem { get; set; }
    }
}
