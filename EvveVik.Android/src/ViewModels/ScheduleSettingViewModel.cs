/*
 * Backs the schedule settings screens for both students and staff, picking the student or the
 * staff facade by an isStudent flag. It keeps three public pieces of state, ScheduleRotations,
 * CourseLengthNames and ScheduleSettingSelection, which the fetch methods do not fill. Callers
 * assign them, and the count, selection and parcelable helpers then read them, so the state must
 * be set before those helpers run. UpdateStudentScheduleSetting sends whatever
 * ScheduleSettingSelection currently holds. The parcelable helpers wrap each DTO as an IParcelable
 * so it can be passed between Android components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Android.App;
using AndroidX.Lifecycle;
using System.Threading.Tasks;

namespace EvveVik.Android.ViewModels
{
    public class ScheduleSettingViewModel : AndroidViewModel
    {
        /// <summary>
        /// Kept so string resources can be read through its application context.
        /// </summary>
        private readonly Application application;
        private readonly IStudent studentFacade;
        private readonly IStaff staffFacade;
        public List<ScheduleRotationDto> ScheduleRotations { get; set; }
        public List<ScheduleRotationDto> CourseLengthNames { get; set; }
        public ScheduleSettingSelectionDto ScheduleSettingSelection { get; set; }

        public ScheduleSettingViewModel(Application _application)
          : base(_application)
        {
            application = _application;
            studentFacade = StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Standard);
            staffFacade = StaffFactory.GetInstance.CreateSearchInstance(StaffTypeEnum.Standard);
        }

        /// <summary>
        /// Two rows in a fixed order, academic rotation and then section, both starting with an
        /// empty Count.
        /// </summary>
        public List<NameAndStringWithProgress> GetScheduleSettingOption()
        {
            return new List<NameAndStringWithProgress> {
                new NameAndStringWithProgress{Field =application.ApplicationContext.Resources.GetString(Resource.String.academic_rotation),Count=""},
                new NameAndStringWithProgress{Field =application.ApplicationContext.Resources.GetString(Resource.String.section),Count=""}
            };
        }

        public async Task<BaseEntity<ScheduleSettingsResponse>> GetStudentScheduleSetting(string schoolCode, string userGuid, bool isStudent)
        {
            // Student and staff settings share the ScheduleSettingsResponse type, so the caller
            // handles both results the same way.
            if (isStudent)
                return await studentFacade.GetStudentScheduleSetting(schoolCode, userGuid);
            else
                return await staffFacade.GetStaffScheduleSetting(schoolCode, userGuid);
        }


        /// <summary>
        /// Calls neither facade: after a one-second delay it returns a successful response built in
        /// place, with two course lengths, two rotations, and a selection of course length 1 with
        /// rotations 1 and 2.
        /// </summary>
        public async Task<BaseEntity<ScheduleSettingsResponse>> GetStaffScheduleSetting()
        {
            await Task.Delay(1 * 1000);
            BaseEntity<ScheduleSettingsResponse> baseEntity = new BaseEntity<ScheduleSettingsResponse>
            {
                IsResponseSuccess = true,
                IsUnauthorized = false,
                ResponseMessage = ""
            };
            ScheduleSettingsResponse scheduleSettingsResponse = new ScheduleSettingsResponse
            {
                CourseLengthNames = new List<ScheduleRotationDto>
                {
                    new ScheduleRotationDto{Name = "QTR 1",Id=1},
                    new ScheduleRotationDto{Name = "QTR 2",Id=2}

                },
                ScheduleRotations = new List<ScheduleRotationDto>
                {
                    new ScheduleRotationDto{Name = "Rotation 1",Id=1},
                    new ScheduleRotationDto{Name = "Rotation 2",Id=2}
                },
                ScheduleSettingSelection = new ScheduleSettingSelectionDto
                {
                    CourseLengthId = 1,
                    SelectedRotations = new List<int> { 1, 2 }
                }
            };
            baseEntity.Response = scheduleSettingsResponse;
            return baseEntity;

        }


        public async Task<BaseEntity<string>> UpdateStudentScheduleSetting(string schoolCode, string userGuid, bool isStudent)
        {
            // Sends the current ScheduleSettingSelection, so it must be assigned before this call;
            // nothing here validates it.
            if (isStudent)
                return await studentFacade.UpdateStudentScheduleSetting(schoolCode, userGuid, ScheduleSettingSelection);
            else
                return await staffFacade.UpdateStaffScheduleSetting(schoolCode, userGuid, ScheduleSettingSelection);

        }

        public async Task<BaseEntity<List<StudentSchedule>>> GetStudentStaffSchedule(string schoolCode, string userGuid, int rotationId, int studentId, bool isStudent)
        {
            // Both branches use the student facade; only the type string passed to it differs,
            // student or staff.
            if (isStudent)
                return await studentFacade.GetStudentSchedule(schoolCode, userGuid, rotationId, studentId, "student");
            else
                return await studentFacade.GetStudentSchedule(schoolCode, userGuid, rotationId, studentId, "staff");
        }



        /// <summary>
        /// Counts the entries of ScheduleRotations whose Id appears in SelectedRotations, so
        /// selected ids with no matching rotation are ignored. Example: rotations 1, 2 and 3 with a
        /// selection of {1, 3, 7} yield "Total 2".
        /// </summary>
        public string GetSelectedRotationCount()
        {
            var s = new System.Text.StringBuilder();

            s.Append("Total");
            s.Append(" ");
            int selectedCount = 0;
            foreach (var item in ScheduleRotations)
            {
                if (ScheduleSettingSelection.SelectedRotations.Contains(item.Id))
                    selectedCount++;
            }
            s.Append(selectedCount);
            return s.ToString();
        }

        /// <summary>
        /// Keeps the order of ScheduleRotations rather than the selection order, and returns the
        /// same rotation objects, not copies; rotations 1, 2 and 3 with a selection of {3, 1} give
        /// rotation 1 and then rotation 3.
        /// </summary>
        public List<ScheduleRotationDto> GetAllSelectedRotation()
        {
            List<ScheduleRotationDto> scheduleRotationDtos = new List<ScheduleRotationDto>();
            foreach (var item in ScheduleRotations)
            {
                if (ScheduleSettingSelection.SelectedRotations.Contains(item.Id))
                    scheduleRotationDtos.Add(item);
            }
            return scheduleRotationDtos;
        }

        /// <summary>
        /// Precondition: a rotation with rotationId must exist, because FirstOrDefault returns null
        /// otherwise and reading ScheduleDays then throws a NullReferenceException.
        /// </summary>
        public List<ScheduleRotationDto> GetScheduleRotationDays(int rotationId)
        {
            return (ScheduleRotations.FirstOrDefault(x => x.Id == rotationId)).ScheduleDays;
        }


        /// <summary>
        /// Returns the name of the first course length that matches the selected CourseLengthId;
        /// when none matches, the [0] index throws an ArgumentOutOfRangeException.
        /// </summary>
        public string GetSelectedSection()
        {
            return CourseLengthNames.Where(x => x.Id == ScheduleSettingSelection.CourseLengthId).ToList()[0].Name;
        }


        /// <summary>
        /// Wraps each rotation in a ScheduleRotationDtoParceble in list order; each wrapper
        /// references the same DTO instance.
        /// </summary>
        public List<global::Android.OS.IParcelable> GetRotationParcebleList()
        {
            List<global::Android.OS.IParcelable> result = new List<global::Android.OS.IParcelable>();

            foreach (ScheduleRotationDto researchResults in ScheduleRotations)
            {
                result.Add(new Models.Parcelables.ScheduleRotationDtoParceble
                {
                    ScheduleRotationDto = researchResults
                });
            }
            return result;
        }

        /// <summary>
        /// Wraps the course lengths the same way, using QuarterSemesterDtoParceble.
        /// </summary>
        public List<global::Android.OS.IParcelable> GetSectionParcebleList()
        {
            List<global::Android.OS.IParcelable> result = new List<global::Android.OS.IParcelable>();

            foreach (ScheduleRotationDto quarterSemesterDto in CourseLengthNames)
            {
                result.Add(new Models.Parcelables.QuarterSemesterDtoParceble
                {
                    CourseLengthNames = quarterSemesterDto
                });
            }
            return result;
        }


        /// <summary>
        /// Wraps the current selection object itself, so any later change made through either
        /// reference is shared by both.
        /// </summary>
        public Models.Parcelables.ScheduleSettingSelectionDtoParceble GetScheduleSettingSelectionDtoParceble()
        {
            return new Models.Parcelables.ScheduleSettingSelectionDtoParceble
            {
                ScheduleSettingSelectionDto = ScheduleSettingSelection
            };
        }

    }
}
