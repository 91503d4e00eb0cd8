/*
 * Sign-in request: user name, password, device name, school code and RS4Guid.
 */
namespace EvveVik.Entity
{
    public class LoginRequest
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string DeviceName { get; set; }

        public string SchoolCode { get; set; }

        public string RS4Guid { get; set; }
    }
}
