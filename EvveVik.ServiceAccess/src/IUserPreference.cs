/*
 * Declares a contract for saving an auth token with its expiry date, and for reading back the
 * token, the expiry date and the user's login details.
 */
using EvveVik.Entity; 
 
namespace EvveVik.ServiceAccess 
{ 
    public interface IUserPreference 
    { 
        //Save Token 
        void SaveToken(string authToken, string expiryDate); 
 
        //GetUserDetails 
        LoginRequest GetUserDetails(); 
 
        //GetExpiryDate 
        string GetExpiryDate(); 
 
        //GetAuthToken 
        string GetAuthToken(); 
    } 
}
