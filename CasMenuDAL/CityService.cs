/*
 * Reads the cities of one province from the City table into a list of City objects. GetAllByProId
 * opens its own connection from WebCon.connString for each call, binds the province id as an
 * integer parameter, and copies each row's name and id into a new City. No query state is kept
 * between calls. The dispose pattern only releases the inner Component, and the finalizer path
 * skips even that.
 */
using System;
using System.Collections.Generic;
using WebHelp;
using CasMenuModels;

namespace CasMenuDAL
{
    public class CityService : IDisposable
    {
        private System.ComponentModel.Component component = new System.ComponentModel.Component();
        private bool disposed = false;

        public CityService()
        {
        }

        ~CityService()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    component.Dispose();
                }
                disposed = true;
            }
        }

        //取得一个省的所有城市
        public List<City> GetAllByProId(int ProvinceId)
        {
            //声明一个泛型
            List<City> list = new List<City>();
            // The province id goes in as a parameter, not into the SQL text. With no ORDER BY,
            // rows come back in whatever order the server returns.
            string sql = "select CityName,CityId from City where ProvinceId=@ProvinceId";
            using System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(WebHelp.WebCon.connString);
            connection.Open();
            using System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(sql, connection);
            System.Data.SqlClient.SqlParameter[] parames = { 
                new System.Data.SqlClient.SqlParameter("@ProvinceId", System.Data.SqlDbType.Int, 4) 
                                                       };
            parames[0].Value = ProvinceId;
            command.Parameters.AddRange(parames);
            using System.Data.SqlClient.SqlDataReader dr = command.ExecuteReader();

            while (dr.Read())
            {
                City City = new City();
                City.CityName = dr["CityName"].ToString();
                // A NULL CityId becomes an empty string here, and Convert.ToInt32 then throws a
                // FormatException.
                City.CityId = Convert.ToInt32(dr["CityId"].ToString());
                //添加
                list.Add(City);
            }

            // The using declarations above also release reader, command and connection if an exception is thrown.
            dr.Dispose();
            dr.Close();
            command.Dispose();
            connection.Dispose();
            connection.Close();
            // An unknown province id yields an empty list, not null.
            return list;
        }
    }
}
