/*
 * Rights for five modules, each held as a string rather than a bool.
 */
namespace EvveVik.Entity
{
    public class ModuleRights
    {
        public string Database { get; set; }
        public string Attendance { get; set; }
        public string ReportCards { get; set; }
        public string Scheduling { get; set; }
        public string Discipline { get; set; }
    }
}
