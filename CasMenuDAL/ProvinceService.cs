/*
 * Loads every row of the Province table into a list of Province objects. GetAllProvince opens its
 * own connection from WebCon.connString, runs a select with no parameters, and copies each row's
 * id and name. The IDisposable members only release an inner Component and make repeated disposal
 * do nothing. They do not hold the connection, which lives for one call only.
 */
using System;
using System.Collections.Generic;
using WebHelp;
using System.Data.SqlClient;
using CasMenuModels;

namespace CasMenuDAL
{
    public class ProvinceService : IDisposable
    {
        private System.ComponentModel.Component component = new System.ComponentModel.Component();
        private bool disposed = false;

        public ProvinceService()
        {
        }

        ~ProvinceService()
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

        //取得所有的省份信息
        public List<Province> GetAllProvince()
        {
            //声明一个泛型
            List<Province> list = new List<Province>();
            string sql = "select ProvinceId,ProvinceName from Province";
            using SqlConnection connection = new SqlConnection(WebCon.connString);
            connection.Open();
            using SqlCommand command = new SqlCommand(sql, connection);
            using SqlDataReader dr = command.ExecuteReader();

            while (dr.Read())
            {
                Province Province = new Province();
                // A NULL ProvinceId turns into an empty string, which makes int.Parse throw a
                // FormatException.
                Province.ProvinceId = int.Parse(dr["ProvinceId"].ToString());
                Province.ProvinceName = dr["ProvinceName"].ToString();
                //添加
                list.Add(Province);
            }
            //释放命令行和关闭链接
            dr.Dispose();
            dr.Close();
            command.Dispose();
            // If reading throws, the using declarations above return the connection to the pool instead.
            connection.Dispose();
            connection.Close();
            // Returns an empty list when the table has no rows.
            return list;
        }
    }
}
