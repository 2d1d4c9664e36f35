using System;

namespace BackEnd.Tests
{
    /// <summary>
    /// The connection string every test hands to Controller: BACKEND_DB, or the SQL Server
    /// stand-in that stubs/start.sh starts on this machine.
    /// </summary>
    internal static class TestDb
    {
        public static readonly string strDBConn = Environment.GetEnvironmentVariable("BACKEND_DB")
            ?? "Data Source=127.0.0.1,1433;Initial Catalog=backend;User ID=sa;Password=sa";
    }
}
