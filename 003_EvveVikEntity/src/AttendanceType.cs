namespace EvveVik.Entity
{
	/// <summary>
	/// Explicit values, because the numbers themselves may be stored or sent.
	/// </summary>
	public enum AttendanceType {
		Absent = 0,
		Tardy = 1,
		Dismiss = 2,
		Other = 3
	}
}
