/*
 * Numeric codes for attendance states; the values skip 10.
 */
namespace EvveVik.Entity
{
	public enum AttendanceType {
		Absent = 0,
		Tardy = 1,
		Dismiss = 2,
		Other = 3,
		Present = 4,
		Authorized = 5,
		UnAuthorized = 6,
		TardyTo = 7,
		Absences = 8,
		Dismissals = 9,
		Others = 11,
		Unknown = 12
	}
}
