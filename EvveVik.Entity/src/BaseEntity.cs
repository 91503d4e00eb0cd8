/*
 * Generic envelope that wraps any response payload T with success and unauthorized flags and a
 * message.
 */
namespace EvveVik.Entity
{
    public class BaseEntity<T>
    {
        public bool IsResponseSuccess { get; set; }
        public bool IsUnauthorized { get; set; }
        public string ResponseMessage { get; set; }
        public T Response { get; set; }
    }
}
