/*
 * Grade level id and name with a selection flag kept out of JSON, plus a request naming a school
 * code and year.
 */
using Newtonsoft.Json;

namespace EvveVik.Entity
{
    public class GradeLevelResponse
    {
        public int ID { get; set; }

        public string Name { get; set; }

        [JsonIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Clone copies all three properties, including IsSelected, so the copy's selection can
        /// change without touching the original.
        /// </summary>
        public GradeLevelResponse Clone()
        {

            return new GradeLevelResponse()
            {
                ID = this.ID,
                Name = this.Name,
                IsSelected = this.IsSelected
            };
        }
    }

    public class DistrictGradeLvlRequest
    {
        public string SchoolCode { get; set; }
        public int YearId { get; set; }
    }
}
