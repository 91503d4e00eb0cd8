/*
 * Pairs a numeric school id with a year id.
 */
namespace EvveVik.Entity
{
    public class SchoolInfoResponse
    {
        public int SchoolID { get; set; }
        public int YearID { get; set; }
    }
}
