/*
 * Carries a list of student ids in one string field.
 */
namespace EvveVik.Entity
{
    public class StudentIDRequest
    {
        public string IdList { get; set; }
    }
}
