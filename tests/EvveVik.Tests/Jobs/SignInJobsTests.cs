using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static EvveVik.Tests.Jobs.AppSession;

namespace EvveVik.Tests.Jobs
{
    /// <summary>
    /// Tests of sign-in, two-factor codes, fingerprint sign-in, the fingerprint prompt and log-out.
    /// </summary>
    public class SignInJobsTests
    {
        /// <summary>
        /// This account always goes through the mailed code unless the device is remembered (J08).
        /// </summary>
        const string TwoFactorEmail = "jordan.lee@riverside.example";
        const string TwoFactorPassword = "Secure2!";

        /// <summary>A six-digit code other than the one the stand-in printed.</summary>
        static string WrongCode(string code) => code == "000000" ? "111111" : "000000";

        /// <summary>Opens Riverside High School and turns fingerprint sign-in on from the app-lock prompt.</summary>
        static void EnableFingerprint(AppSession app)
        {
            app.OpenSchool();
            // The positive button closes the Thank You alert that follows enabling fingerprint
            // (J09).
            app.Run("tap ll_EnableFingerPrint", "button positive");
        }

        /// <summary>Asserts that the screen shows the text, printing the screen when it does not.</summary>
        static void Shows(string text, string screen) => Assert.True(screen.Contains(text), "not shown: " + text + "\n" + screen);

        /// <summary>Logs out from More.</summary>
        static string LogOut(AppSession app) => app.Run("menu menu_more", "tap ll_logout", "tap tv_logout");

        [Fact]
        public async Task J01_SignInWithEmailAndPassword_ShowsTheSchoolList()
        {
            await using var app = await AppSession.Start();

            var screen = app.SignIn();

            IsOn("HomeActivity", screen);
            Shows("\"Riverside High School\"", screen);
        }

        [Fact]
        public async Task J01_EmptyFieldsOrWrongPassword_ShowTheirMessages()
        {
            await using var app = await AppSession.Start();

            // Messages come in this order: both fields empty, then e-mail missing, then password
            // missing.
            Shows("wrongCountText [TextView] \"Fields cannot be empty\"", app.Run("tap bottomPart"));
            Shows("wrongCountText [TextView] \"Email cannot be empty\"", app.Run("type passwordEditText x", "tap bottomPart"));
            // "type" with no text clears the password field.
            Shows("wrongCountText [TextView] \"Password cannot be empty\"", app.Run("type passwordEditText", "type userEditText " + AppSession.Email, "tap bottomPart"));
            var screen = app.SignIn(password: "Wrong1!");
            IsOn("LoginActivity", screen);
            Shows("wrongCountText [TextView] \"Invalid username or password.\"", screen);
        }

        [Fact]
        public async Task J01_UserNotEnrolled_GetsTheBetaAlert()
        {
            await using var app = await AppSession.Start();

            var screen = app.SignIn("casey.nguyen@oakvalley.example", "Teach3!");

            IsOn("LoginActivity", screen);
            Shows("[AlertDialog]", screen);
            Shows("not enrolled for the EvveVik app", screen);
        }

        [Fact]
        public async Task J01_SignInAgainWhileTheSavedSchoolIsOpen_ShowsItsDashboard()
        {
            await using var app = await AppSession.Start();
            app.OpenSchool();
            // The school opened before log-out is kept, so the next sign-in goes straight to its
            // dashboard.
            app.Run("tap tv_Skip");
            LogOut(app);

            var screen = app.SignIn();

            IsOn("HomeActivity", screen);
            Shows("school_name [TextView] \"Riverside High School\"", screen);
            Shows("menu_dashboard [ItemView] \"Dashboard\" checked", screen);
        }

        [Fact]
        public async Task J02_TapShowPassword_TogglesShowAndHide()
        {
            await using var app = await AppSession.Start();
            // A password is typed first so the toggle has something to show or hide.
            app.Run("type passwordEditText " + AppSession.Password);

            Shows("tv_showPassword [TextView] \"Hide\"", app.Run("tap tv_showPassword"));
            Shows("tv_showPassword [TextView] \"Show\"", app.Run("tap tv_showPassword"));
        }

        [Fact]
        public async Task J03_SignInWithFingerprint_OpensTheDashboardAfterAFailedTry()
        {
            await using var app = await AppSession.Start();
            EnableFingerprint(app);

            var screen = LogOut(app);
            IsOn("LoginActivity", screen);
            Shows("\"Sign in with fingerprint\"", screen);
            // A failed scan keeps the dialog open with a retry message, and the next good scan
            // signs in.
            Shows("fingerprint_status [TextView] \"Fingerprint not recognized. Try again.\"", app.Run("finger fail"));

            screen = app.Run("finger ok");
            IsOn("HomeActivity", screen);
            Shows("school_name [TextView] \"Riverside High School\"", screen);
        }

