/*
 * Process-wide factory for staff logic. The static field builds the sole instance once, at type
 * initialization, and each CreateSearchInstance call returns a new StaffFacade.
 */
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.UtilityBL;

namespace EvveVik.Utility.Factory
{
    public class StaffFactory
    {
        private static readonly StaffFactory instance = new StaffFactory();

        private StaffFactory()
        { }

        public static StaffFactory GetInstance { get { return instance; } }

        public IStaff CreateSearchInstance(StaffTypeEnum accountType)
        {
            return new StaffFacade();
        }
    }
}
