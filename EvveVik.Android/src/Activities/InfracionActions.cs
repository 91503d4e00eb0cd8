/*
 * Declares an internal class whose only member is an empty constructor.
 */
namespace EvveVik.Android.Activities
{
    internal class InfracionActions
    {
        public InfracionActions()
        {
        }
    }
}
