using System;
using CasMenuBLL;
using CasMenuModels;

namespace Example
{
    class Program
    {
        static void Main()
        {
            // What the front end does: every province, and under each its own cities.
            foreach (Province province in new ProvinceManager().GetAllProvince())
            {
                Console.WriteLine(province.ProvinceId + " " + province.ProvinceName);
                foreach (City city in new CityManager().GetAllByProId(province.ProvinceId))
                {
                    Console.WriteLine("    " + city.CityId + " " + city.CityName);
                }
            }
        }
    }
}
