/*
 * Fetches incident details for the daily dashboard through the account facade, which the
 * constructor creates once.
 */
using EvveVik.Entity;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.Factory;
using AndroidX.Lifecycle;
using System.Threading.Tasks;
using EvveVik.Entity.Common;

namespace EvveVik.Android.ViewModels
{
    public class DailyIncidentViewModel : AndroidViewModel
    {
        private readonly IAccount accountFacade;

        public DailyIncidentViewModel(global::Android.App.Application application) : base(application)
        {
            accountFacade = AccountFactory.GetInstance.CreateAccountInstance(AccountTypeEnum.Revere);
        }

        public async Task<BaseEntity<DashboardIncidentDetailsResponse>> GetUserDashboardDetails(string date, string uuid, string loggedInSchoolCode)
        {
            // The facade call takes the school code before the uuid, so the arguments are passed
            // in a different order from this method's parameters.
            return await accountFacade.GetDashboardIncidentDetails(date, loggedInSchoolCode, uuid);
        }
    }
}
