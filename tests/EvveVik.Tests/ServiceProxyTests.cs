using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EvveVik.Entity.Common;
using EvveVik.ServiceAccess;
using EvveVik.Utility.DataAccess;
using Xunit;

namespace EvveVik.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, which matters because some change the
    /// shared token and environment variable.
    /// </summary>
    [Collection("SchoolApi")]
    public class ServiceProxyTests
    {
        readonly SchoolApiFixture api;

        public ServiceProxyTests(SchoolApiFixture api)
        {
            this.api = api;
        }

        [Fact]
        public async Task AccountFacadeLogin_StoresEverySchoolOfTheUser_WithTokensForThoseThePasswordOpens()
        {
            var result = await api.SignIn(SchoolApiFixture.Password);

            var stored = new EvveVikDBBL().GetSchoolDetails().OrderBy(x => x.SchoolCode).ToList();
            Assert.True(result.IsResponseSuccess);
            Assert.Equal(new[] { "LMS", "OVA", "RHS" }, stored.Select(x => x.SchoolCode));
            Assert.Equal(new[] { "LMS", "RHS" }, stored.Where(x => x.IsAuthenticated && x.AuthToken != null).Select(x => x.SchoolCode));
            Assert.Equal(result.Response.OrderBy(x => x.SchoolCode).Select(x => x.AuthToken), stored.Select(x => x.AuthToken));
        }

        [Fact]
        public async Task WrongPassword_GivesTheServersMessage_AndKeepsTheStoredSchools()
        {
            // Snapshot the stored tokens so the test can show a failed sign-in overwrites none of
            // them.
            var before = new EvveVikDBBL().GetSchoolDetails().Select(x => x.AuthToken).ToList();

            var result = await api.SignIn("Wrong1!");

            Assert.False(result.IsResponseSuccess);
            // A wrong password must not count as unauthorized. That flag is only for a rejected
            // token.
            Assert.False(result.IsUnauthorized);
            Assert.Equal(SharedConstants.InvalidUserOrPsw, result.ResponseMessage);
            Assert.Equal(before, new EvveVikDBBL().GetSchoolDetails().Select(x => x.AuthToken));
        }

        [Fact]
        public async Task TokenTheServerNeverIssued_IsUnauthorized()
        {
            var saved = api.Preference.Token;
            api.Preference.Token = SchoolApiFixture.SessionToken("never-issued");
            try
            {
                var result = await new StudentServiceProxy().GetPlaces("RHS");

                Assert.True(result.IsUnauthorized);
                Assert.False(result.IsResponseSuccess);
                Assert.Equal("Authorization has been denied for this request.", result.ResponseMessage);
            }
            finally
            {
                // The fixture is shared, so the real token must be put back even when an assertion
                // fails.
                api.Preference.Token = saved;
            }
        }

        [Fact]
        public async Task NoServerListening_GivesAMessage_NotAnException()
        {
            // Binding port 0 gets a free port from the OS, and stopping the listener right away
            // leaves nothing on it, so the call fails to connect rather than timing out.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("EVVEVIK_API_URL", "http://127.0.0.1:" + port + "/");
            try
            {
                var result = await new NotifyServiceProxy().GetRecordingList("RHS", "RHS");

                Assert.False(result.IsResponseSuccess);
                Assert.False(result.IsUnauthorized);
                Assert.False(string.IsNullOrEmpty(result.ResponseMessage));
            }
            finally
            {
                // Restore the fixture's URL so later tests in the collection reach the server
                // again.
                Environment.SetEnvironmentVariable("EVVEVIK_API_URL", api.BaseUrl);
            }
        }

        [Fact]
        public async Task Search_SearchStudentOrStaff_FindsTheStudentsByName()
        {
            var result = await new SearchServiceProxy().SearchStudentOrStaff("RHS", api.UserGuid("RHS"), "student", DateTime.Today.ToString("yyyy-MM-dd"), "Diaz", "", true);

            Assert.True(result.IsResponseSuccess);
            Assert.Equal(2001, Assert.Single(result.Response).Id);
        }
    }
}
