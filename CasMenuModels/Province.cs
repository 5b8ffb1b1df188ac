/*
 * Holds one province's numeric id and display name, used to select its cities.
 */
namespace CasMenuModels
{
    public class Province
    {
        public int ProvinceId { get; set; }
        public string ProvinceName { get; set; }
    }
}
