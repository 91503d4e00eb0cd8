/*
 * Process-wide factory for notification logic. The static field builds the sole instance once, at
 * type initialization, and each CreateNotifyInstance call returns a new NotifyFacade.
 */
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.UtilityBL;

namespace EvveVik.Utility.Factory
{
    public class NotifyFactory
    {
        private static readonly NotifyFactory instance = new NotifyFactory();

        private NotifyFactory()
        { }

        public static NotifyFactory GetInstance { get { return instance; } }

        public INotify CreateNotifyInstance(NotifyTypeEnum accountType)
        {
            return new NotifyFacade();
        }
    }
}
