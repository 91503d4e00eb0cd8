/*
 * Process-wide factory for account logic. The static field builds the sole instance once, at type
 * initialization, and each CreateAccountInstance call returns a new AccountFacade.
 */
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.UtilityBL;

namespace EvveVik.Utility.Factory
{
    public class AccountFactory
    {
        private static readonly AccountFactory instance = new AccountFactory();

        private AccountFactory()
        { }

        public static AccountFactory GetInstance { get { return instance; } }

        public IAccount CreateAccountInstance(AccountTypeEnum accountType)
        {
            return new AccountFacade();
        }
    }
}
