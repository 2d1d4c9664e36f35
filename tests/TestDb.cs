using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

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

        /// <summary>The ids in a list's rows, in the list's order.</summary>
        public static int[] IDs(DataSet dsList, string strColumn)
        {
            return dsList.Tables[0].Rows.Cast<DataRow>().Select(r => (int)r[strColumn]).ToArray();
        }

        /// <summary>
        /// Adds rows until their ids, comma-separated, run past 500 characters, deletes them with one
        /// call, and gives the ids of those that the list still shows.
        /// </summary>
        public static int[] LeftAfterDeletingMany(Func<int> fnAdd, Action<string> fnDelete, Func<DataSet> fnList, string strColumn)
        {
            List<int> lstIDs = new List<int> { fnAdd() };
            while (string.Join(",", lstIDs).Length <= 500)
            {
                lstIDs.Add(fnAdd());
            }
            fnDelete(string.Join(",", lstIDs));
            return IDs(fnList(), strColumn).Intersect(lstIDs).ToArray();
        }

        /// <summary>The text properties of an info class, less those whose names start as given.</summary>
        public static PropertyInfo[] TextFields(Type objType, params string[] strLeftOut)
        {
            return objType.GetProperties()
                .Where(p => p.PropertyType == typeof(string) && !strLeftOut.Any(s => p.Name.StartsWith(s))).ToArray();
        }
    }
}
