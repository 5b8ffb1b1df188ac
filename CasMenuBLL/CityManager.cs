/*
 * Fetches a province's cities through a short-lived data-layer service.
 */
using System.Collections.Generic;
using CasMenuDAL;
using CasMenuModels;

namespace CasMenuBLL {
    public class CityManager {
        public List<City> GetAllByProId(int ProvinceId) {
            // The service is disposed only after its list has been returned.
            using (CityService service = new CityService()) {
                return service.GetAllByProId(ProvinceId);
            }
        }
    }
}
