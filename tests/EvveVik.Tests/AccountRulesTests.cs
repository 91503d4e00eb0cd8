using System.Collections.Generic;
using System.Linq;
using EvveVik.Core;
using EvveVik.Entity;
using Xunit;

namespace EvveVik.Tests
{
    public class AccountRulesTests
    {
        static EvveVikUserSchoolDto School(string code, string rs4, bool authenticated) =>
            new EvveVikUserSchoolDto { SchoolCode = code, SchoolName = "School " + code, RS4Guid = rs4, IsAuthenticated = authenticated };

        [Fact]
        public void SchoolList_PutsAuthenticatedFirst_AndGivesEachLoginItsColourInTurn()
        {
            // A and G share login r1, and B and F are the only authenticated schools.
            var schools = new List<EvveVikUserSchoolDto>
            {
                School("A", "r1", false), School("B", "r2", true), School("C", "r3", false),
                School("D", "r4", false), School("E", "r5", false), School("F", "r6", true), School("G", "r1", false)
            };

            var sorted = new AccountBL().SortSchoolListByRS4WithColors(schools);

            // Authenticated schools come first and keep their input order among themselves.
            Assert.Equal(new[] { "B", "F" }, sorted.Take(2).Select(s => s.SchoolCode));
            Assert.Equal(7, sorted.Count);
            Assert.Equal(sorted.Single(s => s.SchoolCode == "A").Color, sorted.Single(s => s.SchoolCode == "G").Color);
            // F has a different login from A but the same colour, so colours are reused across
            // logins.
            Assert.Equal(sorted.Single(s => s.SchoolCode == "A").Color, sorted.Single(s => s.SchoolCode == "F").Color);
            Assert.NotEqual(sorted.Single(s => s.SchoolCode == "A").Color, sorted.Single(s => s.SchoolCode == "B").Color);
        }

        [Fact]
        public void RefreshingTheStoredList_AddsNewCodes_DropsVanishedOnes_AndSharesTheLoginState()
        {
            var stored = new List<EvveVikUserSchoolDto> { School("A", "r1", true), School("B", "r2", false) };
            var fromServer = new List<EvveVikUserSchoolDto> { School("A", "r1", false), School("C", "r1", false), School("D", "r3", false) };

            var result = new AccountBL().RefreshLocalDBSchoolList(stored, fromServer);

            // The server's order decides the result, and B is dropped because the server no longer
            // sends it.
            Assert.Equal(new[] { "A", "C", "D" }, result.Select(s => s.SchoolCode));
            // A keeps its stored login state even though the server reports it signed out. C picks
            // up that state by sharing A's login r1.
            Assert.True(result.Single(s => s.SchoolCode == "A").IsAuthenticated);
            Assert.True(result.Single(s => s.SchoolCode == "C").IsAuthenticated);
            Assert.False(result.Single(s => s.SchoolCode == "D").IsAuthenticated);
        }
    }
}
