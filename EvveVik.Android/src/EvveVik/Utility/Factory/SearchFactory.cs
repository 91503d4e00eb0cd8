/*
 * Process-wide factory for search logic. The static field builds the sole instance once, at type
 * initialization, and each CreateSearchInstance call returns a new SearchFacade.
 */
using EvveVik.Entity.Common;
using EvveVik.Utility.Contracts;
using EvveVik.Utility.UtilityBL;

namespace EvveVik.Utility.Factory
{
    public class SearchFactory
    {
        private static readonly SearchFactory instance = new SearchFactory();

        private SearchFactory()
        { }

        public static SearchFactory GetInstance { get { return instance; } }

        public ISearch CreateSearchInstance(SearchTypeEnum accountType)
        {
            return new SearchFacade();
        }
    }
}
