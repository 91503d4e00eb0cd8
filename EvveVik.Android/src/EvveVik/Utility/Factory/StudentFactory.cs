/*
 * Process-wide factory for student logic. The static field builds the sole instance once, at type
 * initialization, and each CreateSearchInstance call returns a new StudentFacade.
 */
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.UtilityBL;

namespace EvveVik.Utility.Factory
{
    public class StudentFactory
    {
        private static readonly StudentFactory instance = new StudentFactory();

        private StudentFactory()
        { }

        public static StudentFactory GetInstance { get { return instance; } }

        public IStudent CreateSearchInstance(StudentTypeEnum accountType)
        {
            return new StudentFacade();
        }
    }
}
