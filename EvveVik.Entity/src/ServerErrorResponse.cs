/*
 * Error payload: error text, an id and an array of extra info strings.
 */
namespace EvveVik.Entity
{
    public class ServerErrorResponse
    {
        public string Error { get; set; }
        public string Id { get; set; }
        public string[] Info { get; set; }
    }
}
