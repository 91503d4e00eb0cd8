/*
 * Holds a grade's id, name and selection flag; Clone copies the id and name but always returns the
 * copy unselected.
 */
namespace EvveVik.Android.Models
{
    public class GradesListData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsSelected { get; set; }


        public GradesListData Clone()
        {
            return new GradesListData
            {
                Id=this.Id,
                Name=this.Name,
                IsSelected=false
            };
        }
    }
}
