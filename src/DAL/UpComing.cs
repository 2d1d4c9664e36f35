/*
 * Wraps the upcoming-items stored procedures. Each method builds its own SqlCommand and
 * DatabaseGateway from the caller's connection string and closes the connection in finally, so
 * calls share no state. GetUpComingList returns a DataSet table named List. AddUpComing and
 * UpdateUpComing send an UpcomingInfo's name, release date and image text, and GetUpComingData
 * maps one row back into an UpcomingInfo. ReleaseDate travels as text: BuildInfoRecord stores it
 * with ToString and the write methods parse it back with Convert.ToDateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FreePlaySystem.Data;
using System.Data.SqlClient;
using FreePlaySystem;

/// <summary>
///  This class is used as the data access layer  for     'UpComing'
/// </summary>
namespace FreePlaySystem.DAL
{
    /// <summary>
    /// Has no fields, so any instance can be used for any connection string.
    /// </summary>
    internal class UpComing
    {
        # region "Methods"
        /// <summary>
        /// Fills a table named List from spGetUpComingList; callers must read it by that name. The
        /// connection is already open when Fill runs, so the finally block is what closes it.
        /// </summary>
        public DataSet GetUpComingList(string strDBConn)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            DataSet ds = new DataSet();
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetUpComingList";

                cmdCommand.Parameters.Clear();
                SqlDataAdapter myAdapter = new SqlDataAdapter(cmdCommand);
                myAdapter.Fill(ds, "List");
                return ds;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Inserts an upcoming item and returns the procedure's scalar as an int. A procedure that
        /// selects nothing yields 0, and a DBNull result throws InvalidCastException.
        /// </summary>
        public int AddUpComing(string strDBConn, UpcomingInfo oInfo)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);

            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spAddUpComing";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varName", oInfo.CategoryName, 50));
                // An unparseable ReleaseDate string throws FormatException here, before the insert
                // runs.
                cmdCommand.Parameters.Add(dbDataAccess.CreateDateParameter("@dteReleaseDate", Convert.ToDateTime(oInfo.ReleaseDate)));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtImage", oInfo.ImagePath));
                return Convert.ToInt32(cmdCommand.ExecuteScalar());
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }

        /// <summary>
        /// Unlike AddUpComing it returns nothing, so a caller cannot tell whether any row matched
        /// UpComingID.
        /// </summary>
        public void UpdateUpComing(string strDBConn, UpcomingInfo oInfo)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spUpdateUpComing";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@pkUpComingID", oInfo.UpComingID));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varName", oInfo.CategoryName, 50));
                cmdCommand.Parameters.Add(dbDataAccess.CreateDateParameter("@dteReleaseDate", Convert.ToDateTime(oInfo.ReleaseDate)));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtImage", oInfo.ImagePath));
                cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Returns a fresh UpcomingInfo rather than null when no row matches upComingID, so callers
        /// should check UpComingID for 0.
        /// </summary>
        public UpcomingInfo GetUpComingData(string strDBConn, int upComingID)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);

            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetUpComingData";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@pkUpComingID", upComingID));

                // BuildInfoRecord reads from the reader before finally closes the connection, so
                // the returned object keeps the values already read.
                SqlDataReader myReader = cmdCommand.ExecuteReader();
                return BuildInfoRecord(myReader);
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Reads only the first row. The int and string casts throw InvalidCastException if a
        /// column type differs, and DBNull becomes 0 or string.Empty.
        /// </summary>
        private UpcomingInfo BuildInfoRecord(SqlDataReader oReader)
        {
            UpcomingInfo info = new UpcomingInfo();
            if (oReader.HasRows)
            {
                oReader.Read();
                info.UpComingID = oReader["pkUpComingID"] != DBNull.Value ? (int)oReader["pkUpComingID"] : 0;
                info.CategoryName = oReader["varName"] != DBNull.Value ? (string)oReader["varName"] : string.Empty;
                // ToString writes the date in the current culture's format; UpdateUpComing later
                // parses it with Convert.ToDateTime, so both must run under the same culture.
                info.ReleaseDate = oReader["dteReleaseDate"] != DBNull.Value ? oReader["dteReleaseDate"].ToString() : string.Empty;
                info.ImagePath = oReader["txtImage"] != DBNull.Value ? (string)oReader["txtImage"] : string.Empty;
            }
            return info;
        }
        /// <summary>
        /// Passes the selected IDs as one string to spDeleteSelectedUpComings and returns nothing.
        /// </summary>
        public void DeleteSelectedUpComings(string strDBConn, string strSelectedIDs)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spDeleteSelectedUpComings";

                cmdCommand.Parameters.Clear();
                // A size of -1 is the ADO.NET marker for a max-length value, so the ID list is not
                // cut to a fixed width.
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varUpComingIDs", strSelectedIDs, -1));
                cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Runs spGetUpComingImages with a type code of up to 20 characters. It returns the
        /// txtImage value of the first row, or string.Empty when there are no rows or the value is
        /// DBNull.
        /// </summary>
        public string GetUpComingImages(string strDBConn, string strType)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            string Img = string.Empty;
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetUpComingImages";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varType", strType, 20));

                SqlDataReader myReader = cmdCommand.ExecuteReader();
                // Only the first row is read; any further rows the procedure returns are ignored.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    Img = myReader["txtImage"] != DBNull.Value ? (string)myReader["txtImage"] : string.Empty;
                }
                return Img;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        # endregion
    }
}
