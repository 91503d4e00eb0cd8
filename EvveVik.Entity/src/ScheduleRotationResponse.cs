/*
 * Schedule settings: rotations and course lengths as selectable id/name items, plus the saved
 * selection of rotation ids and one course length id.
 */
using System.Collections.Generic;

namespace EvveVik.Entity
{
    public class ScheduleSettingsResponse
    {
        public List<ScheduleRotationDto> ScheduleRotations { get; set; }
        public List<ScheduleRotationDto> CourseLengthNames { get; set; }
        public ScheduleSettingSelectionDto ScheduleSettingSelection { get; set; }
    }

    public class ScheduleRotationDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// ScheduleDays reuses the same type, so a rotation can hold its days as nested items.
        /// </summary>
        public List<ScheduleRotationDto> ScheduleDays { get; set; }
    }

    public class ScheduleSettingSelectionDto
    {
        public List<int> SelectedRotations { get; set; }
        public int CourseLengthId { get; set; }
    }
}
