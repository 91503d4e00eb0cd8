/*
 * Backs the student tally screen. It fetches tally data grouped by two levels, along with the
 * student fields that can drive that grouping, using a student facade and a search facade created
 * from their factories.
 */
using System;
using System.Collections.Generic;
using EvveVik.Entity;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Android.App;
using AndroidX.Lifecycle;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class StudentTallyViewModel : AndroidViewModel
    {

        readonly IStudent studentFacade;
        readonly ISearch searchFacade;
        public StudentTallyViewModel(Application application) : base(application)
        {
            this.studentFacade = StudentFactory.GetInstance.CreateSearchInstance(StudentTypeEnum.Standard);
            this.searchFacade = SearchFactory.GetInstance.CreateSearchInstance(SearchTypeEnum.Standard);

        }

        /// <summary>
        /// groupBy and thenBy are passed to the facade as integers, unchanged.
        /// </summary>
        public async Task<BaseEntity<StudentTallyResponse>> GetStudentTally(string schoolCode, string userGuid, int groupBy, int thenBy)
        {
            return await studentFacade.GetStudentTally(schoolCode, userGuid, groupBy, thenBy);
        }

        public async Task<BaseEntity<List<FieldResponse>>> GetAddressFields(string schoolCode)
        {
            // Uses fixed arguments: the student type, includeField set to true, and an empty
            // exclusion string.
            return await searchFacade.GetAddressField(schoolCode, "student", true,"");
        }

        public List<FieldResponse> GetFieldResponseThenBy(List<FieldResponse> responses)
        {
            return studentFacade.GetFieldResponseThenBy(responses);
        }
        public List<FieldResponse> GetFieldResponseGroupBy(List<FieldResponse> responses)
        {
            return studentFacade.GetFieldResponseGroupBy(responses);
        }


        /// <summary>
        /// Sorts the fields with the facade's second argument fixed to false.
        /// </summary>
        public List<FieldResponse> GetFieldResponseSort(List<FieldResponse> responses)
        {
            return studentFacade.GetFieldResponseSort(responses,false);
        }


    }
}
