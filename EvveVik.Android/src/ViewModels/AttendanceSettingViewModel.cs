/*
 * Loads and saves date-range settings for student attendance, staff attendance or incidents. An
 * integer type, compared with DailyAttendanceSettingEnum values, chooses the backend call.
 * GetSettings only returns the response. UpdateAttendaceSetting sends whatever is held in the
 * settable AttendanceSettingsResponse property, so that property must be filled before saving.
 * GetAttendanceSettingOptions separately builds the fixed list of range choices, which can be kept
 * in AttendanceSettingOptions.
 */
using EvveVik.Android.Models;
using EvveVik.Entity;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Lifecycle;
using System.Collections.Generic;
using System.Threading.Tasks;
using static EvveVik.Android.Constant;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class AttendanceSettingViewModel : AndroidViewModel
    {
        private readonly IStudent studentFacade;
        private readonly IStaff staffFacade;
        public List<AttendanceDateRangeSelection> AttendanceSettingOptions { get; set; }
        /// <summary>
        /// This is the body that UpdateAttendaceSetting sends. Nothing in this class assigns it, so
        /// it stays null until it is set from outside.
        /// </summary>
        public AttendanceSettingsResponse AttendanceSettingsResponse { get; set; }

        public AttendanceSettingViewModel(global::Android.App.Application application) : base(application)
        {
            studentFacade = StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Revere);
            staffFacade = StaffFactory.GetInstance.CreateSearchInstance(StaffTypeEnum.Revere);

        }

        /// <summary>
        /// The type selects the facade. Student goes to the student attendance call, Incident to
        /// the student discipline call, and Staff to the staff facade.
        /// </summary>
        public async Task<BaseEntity<AttendanceSettingsResponse>> GetSettings(string schoolCode, string userGuid, int type)
        {
            switch (type)
            {
                case (int)DailyAttendanceSettingEnum.Student:
                    return await studentFacade.GetStudentAttendaceSetting(schoolCode, userGuid);
                case (int)DailyAttendanceSettingEnum.Staff:
                    return await staffFacade.GetStaffAttendanceSetting(schoolCode, userGuid);
                case (int)DailyAttendanceSettingEnum.Incident:
                    return await studentFacade.GetDisciplineSetting(schoolCode, userGuid);
                // Any value that matches none of the three cases, such as an unknown type, reads
                // staff attendance settings.
                default:
                    return await staffFacade.GetStaffAttendanceSetting(schoolCode, userGuid);
            }
        }

        /// <summary>
        /// This routes by the same rules as GetSettings, so save with the same type the settings
        /// were loaded with. The request body is the AttendanceSettingsResponse property, not a
        /// parameter.
        /// </summary>
        public async Task<BaseEntity<string>> UpdateAttendaceSetting(string schoolCode, string userGuid, int type)
        {
            switch (type)
            {
                case (int)DailyAttendanceSettingEnum.Student:
                    return await studentFacade.UpdateStudentAttendaceSetting(schoolCode, userGuid, AttendanceSettingsResponse);
                case (int)DailyAttendanceSettingEnum.Staff:
                    return await staffFacade.UpdateStaffAttendanceSetting(schoolCode, userGuid, AttendanceSettingsResponse);
                case (int)DailyAttendanceSettingEnum.Incident:
                    return await studentFacade.UpdateDisciplineSetting(schoolCode, userGuid, AttendanceSettingsResponse);
                // An unmatched type saves through the staff call, mirroring the default branch in
                // GetSettings.
                default:
                    return await staffFacade.UpdateStaffAttendanceSetting(schoolCode, userGuid, AttendanceSettingsResponse);
            }

        }

        /// <summary>
        /// This is static and builds a new list on every call, so changing IsChecked on one
        /// caller's items never touches another's. Every option starts unchecked and visible. Field
        /// holds readable text, and APIKey holds a separate key string.
        /// </summary>
        public static List<AttendanceDateRangeSelection> GetAttendanceSettingOptions(int type)
        {
            if (type == (int)DailyAttendanceSettingEnum.Incident)
            {
                // Incidents get five choices that reach back up to twelve months, ending with the
                // PickRange entry.
                return new List<AttendanceDateRangeSelection>
                {
                    new AttendanceDateRangeSelection
                    {
                        Field = "Current Month",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "CurrentMonth"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Last 3 months",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "Last3Months"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Last 6 months",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "Last6Months"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Last 12 months",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "Last12Months"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Pick a Range",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "PickRange"
                    }
                };
            }
            else
            {
                // Every other type also gets five choices. They start with the current year under
                // the key AcademicYear, reach back at most three months, and also end with
                // PickRange.
                return new List<AttendanceDateRangeSelection>
                {
                    new AttendanceDateRangeSelection
                    {
                    Field = "Current Year",
                    IsChecked = false,
                    IsVisible = true,
                    APIKey = "AcademicYear"
                    },
                    new AttendanceDateRangeSelection
                    {
                    Field = "Current Month",
                    IsChecked = false,
                    IsVisible = true,
                    APIKey = "CurrentMonth"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Last 2 Months",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "Last2Months"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Last 3 Months",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "Last3Months"
                    },
                    new AttendanceDateRangeSelection
                    {
                        Field = "Pick a Range",
                        IsChecked = false,
                        IsVisible = true,
                        APIKey = "PickRange"
                    }
                };
            }
        }
    }
}
