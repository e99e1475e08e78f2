/*
 * Supplies one connection string for every test, starting the server from Shop.sql beside the test
 * assembly on first use and reusing it afterwards.
 */
using System;
using System.IO;
using SqlServerStandIn;

namespace IxdaTec.CodeGen.Tests
{
    /// <summary>
    /// 在回环地址的空闲端口上启动一次 SQL Server 替代品，载入示例库 Shop。
    /// </summary>
    internal static class StandIn
    {
        private static string _connectionString;

        public static string ConnectionString
        {
            get
            {
                // Locking on the type means concurrent first reads start only one server.
                lock (typeof(StandIn))
                {
                    if (_connectionString == null)
                    {
                        string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shop.sql"));
                        // Start(0) returns the chosen port, which goes into the connection string.
                        int port = new TdsServer(new Schema(script)).Start(0);
                        _connectionString = "server=127.0.0.1," + port + ";database=Shop;uid=sa;pwd=sa";
                    }
                    return _connectionString;
                }
            }
        }
    }
}
