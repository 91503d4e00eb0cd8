namespace EvveVik.Android.Common
{
    /// <summary>
    /// Saved as "selectedItemInSendToScreen": 0 all, 1 students, 2 staff, 3 grade levels.
    /// </summary>
    public enum SendTo
    {
        All = 0,
        Students = 1,
        Staff = 2,
        GradeLevel = 3
    }

    /// <summary>
    /// Request code of IndividualStudentActivity's next step.
    /// </summary>
    public enum NavigationModeEnum
    {
        Next = 1206
    }

    /// <summary>
    /// Request code of GradeLevelActivity's next step.
    /// </summary>
    public enum PrefenceResultEnum
    {
        GradeLevelAndContactAndRelationEmailtype = 1207
    }
}
