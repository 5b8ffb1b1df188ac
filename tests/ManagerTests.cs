/*
 * Launches a Python server on port 14330, loaded with the schema and test data, and waits until
 * that port accepts connections. It then checks the province and city managers against that data.
 * Through IClassFixture, xUnit builds one StandIn for every test in ManagerTests and disposes it
 * afterward, which kills the process. Results are turned into "id name" strings and sorted, so the
 * order of rows from the query does not matter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using CasMenuBLL;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs stubs/sqlserver.py on the port of App.config, with the schema and tests/data.sql.
    /// </summary>
    public class StandIn : IDisposable
    {
        private readonly Process process;

        public StandIn()
        {
            // Four levels up from the build output directory is the folder holding stubs,
            // CasMenuDAL and tests.
            string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            process = Process.Start("python3", new[] { Path.Combine(root, "stubs/sqlserver.py"), "14330",
                Path.Combine(root, "CasMenuDAL/CasMenu.sql"), Path.Combine(root, "tests/data.sql") });
            // Tries up to 101 connections, 100 ms apart. The filter stops catching at i = 100, so
            // a server that never listens makes the constructor throw after about 10 seconds.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 14330)) return;
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    public class ManagerTests : IClassFixture<StandIn>
    {
        [Fact]
        public void GetAllProvinceListsEveryProvince()
        {
            var provinces = new ProvinceManager().GetAllProvince().Select(p => p.ProvinceId + " " + p.ProvinceName);
            Assert.Equal(new[] { "1 河北省", "2 广东省" }, provinces.OrderBy(p => p));
        }

        [Fact]
        public void GetAllByProIdListsOnlyThatProvincesCities()
        {
            var cities = new CityManager().GetAllByProId(1).Select(c => c.CityId + " " + c.CityName);
            Assert.Equal(new[] { "1 石家庄", "2 唐山" }, cities.OrderBy(c => c));
            // An unknown province id gives an empty list, not an exception.
            Assert.Empty(new CityManager().GetAllByProId(99));
            // A row that can't be read throws, and its connection still goes back to the pool of one.
            Assert.Throws<FormatException>(() => new CityManager().GetAllByProId(2));
            Assert.Equal(2, new CityManager().GetAllByProId(1).Count);
        }
    }
}
