using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using EvveVik.SchoolApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Xunit;

namespace EvveVik.Tests.Jobs
{
    /// <summary>
    /// The app on the phone stand-in against its own school API stand-in (fresh data, free loopback
    /// port) and its own phone data folder: a test drives it with the phone's verbs.
    /// </summary>
    public sealed class AppSession : IAsyncDisposable
    {
        public const string Email = "alex.morgan@riverside.example";
        public const string Password = "Welcome1!";

        /// <summary>The seed data (data.json) the school API stand-in starts from.</summary>
        public static readonly SchoolData Data = JsonConvert.DeserializeObject<SchoolData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));

        readonly WebApplication host;
        readonly TextWriter consoleBefore = Console.Out;
        readonly StringWriter console = new StringWriter();

        /// <summary>The last screen the phone printed.</summary>
        public string Screen { get; private set; }

        AppSession(WebApplication host) => this.host = host;

        public static async Task<AppSession> Start()
        {
            var folder = Directory.CreateTempSubdirectory("evvevik-app-").FullName;
            var data = Path.Combine(folder, "data.json");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data.json"), data);
            var host = SchoolApiHost.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", data });
            await host.StartAsync();
            Environment.SetEnvironmentVariable("EVVEVIK_API_URL", host.Urls.First() + "/");
            var session = new AppSession(host);
            Console.SetOut(session.console);
            session.Screen = StandIn.Phone.Boot(typeof(EvveVik.Android.Resource).Assembly, Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(folder, "phone"));
            return session;
        }

        /// <summary>The data the running school API stand-in serves, for a test that changes it.</summary>
        public SchoolData ApiData
        {
            get
            {
                var handler = ((IEndpointRouteBuilder)host).DataSources.SelectMany(x => x.Endpoints).First().RequestDelegate.Target;
                var store = handler.GetType().GetField("store").GetValue(handler);
                return (SchoolData)typeof(Store).GetField("data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store);
            }
        }

        /// <summary>Runs one phone command and keeps the screen it shows.</summary>
        public string Run(string command) => Screen = StandIn.Phone.Run(command);

        /// <summary>Runs the commands in turn; the screen of the last one is kept.</summary>
        public string Run(params string[] commands)
        {
            foreach (var command in commands)
                Run(command);
            return Screen;
        }

        /// <summary>Signs in with e-mail and password from the sign-in screen.</summary>
        public string SignIn(string email = Email, string password = Password) =>
            Run("type userEditText " + email, "type passwordEditText " + password, "tap bottomPart");

        /// <summary>Starts the app, signs in, opens the school and skips the fingerprint offer: the dashboard shows.</summary>
        public static async Task<AppSession> StartOnDashboard(string schoolName = "Riverside High School")
        {
            var app = await Start();
            app.OpenSchool(schoolName);
            app.Run("tap tv_Skip");
            return app;
        }

        /// <summary>Signs in and picks the school with that name on the school list: the dashboard shows.</summary>
        public string OpenSchool(string schoolName = "Riverside High School", string email = Email, string password = Password)
        {
            SignIn(email, password);
            return PickSchool(schoolName);
        }

        /// <summary>Taps the school with that name on the school list on screen.</summary>
        public string PickSchool(string schoolName) => Run("tap tv_schoolselection_school_name " + ItemNumber("tv_schoolselection_school_name", schoolName));

        /// <summary>The app's shared preferences (UserDetails), as the app reads and writes them.</summary>
        public static ISharedPreferences Preferences => Application.Context.GetSharedPreferences("APSharedPreference", FileCreationMode.Private);

        /// <summary>The position (from 1) of the view with that id whose text is the given one, in screen order.</summary>
        public int ItemNumber(string id, string text)
        {
            var lines = Screen.Split('\n').Where(l => l.TrimStart().StartsWith(id + " [")).ToList();
            var at = lines.FindIndex(l => l.Contains("\"" + text + "\""));
            Assert.True(at >= 0, text + " is not shown under " + id + ":\n" + Screen);
            return at + 1;
        }

        /// <summary>Runs the commands while the school API cannot be reached.</summary>
        public string Unreachable(params string[] commands)
        {
            var url = Environment.GetEnvironmentVariable("EVVEVIK_API_URL");
            Environment.SetEnvironmentVariable("EVVEVIK_API_URL", "http://127.0.0.1:1/");
            try
            {
                return Run(commands);
            }
            finally
            {
                Environment.SetEnvironmentVariable("EVVEVIK_API_URL", url);
            }
        }

        /// <summary>The latest six-digit two-factor code the API stand-in printed for that user.</summary>
        public string LastCode(string email) =>
            Regex.Matches(console.ToString(), "code for " + Regex.Escape(email) + ": (\\d{6})").Last().Groups[1].Value;

        /// <summary>Whether a view with that id is on the screen.</summary>
        public static bool Shows(string screen, string id) => Regex.IsMatch(screen, "^\\s*" + id + " \\[", RegexOptions.Multiline);

        /// <summary>The number of visible views with that id.</summary>
        public static int Count(string screen, string id) => Regex.Matches(screen, "^\\s*" + id + " \\[", RegexOptions.Multiline).Count;

        /// <summary>The texts of every view with that id, in screen order.</summary>
        public static List<string> Texts(string screen, string id) =>
            Regex.Matches(screen, "^\\s*" + id + " \\[\\w+\\] \"(.*?)\"", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();

        /// <summary>The text of the first view with that id on the screen.</summary>
        public static string Text(string screen, string id)
        {
            var texts = Texts(screen, id);
            Assert.True(texts.Count > 0, id + " shows no text:\n" + screen);
            return texts[0];
        }

        /// <summary>Asserts that the screen is the activity's (after any lines the phone printed first).</summary>
        public static void IsOn(string activity, string screen) =>
            Assert.True(screen.StartsWith(activity + "\n") || screen.Contains("\n" + activity + "\n"), "not on " + activity + "\n" + screen);

        public async ValueTask DisposeAsync()
        {
            Console.SetOut(consoleBefore);
            await host.StopAsync();
            await host.DisposeAsync();
        }
    }
}
