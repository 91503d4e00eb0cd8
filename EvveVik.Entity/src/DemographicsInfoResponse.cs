/*
 * Shapes for student demographics: selectable field descriptors, a student's name with emergency
 * contacts and named typed values, counts of total and selected student fields, contact fields and
 * relationships, and a string-only field row.
 */
using System;
using System.Collections.Generic;
using EvveVik.Entity.Common;

namespace EvveVik.Entity
{
    /// <summary>
    /// DemoFieldRequest and StudentDemoFieldResponse carry the same three members: a field id, its
    /// name and whether it is selected.
    /// </summary>
    public class DemoFieldRequest
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public bool IsSelected { get; set; }
    }

    public class StudentDemoFieldResponse
    {
        public int FieldId { get; set; }
        public string FieldName { get; set; }
        public bool IsSelected { get; set; }
    }

    public class StudentDemoBasicInfoResponse
    {
        /// <summary>
        /// Name reuses StudentBase, so its GetFullName and GetIntials rules apply to the student
        /// and to each emergency contact.
        /// </summary>
        public StudentBase Name { get; set; }
        public List<StudentDemoEmergencyInfo> EmergencyContacts { get; set; }
        public List<StudentDemoBasicInfo> Demographics { get; set; }
    }

    public class StudentDemoEmergencyInfo
    {
        public StudentBase Contact { get; set; }
        public string Relationship { get; set; }
    }

    /// <summary>
    /// One demographic row: Type is a string label kept next to the Value, both as text.
    /// </summary>
    public class StudentDemoBasicInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Each part pairs a total count with the count currently selected.
    /// </summary>
    public class DemoSettingsCountResponse
    {
        public StudentDemographicSetting StudentDemographicSetting { get; set; }
        public ContactDemographicSetting ContactDemographicSetting { get; set; }
        public RelationshipSetting RelationshipSetting { get; set; }

    }

    public class StudentDemographicSetting
    {
        public int DemographicFields { get; set; }
        public int SelectedDemographicFields { get; set; }

    }

    public class ContactDemographicSetting
    {
        public int ContactFields { get; set; }
        public int SelectedContactFields { get; set; }

    }

    public class RelationshipSetting
    {
        public int Relationships { get; set; }
        public int SelectedRelationships { get; set; }

    }

    public class DemographicsStudentInfoModel
    {
        /// <summary>
        /// Unlike the other field types here, FieldId is a string.
        /// </summary>
        public string FieldId { get; set; }
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string FieldType { get; set; }
    }
}
