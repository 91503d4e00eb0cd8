/*
 * Click callback contract that passes the integer id of an incident item.
 */
namespace EvveVik.Android.Classes
{
    public interface IIncidentItemClickListener
    {
        void IncidentItemClick(int incidentId);
    }
}
