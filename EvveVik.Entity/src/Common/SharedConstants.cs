/*
 * Process-wide store for the signed-in session's values, such as token expiry, school, user and
 * year ids and access token, kept as settable static strings, next to fixed texts for messages,
 * labels, titles, hex colours and keys.
 */
namespace EvveVik.Entity.Common
{
	public static class SharedConstants
	{
		/// <summary>
		/// These static properties are shared by every caller and stay null until some code assigns
		/// them; nothing here resets them, so a new session must overwrite each one.
		/// </summary>
		public static string TokenExpiryDate { get; set; }

		public static string SchoolCode { get; set; }

		public static string UserEmail { get; set; }

		public static string UserGuid { get; set; }

		public static string SchoolID { get; set; }

		public static string YearID { get; set; }

		public static string AccessToken { get; set; }

		public const string AuthHeader = "EvveVikMobileService";

		public const string EmptyString = "";


		/// <summary>
		/// Validation and login failure message texts.
		/// </summary>
		public const string EmptyFields = "Fields cannot be empty";
		public const string EmptyEmailField = "Email cannot be empty";
		public const string EmptyPswField = "Password cannot be empty";
		public const string InvalidUserOrPsw = "Invalid username or password.";


		public const string TouchIDReqMsg = "TouchIDRequiredMsg";

		/// <summary>
		/// Five colours given as #RRGGBB hex strings, numbered 1 to 5.
		/// </summary>
		public const string SchlSel1HexColor = "#FF8989";
		public const string SchlSel2HexColor = "#FFF189";
		public const string SchlSel3HexColor = "#33DE61";
		public const string SchlSel4HexColor = "#687FFD";
		public const string SchlSel5HexColor = "#F189FF";


		public const string NoInternetMessage = "Please check your internet connectivity.";
		public const string NoInternetTitle = "No Internet";

		public const string ServerErrorTitle = "Unexpected Error";

		public const string ConnectionFailedMessage = "There may be a problem in your internet connection. Please try again.";
		public const string ConnectionFailedTitle = "Connection Failed";


		public const string SchoolCodeText = "SchoolCode";
		public const string UserEmailText = "Username";
		public const string APUserNameText = "AP User Name";
		public const string GradeText = "Grade";

		/// <summary>
		/// Short codes that tell a text-to-speech voice message apart from a recorded one.
		/// </summary>
		public const string VoiceMsgTextToSpeech = "TTS";
		public const string VoiceMsgRecording = "REC";

		public const string NotifyTitle = "Notify";
		public const string MoreTitle = "More";
		public const string SearchTitle = "Students/Staff";
		public const string DistrictNotifyTitle = "District Notify";
	
		public const string AboutUsKey = "about";
		public const string PrivacyKey = "privacy";

		public const string ServerErrorMessage = "Unable to reach server. Please try again after sometime.";

		public const string RGBKeyText = "ENCRYPTION__KEYS";
		public const string RGBVectorText = "ENVECTOR";
	}
}
