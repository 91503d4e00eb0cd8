/*
 * Backs the grade settings screens: it reads and writes grade settings through the student service
 * and holds the marking period data the screens share. GetGradeSetting fetches the settings. The
 * marking periods can be kept in GradeMarkingPeroidList and the chosen period in
 * MarkingPeriodSelection, and a MarkingPeriodSelection is sent back through UpdateGradeSetting.
 * The remaining helpers build the option rows and wrap entities as IParcelable for passing them
 * on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using AndroidX.Lifecycle;
using EvveVik.Android.Common;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;

namespace EvveVik.Android.ViewModels
{
    public class GradeSettingViewModel : AndroidViewModel
    {
        readonly IStudent studentFacade;
        readonly Application application;
        public List<GradeMarkingPeroid> GradeMarkingPeroidList { get; set; }
        public MarkingPeriodSelection MarkingPeriodSelection { get; set; }

        /// <summary>
        /// The application is kept so GetGradeSettingOption can read localized labels; the facade
        /// is requested once for the EVVEVIK type.
        /// </summary>
        public GradeSettingViewModel(Application _application) : base(_application)
        {
            application = _application;
            var _studentfacadeFactory = StudentFactory.GetInstance;
            studentFacade = _studentfacadeFactory.CreateSearchInstance(StudentTypeEnum.EVVEVIK);
        }

        public async Task<BaseEntity<GradeSettingResponse>> GetGradeSetting(string schoolCode, string userGuid)
        {
            return await studentFacade.GetStudentGradeSetting(schoolCode, userGuid);
        }

        /// <summary>
        /// The selection goes to the service exactly as given, with no checks made here.
        /// </summary>
        public async Task<BaseEntity<string>> UpdateGradeSetting(string schoolCode, string userGuid, MarkingPeriodSelection request)
        {
            return await studentFacade.UpdateStudentGradeSetting(schoolCode, userGuid, request);
        }

        /// <summary>
        /// Wraps each marking period in list order; a null list throws when it is enumerated.
        /// </summary>
        public List<IParcelable> GetGradeMarkingPeroidParcebleList(List<GradeMarkingPeroid> list)
        {
            var parcelables = new List<IParcelable>();
            foreach (var term in list)
            {
                parcelables.Add(new GradeMarkingPeroidParcelable()
                {
                    GradeMarkingPeroid = term
                });
            }
            return parcelables;
        }

        /// <summary>
        /// The parameter has the same name as the property and hides it, so the wrapper holds the
        /// argument passed in, not the stored MarkingPeriodSelection.
        /// </summary>
        public MarkingPeriodSelectionParceble GetGradeMarkingSelectionParceble(
            MarkingPeriodSelection MarkingPeriodSelection)
        {
            return new MarkingPeriodSelectionParceble()
            {
                MarkingPeriodSelection = MarkingPeriodSelection
            };
        }

        /// <summary>
        /// Builds four rows in this fixed order: marking period, classes and students, grades, then
        /// GPA. Each label is read from string resources and each Count is empty.
        /// </summary>
        public List<NameAndStringWithProgress> GetGradeSettingOption()
        {
            var gradeSettingOptions = new List<NameAndStringWithProgress>();
            gradeSettingOptions.Add(
                new NameAndStringWithProgress()
                {
                    Field = application.ApplicationContext.Resources.GetString(Resource.String
                        .grade_settings_marking_period_text),
                    Count = ""
                });
            gradeSettingOptions.Add(
                new NameAndStringWithProgress()
                {
                    Field = application.ApplicationContext.Resources.GetString(Resource.String
                        .classes_and_students_text),
                    Count = ""
                });
            gradeSettingOptions.Add(
                new NameAndStringWithProgress()
                {
                    Field = application.ApplicationContext.Resources.GetString(Resource.String.grades_text),
                    Count = ""
                });
            gradeSettingOptions.Add(
                new NameAndStringWithProgress()
                {
                    Field = application.ApplicationContext.Resources.GetString(Resource.String.gpa_text),
                    Count = ""
                });
            return gradeSettingOptions;
        }
    }
}
