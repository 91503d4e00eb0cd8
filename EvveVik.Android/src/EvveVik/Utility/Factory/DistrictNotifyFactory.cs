/*
 * Process-wide factory for district notification logic. The private constructor makes GetInstance
 * the only way to reach the single instance, and each CreateNotifyInstance call returns a new
 * DistrictNotifyFacade.
 */
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.UtilityBL;

namespace EvveVik.Utility.Factory
{
    public class DistrictNotifyFactory
    {
        private static readonly DistrictNotifyFactory instance = new DistrictNotifyFactory();

        private DistrictNotifyFactory()
        { }

        public static DistrictNotifyFactory GetInstance { get { return instance; } }

        public IDistrictNotify CreateNotifyInstance(DistrictNotifyTypeEnum accountType)
        {
            return new DistrictNotifyFacade();
        }
    }
}
