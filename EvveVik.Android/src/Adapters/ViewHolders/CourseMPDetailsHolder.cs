/*
 * Caches a row's description and grades text views, found once by id when the holder is created.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

namespace EvveVik.Android.Adapters.ViewHolders
{
    /// <summary>
    /// CourseMPDetailsHolder
    /// </summary>
    public class CourseMPDetailsHolder : RecyclerView.ViewHolder
    {
        public TextView Description { get; set; }
        public TextView Grades { get; set; }
        /// <summary>
        /// Parameterized  Cons
        /// </summary>
        public CourseMPDetailsHolder(View itemView) : base(itemView)
        {
            // Description comes from the lblStudentName view and Grades from lblCourseName.
            Description = itemView.FindViewById<TextView>(Resource.Id.lblStudentName);
            Grades = itemView.FindViewById<TextView>(Resource.Id.lblCourseName);
        }
    }
}
