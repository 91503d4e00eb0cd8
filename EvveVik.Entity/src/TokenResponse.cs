using System;

namespace EvveVik.Entity
{
	/// <summary>
	/// Auth token returned at login along with its validity window.
	/// </summary>
	public class TokenResponse
    {
		/// <summary>
        /// UserAuthTokenId
		/// </summary>
		public int UserAuthTokenId { get; set; }

		/// <summary>
		/// School Code
		/// </summary>
		public string SchoolCode { get; set; }

		/// <summary>
		/// UserName
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
        /// Auth Token 
		/// </summary>
		public string AuthToken { get; set; }

		/// <summary>
		/// IssuedOn
		/// </summary>
		public DateTime IssuedOn { get; set; }

		/// <summary>
        /// Expires On 
		/// </summary>
		public DateTime ExpiresOn { get; set; }

		public string DeviceName { get; set; }

    }
}
