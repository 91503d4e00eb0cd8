/*
 * Schedule days, each with a list of periods; a period keeps text fields and splits its time
 * string into start and end parts.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvveVik.Entity
{

    public class StudentSchedule
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
        public bool IsCurrentDay { get; set; }
        public List<SchedulePeriod> SchedulePeriods { get; set; }
    }

    public class SchedulePeriod
    {
        public SchedulePeriod()
        {
            CourseName = "";
            TeacherName = "";
            Room = "";

        }

        /// <summary>
        /// NullValueHandling.Ignore makes Json.NET skip a null value, so on reading the
        /// empty-string default set above stays in place, and on writing a null is left out.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string CourseName { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string TeacherName { get; set; }
        
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Room { get; set; } = "";
        public string PeriodNumber { get; set; }

        public string PeriodTime { get; set; } = "";
        public bool IsConflict { get; set; }


        public string Block { get; set; }


        /// <summary>
        /// Empty or null Room is returned unchanged; otherwise "12" gives "Room 12".
        /// </summary>
        public string GetRoomName()
        {
            if (string.IsNullOrEmpty(Room))
                return Room;
            return "Room " + Room;
        }

        /// <summary>
        /// Splits on '-' with no trimming, so "08:00-08:45" gives "08:00" here and "08:45" from
        /// GetPeriodEnd; a time without '-' makes GetPeriodEnd throw IndexOutOfRangeException.
        /// </summary>
        public string GetPeriodStart()
        {
            if (!string.IsNullOrEmpty(PeriodTime))
                return PeriodTime.Split('-')[0];
            return "";
        }
        public string GetPeriodEnd()
        {
            if (!string.IsNullOrEmpty(PeriodTime))
                return PeriodTime.Split('-')[1];
            return "";
        }


        /// <summary>
        /// Splits the start on ':', so "08:00" gives ["08", "00"]; an empty start gives one empty
        /// element.
        /// </summary>
        public string[] GetPeriodStartByTime()
        {
            return GetPeriodStart().Split(':');
        }

        public string[] GetPeriodEndByTime()
        {
            return GetPeriodEnd().Split(':');
        }

    }
}