        [Fact]
        public async Task J04_CancelFingerprint_ClosesTheDialogAndStopsTheScan()
        {
            await using var app = await AppSession.Start();
            EnableFingerprint(app);
            LogOut(app);

            var screen = app.Run("tap tvFingerCancel");
            Assert.DoesNotContain("[AlertDialog]", screen);
            Shows("tv_Change [TextView] \"Change user\"", screen);

            // After cancelling, a good scan has no effect, because no reading waits.
            screen = app.Run("finger ok");
            IsOn("LoginActivity", screen);
            Shows("no fingerprint reading waits", screen);
        }

        [Fact]
        public async Task J05_TapChangeUser_FreesTheEmailAndTurnsFingerprintOff()
        {
            await using var app = await AppSession.Start();
            EnableFingerprint(app);
            LogOut(app);
            app.Run("tap tvFingerCancel");
            // While fingerprint sign-in is on, the e-mail field is locked and typing leaves the
            // saved address.
            Shows("userEditText [EditText] \"" + AppSession.Email + "\"", app.Run("type userEditText " + TwoFactorEmail));

            var screen = app.Run("tap tv_Change");
            Assert.DoesNotContain("tv_Change", screen);
            Assert.DoesNotContain("ll_finger", screen);
            // Once freed, the field accepts the other account, which is sent to the code screen.
            IsOn("TwoFactorAuthenticationActivity", app.SignIn(TwoFactorEmail, TwoFactorPassword));

            screen = app.Run("back");
            IsOn("LoginActivity", screen);
            Assert.DoesNotContain("[AlertDialog]", screen);
        }

        [Fact]
        public async Task J06_EnterTheMailedCode_OpensHome()
        {
            await using var app = await AppSession.Start();

            IsOn("TwoFactorAuthenticationActivity", app.SignIn(TwoFactorEmail, TwoFactorPassword));
            var screen = app.Run("type edt_code " + app.LastCode(TwoFactorEmail), "tap btn_verify");

            IsOn("HomeActivity", screen);
            Shows("\"Riverside High School\"", screen);
        }

        [Fact]
        public async Task J06_EmptyShortOrWrongCode_ShowTheirMessages()
        {
            await using var app = await AppSession.Start();
            app.SignIn(TwoFactorEmail, TwoFactorPassword);

            Shows("txtError [TextView] \"Please enter the code.\"", app.Run("tap btn_verify"));
            // A code shorter than six digits is refused as invalid and costs no attempt. A wrong
            // six-digit code uses one of three attempts.
            Shows("txtError [TextView] \"The code is not valid.\"", app.Run("type edt_code 123", "tap btn_verify"));
            var screen = app.Run("type edt_code " + WrongCode(app.LastCode(TwoFactorEmail)), "tap btn_verify");
            IsOn("TwoFactorAuthenticationActivity", screen);
            Shows("txtError [TextView] \"The code you entered is incorrect. 2 attempt(s) left.\"", screen);
        }

        [Fact]
        public async Task J06_ThirdWrongCode_EndsTheExchangeWithAnAlertAndReturnsToSignIn()
        {
            await using var app = await AppSession.Start();
            app.SignIn(TwoFactorEmail, TwoFactorPassword);
            // WrongCode always differs from the mailed code, whatever that code is.
            var wrong = WrongCode(app.LastCode(TwoFactorEmail));

            var screen = app.Run("type edt_code " + wrong, "tap btn_verify", "type edt_code " + wrong, "tap btn_verify", "type edt_code " + wrong, "tap btn_verify");
            Shows("[AlertDialog] \"Time Expired\"", screen);
            Shows("Too many wrong attempts. Please sign in again.", screen);
            // The third failure must raise exactly one alert, not a stack of them.
            Assert.Single(Regex.Matches(screen, "\\[AlertDialog\\]"));

            screen = app.Run("button positive");
            IsOn("LoginActivity", screen);
            Assert.DoesNotContain("[AlertDialog]", screen);
        }

        [Fact]
        public async Task J07_ResendCode_OnlyTheNewCodeVerifies()
        {
            await using var app = await AppSession.Start();
            app.SignIn(TwoFactorEmail, TwoFactorPassword);
            // The old code is read before the resend. Afterwards only the new code verifies.
            var oldCode = app.LastCode(TwoFactorEmail);

            Shows("[Toast] \"Verification code has been sent to your registered email address.\"", app.Run("tap text_reend"));
            var newCode = app.LastCode(TwoFactorEmail);
            Shows("txtError [TextView] \"The code you entered is incorrect.", app.Run("type edt_code " + oldCode, "tap btn_verify"));

            IsOn("HomeActivity", app.Run("type edt_code " + newCode, "tap btn_verify"));
        }

