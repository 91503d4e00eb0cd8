/*
 * Fetches one staff member's demographics by id through a staff facade. It then has the facade
 * turn the returned demographic DTOs into DemoStudentAndContactModel rows for display.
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
using Android.OS;

namespace EvveVik.Android.ViewModels
{
    public class StaffDemoGraphicsViewModel : AndroidViewModel
    {
        private readonly IStaff staffFacade;

        public StaffDemoGraphicsViewModel(Application application) : base(application)
        {
           
            staffFacade = StaffFactory.GetInstance.CreateSearchInstance(StaffTypeEnum.Standard);
           

        }

        public async Task<BaseEntity<StaffDemographicResponse>> GetStaffDemographics(string schoolCode, string userGuid,int staffId)
        {
            return await staffFacade.GetStaffDemographics(schoolCode, userGuid, staffId);
        }

        /// <summary>
        /// Synchronous: the staff facade builds the rows entirely, and this method adds no
        /// filtering or ordering of its own.
        /// </summary>
        public List<DemoStudentAndContactModel> ProcessStaffDemoResponse(List<DemographicDto> basicInfoDetails)
        {
            return staffFacade.ProcessStaffDemoResponse(basicInfoDetails);
        }
    }
}
