/*
 * Holds one city's numeric id and display name, with no province link.
 */
namespace CasMenuModels
{
    public class City
    {
        public int CityId { get; set; }
        public string CityName { get; set; }
    }
}