        [Fact]
        public async Task J08_RememberThisDevice_NextSignInSkipsTwoFactor()
        {
            await using var app = await AppSession.Start();
            app.SignIn(TwoFactorEmail, TwoFactorPassword);
            // ll_remember is set before verifying, so the next sign-in skips the code and opens
            // the saved school.
            app.Run("tap ll_remember", "type edt_code " + app.LastCode(TwoFactorEmail), "tap btn_verify");
            app.PickSchool("Riverside High School");
            app.Run("tap tv_Skip");
            LogOut(app);

            var screen = app.SignIn(TwoFactorEmail, TwoFactorPassword);

            IsOn("HomeActivity", screen);
            Shows("school_name [TextView] \"Riverside High School\"", screen);
        }

        [Fact]
        public async Task J09_EnableFingerprintFromThePrompt_ThanksAndOffersFingerprintNextTime()
        {
            await using var app = await AppSession.Start();

            Shows("ll_EnableFingerPrint", app.OpenSchool());
            var screen = app.Run("tap ll_EnableFingerPrint");
            Shows("[AlertDialog] \"Thank You\"", screen);
            // The Thank You alert replaces the prompt and its skip link.
            Assert.DoesNotContain("tv_Skip", screen);

            app.Run("button positive");
            Shows("\"Sign in with fingerprint\"", LogOut(app));
        }

        [Fact]
        public async Task J09_SkipThePrompt_ItStaysAwayThatDay_AndForGoodWithDoNotShowAgain()
        {
            await using var app = await AppSession.Start();
            app.OpenSchool();
            // A skip hides the prompt for the rest of the day, even for another school.
            Assert.DoesNotContain("tv_Skip", app.Run("tap tv_Skip"));
            app.Run("tap ll_schoolname");
            Assert.DoesNotContain("ll_EnableFingerPrint", app.PickSchool("Lakeview Middle School"));

            // Moving the stored skip time into the past makes the next school opening prompt
            // again.
            SkipDayPasses();
            app.Run("tap ll_schoolname");
            Shows("ll_EnableFingerPrint", app.PickSchool("Riverside High School"));
            // Do-not-show-again with a skip suppresses the prompt even after the day has passed.
            app.Run("check chk_ApplpockPopup", "tap tv_Skip");
            SkipDayPasses();
            app.Run("tap ll_schoolname");
            var screen = app.PickSchool("Lakeview Middle School");
            Shows("school_name [TextView] \"Lakeview Middle School\"", screen);
            Assert.DoesNotContain("ll_EnableFingerPrint", screen);
        }

        /// <summary>The day a skip postponed the prompt to has come: the stored skip time lies in the past.</summary>
        static void SkipDayPasses() =>
            Preferences.Edit().PutString("SkipTime", DateTime.Now.AddMinutes(-1).ToString(CultureInfo.InvariantCulture)).Commit();

        [Fact]
        public async Task J10_LogOutFromMore_ShowsSignInWithTheEmailKept()
        {
            await using var app = await AppSession.Start();
            app.OpenSchool();
            // District mode is on when the session ends. The next session must open on the school,
            // not on DISTRICT.
            app.Run("tap tv_Skip", "menu menu_notification", "check switch_districtmode");

            Shows("\"Are you sure you want to log out?\"", app.Run("menu menu_more", "tap ll_logout"));
            var screen = app.Run("tap tv_logout");

            IsOn("LoginActivity", screen);
            Shows("userEditText [EditText] \"" + AppSession.Email + "\"", screen);

            // The district header of the session that ended is not carried into the next one.
            Shows("school_name [TextView] \"Riverside High School\"", app.Run("type passwordEditText " + AppSession.Password, "tap bottomPart"));
            // The school list opens from the header of the new session.
            Shows("tv_schoolselection_school_name", app.Run("tap ll_schoolname"));
        }

        [Fact]
        public async Task J10_BackOnTheDashboard_AsksThenLogsOut()
        {
            await using var app = await AppSession.Start();
            app.OpenSchool();
            app.Run("tap tv_Skip");

            // Back on the dashboard asks before logging out, and cancel keeps the session open.
            Shows("tv_logout", app.Run("back"));
            var screen = app.Run("tap tv_cancel");
            IsOn("HomeActivity", screen);
            Assert.DoesNotContain("tv_logout", screen);

            IsOn("LoginActivity", app.Run("back", "tap tv_logout"));
        }
    }
}
