using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvveVik.Entity;
using EvveVik.SchoolApi;
using EvveVik.ServiceAccess;
using EvveVik.Utility.Common;
using EvveVik.Utility.DataAccess;
using EvveVik.Utility.UtilityBL;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace EvveVik.Tests
{
    /// <summary>
    /// The school API stand-in started in-process on a free loopback port with a fresh copy of its
    /// data, a fresh folder for the local database, and a user signed in as the app signs in.
    /// </summary>
    public class SchoolApiFixture : IAsyncLifetime
    {
        public const string Email = "alex.morgan@riverside.example";
        public const string Password = "Welcome1!";
        public const string Device = "Test Phone";

        WebApplication host;

        public TestUserPreference Preference { get; } = new TestUserPreference();
        public string BaseUrl { get; private set; }
        public List<EvveVikUserSchoolDto> Schools { get; private set; }

        public async Task InitializeAsync()
        {
            // The local database lives in the Personal folder: $HOME/Documents on Linux, when it exists.
            var folder = Directory.CreateTempSubdirectory("evvevik-tests-").FullName;
            Directory.CreateDirectory(Path.Combine(folder, "Documents"));
            Environment.SetEnvironmentVariable("HOME", folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, ".config"));
            new EvveVikDBBL().CreateEvveVikDB();
            var data = Path.Combine(folder, "data.json");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "data.json"), data);
            host = SchoolApiHost.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", data });
            await host.StartAsync();
            BaseUrl = host.Urls.First() + "/";
            Environment.SetEnvironmentVariable("EVVEVIK_API_URL", BaseUrl);
            Platform.Init(Preference);
            Schools = (await SignIn(Password)).Response;
        }

        /// <summary>Signs in through AccountFacade and, on success, saves the session token as the app does.</summary>
        public async Task<BaseEntity<List<EvveVikUserSchoolDto>>> SignIn(string password)
        {
            var result = await new AccountFacade().Login(new LoginRequest { UserName = Email, Password = CipherUtility.Encrypt(password), DeviceName = Device });
            if (result.IsResponseSuccess)
            {
                Preference.Token = SessionToken(result.Response.First(x => x.IsAuthenticated).AuthToken);
            }
            return result;
        }

        /// <summary>The saved token the app builds from Login's AuthToken (BaseActivity.GetAuthToken).</summary>
        public static string SessionToken(string authToken) =>
            Convert.ToBase64String(Encoding.ASCII.GetBytes(Email + "," + Device + "," + CipherUtility.Encrypt(authToken)));

        public string UserGuid(string schoolCode) => Schools.Single(x => x.SchoolCode == schoolCode).UserGuid;

        public async Task DisposeAsync()
        {
            await host.StopAsync();
            await host.DisposeAsync();
        }
    }

    public class TestUserPreference : IUserPreference
    {
        public string Token { get; set; } = "";

        public void SaveToken(string authToken, string expiryDate) => Token = authToken;

        public LoginRequest GetUserDetails() => new LoginRequest { UserName = SchoolApiFixture.Email, DeviceName = SchoolApiFixture.Device };

        public string GetExpiryDate() => "";

        public string GetAuthToken() => Token;
    }

    [CollectionDefinition("SchoolApi")]
    public class SchoolApiCollection : ICollectionFixture<SchoolApiFixture>
    {
    }
}
