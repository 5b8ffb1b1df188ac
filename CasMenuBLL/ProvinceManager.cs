/*
 * Fetches the province list through a short-lived data-layer service.
 */
using System.Collections.Generic;
using CasMenuDAL;
using CasMenuModels;

namespace CasMenuBLL {
    public class ProvinceManager {
        public List<Province> GetAllProvince() {
            // Disposal runs after the query's result is handed back to the caller.
            using (ProvinceService service = new ProvinceService()) {
                return service.GetAllProvince();
            }
        }
    }
}
