/*
 * Staff rows in three layers: a base with id and names, a photo layer with an ApId and image
 * bytes, and a layer with a selection flag, teacher row id and view type that can copy itself.
 */
namespace EvveVik.Entity.Common
{
    public class StaffBase
    {
        public int StaffId { get; set; }
        public string FullName { get; set; }
        public string StaffName { get; set; }
        public string Initials { get; set; }

        /// <summary>
        /// Prefers FullName and falls back to StaffName when FullName is null or empty; the result
        /// is null if both are missing.
        /// </summary>
        public string GetStaffFullName()
        {
            if (string.IsNullOrEmpty(FullName)) {
                return StaffName;
            }
            return FullName;
        }
    }

    public class StaffWithPhoto : StaffBase
    {
        public string ApId { get; set; }
        public byte[] Photo { get; set; }
    }

    public class StaffWithSelection : StaffWithPhoto
    {
        public bool IsSelected { get; set; }
        public int IncidentTeacherId { get; set; }

        public int ViewType { get; set; } = 1;
        public StaffWithSelection()
        {

        }

        public StaffWithSelection(
            int staffID,
            string name,
            string initials,
            byte[] photo,
            bool isSelected,
            string apId = ""
            )
        {
            StaffId = staffID;
            FullName = name;
            Initials = initials;
            Photo = photo;
            IsSelected = isSelected;
            ApId = apId;
        }

        /// <summary>
        /// The copy shares the same Photo array, and it leaves StaffName and IncidentTeacherId
        /// unset and ViewType at its default of 1.
        /// </summary>
        public StaffWithSelection Clone()
        {
            return new StaffWithSelection()
            {
                StaffId = StaffId,
                FullName = FullName,
                Initials = Initials,
                Photo = Photo,
                IsSelected = IsSelected,
                ApId = ApId
            };
        }
    }
}
