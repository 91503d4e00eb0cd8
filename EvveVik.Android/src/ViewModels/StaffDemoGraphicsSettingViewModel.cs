/*
 * Backs the staff demographics settings screen around DemoFileList, the working list of
 * demographic fields. GetStaffDemoSettings only returns the fetched list, and DemoFileList is
 * assigned through the public property or by UpdateDemoFieldFromParceble. Once set, the list can
 * be wrapped as parcelables, replaced from returned parcelables, counted, and finally sent by
 * UpdateStaffDemoSetting. Every list helper reads DemoFileList, so it must be set first.
 */
using System;
using System.Collections.Generic;
using EvveVik.Entity;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using Android.App;
using Android.OS;
using AndroidX.Lifecycle;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class StaffDemoGraphicsSettingViewModel : AndroidViewModel
    {
        private readonly Application application;
        private readonly IStaff staffFacade;
        public List<StudentDemoFieldResponse> DemoFileList { get; set; }

        public StaffDemoGraphicsSettingViewModel(Application _application)
            : base(_application)
        {
            application = _application;
            staffFacade = StaffFactory.GetInstance.CreateSearchInstance(StaffTypeEnum.Standard);
        }

        /// <summary>
        /// A single settings row labelled from the demographics string resource, with an empty
        /// Count.
        /// </summary>
        public List<NameAndStringWithProgress> GetStaffDemographicsSettingOption()
        {
            return new List<NameAndStringWithProgress> {
                new NameAndStringWithProgress{Field =application.ApplicationContext.Resources.GetString(Resource.String.demographics),Count=""}
            };
        }

        public async Task<BaseEntity<List<StudentDemoFieldResponse>>> GetStaffDemoSettings(string schoolCode, string userGuid)
        {
            return await staffFacade.GetStaffDemoSettings(schoolCode,userGuid);           
        }

        /// <summary>
        /// Saves the whole current DemoFileList, selected and unselected fields alike.
        /// </summary>
        public async Task<BaseEntity<string>> UpdateStaffDemoSetting(string schoolCode, string userGuid)
        {
            return await staffFacade.UpdateStaffDemoSettings(schoolCode,userGuid,DemoFileList);
        }

        /// <summary>
        /// Wraps each field in a StudentDemoFieldParceble in list order; each wrapper references
        /// the same response object.
        /// </summary>
        public List<IParcelable> GetDemoFiledsParcebleList()
        {
            List<IParcelable> result = new List<IParcelable>();

            foreach (StudentDemoFieldResponse researchResults in DemoFileList)
            {
                result.Add(new Models.Parcelables.StudentDemoFieldParceble
                {
                    StudentDemoFieldResponse = researchResults
                });
            }
            return result;
        }

        /// <summary>
        /// Counts the fields with IsSelected set; for example, five fields with two selected return
        /// 2.
        /// </summary>
        public int GetSelectedDemoFiledCount()
        {
            int count = 0;
            foreach (var item in DemoFileList)
            {
                if (item.IsSelected)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Rebuilds DemoFileList from StudentDemoFieldParceble items, keeping their order; any
        /// other element type makes the cast throw an InvalidCastException. The old list is
        /// replaced, not merged.
        /// </summary>
        internal void UpdateDemoFieldFromParceble(System.Collections.IList staffDemoFieldParcebleList)
        {
            List<StudentDemoFieldResponse> responses = new List<StudentDemoFieldResponse>();
            foreach (var item in staffDemoFieldParcebleList)
            {
                var parceble= (Models.Parcelables.StudentDemoFieldParceble)(IParcelable)item;
                responses.Add(parceble.StudentDemoFieldResponse);
            }
            DemoFileList = responses;
        }
    }
}
