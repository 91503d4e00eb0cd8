/*
 * Sign-in result: email, auth token, expiry and a message, plus the user's school record. That
 * record repeats a token and expiry alongside school, login and two-factor data.
 */
using System;

namespace EvveVik.Entity
{
    /// <summary>
    /// Result of sign-in. ExpiresOn is a string here but a nullable DateTime in
    /// EvveVikUserSchoolDto.
    /// </summary>
    public class LoginResponse
    {
        public string UserEmail { get; set; }
        public string AuthToken { get; set; }
        public string ExpiresOn { get; set; }
        public EvveVikUserSchoolDto EvveVikUserSchoolDto { get; set; }
        public string ResponseMessage { get; set; }
    }

    public class EvveVikUserSchoolDto
    {
        public string UserGuid { get; set; }
        public string SchoolCode { get; set; }
        public string SchoolName { get; set; }
        public string ApUserName { get; set; }
        public bool IsAuthenticated { get; set; }
        public string RS4Guid { get; set; }
        /// <summary>
        /// Both objects carry their own AuthToken; nothing here keeps the two equal.
        /// </summary>
        public string AuthToken { get; set; }
        public DateTime? ExpiresOn { get; set; }
        public string DistrictCode { get; set; }
        public bool IsTwoFactorEnabled { get; set; }
    }
}
