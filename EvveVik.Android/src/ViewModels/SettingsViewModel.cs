/*
 * Loads and saves the user's app settings through an account facade created once in the
 * constructor. Screens edit UserAppSettingDetailsDTO. UpdateUserAppSetting converts that DTO back
 * to the entity before sending it, so the DTO must be assigned before saving or before building
 * the grade parcelable list. GetNameFormatList builds a fixed list of name display formats and
 * marks the one whose API key matches.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvveVik.Entity;
using EvveVik.Entity.Common;
using EvveVik.Utility;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using EvveVik.Android.Models;
using Android.App;
using Android.OS;
using AndroidX.Lifecycle;

namespace EvveVik.Android.ViewModels
{
    public class SettingsViewModel : AndroidViewModel
    {
        readonly IAccount accountFacade;
        public SettingsViewModel(Application application) : base(application)
        {
            this.accountFacade = AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.Standard);
        }

        public UserAppSettingDetailsDTO UserAppSettingDetailsDTO { get; set; }

        /// <summary>
        /// The facade takes the school code first, so the two arguments are forwarded in the
        /// reverse of this method's order.
        /// </summary>
        public async Task<BaseEntity<UserAppSettingDetails>> GetUserAppSetting(string uuid, string loggedInSchoolCode)
        {
            return await accountFacade.GetUserAppSettingDetails(loggedInSchoolCode, uuid);
        }

        public async Task<BaseEntity<string>> UpdateUserAppSetting(string uuid, string loggedInSchoolCode)
        {
            // Converts the DTO by calling its own DTOCovertOrignal with itself as the argument; a
            // null DTO throws a NullReferenceException here.
            UserAppSettingDetails userAppSettingDetails = UserAppSettingDetailsDTO.DTOCovertOrignal(UserAppSettingDetailsDTO);
            return await accountFacade.UpdateUserAppSettings(userAppSettingDetails,uuid, loggedInSchoolCode);
        }

        /// <summary>
        /// Wraps each grade level of the DTO in a GradeLevelDTOParceble, keeping list order.
        /// </summary>
        public List<IParcelable> GetGradeParcebleList()
        {
            List<IParcelable> result = new List<IParcelable>();

            foreach (GradeLevelDTO GradeLevel in UserAppSettingDetailsDTO.GradeLevels)
            {
                result.Add(new Models.Parcelables.GradeLevelDTOParceble
                {
                    gradeLevel = GradeLevel
                });
            }
            return result;
        }

        /// <summary>
        /// Returns four formats in a fixed order, with at most one of them marked selected.
        /// </summary>
        public List<Models.NameFormat> GetNameFormatList(string selectedItem)
        {
            List<Models.NameFormat> names = new List<Models.NameFormat>
                {
                    new Models.NameFormat
                    {
                        DisplayName = "Last Name, First Name Middle Name",
                        APIKey ="LastNameFirstFullName",
                        IsSelected = false,
                    },
                    new Models.NameFormat
                    {
                        DisplayName = "Last Name, First Name",
                        APIKey ="LastNameFirst",
                        IsSelected = false
                    },
                    new Models.NameFormat
                    {
                        DisplayName = "First Name Middle Name Last Name",
                        APIKey ="FirstNameFirstFullName",
                        IsSelected = false
                    },
                    new Models.NameFormat
                    {
                        DisplayName = "First Name Last Name",
                        APIKey ="FirstNameFirst",
                        IsSelected = false
                    },
                };
            // The match ignores case and stops at the first hit; for example, "lastnamefirst"
            // selects "Last Name, First Name". A null or unknown key leaves all four unselected.
            foreach (var item in names)
            {
                if (string.Equals(item.APIKey, selectedItem, System.StringComparison.OrdinalIgnoreCase))
                {
                    item.IsSelected = true;
                    break;
                }
            }
            return names;
        }
    }
}
