/*
 * Stores a user request by running one stored procedure with fields from a RequestInfo, and
 * returns the procedure's scalar result as an int.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;
using FreePlaySystem.Data;

namespace FreePlaySystem.DAL
{
    internal class Request
    {
        public int AddRequest(string strDBConn, RequestInfo oInfo)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spAddRequest";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateStringParameter("@varUserName", oInfo.Name, 50));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varUserEmail", oInfo.Email, 50));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varType", oInfo.Type, 50));
                // The Other property goes out as @varTypeDetails, and each of the five strings is
                // sized at 50.
                comm.Parameters.Add(dbConn.CreateStringParameter("@varTypeDetails", oInfo.Other, 50));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varTitle", oInfo.Title, 50));

                // A result with no row converts to 0.
                return Convert.ToInt32(comm.ExecuteScalar());
            }

            finally
            {
                comm.Connection?.Close();
            }

        }
    }
}
