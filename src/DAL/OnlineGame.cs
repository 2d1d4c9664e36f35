/*
 * Reads and writes online game records through SQL Server stored procedures, one procedure per
 * method. Every method makes its own DatabaseGateway from the connection string passed in, runs
 * one stored-procedure command on the connection it opens, and closes that connection in a finally
 * block, so no state carries between calls and they can run in any order. Lists come back as
 * DataSets, writes return a scalar or a row count, and single games are mapped into OnlineGameInfo
 * by buildGameOnlineInfoRecord.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;
using FreePlaySystem.Data;


namespace FreePlaySystem.DAL
{
    internal class OnlineGame
    {
        /// <summary>
        /// Sends no parameters and returns all rows the procedure yields, in a table named
        /// OnlineGameList.
        /// </summary>
        public DataSet GetOnlineGameList(string conn)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(conn);
            DataSet record = new DataSet();

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText="spGetOnlineGameList";
                comm.Parameters.Clear();

                SqlDataAdapter adaptor = new SqlDataAdapter(comm);

                // The connection is already open, so Fill leaves it open afterwards; the finally
                // block is what closes it.
                adaptor.Fill(record, "OnlineGameList");
                return record;
            }
            finally
            {
                // Connection is still null if OpenConnection threw, and the null check keeps Close
                // from raising a NullReferenceException that would hide the original error.
                comm.Connection?.Close();
            }
        }

        /// <summary>
        /// Inserts a game from the fields of objectToAdd and returns the single value the procedure
        /// selects, converted to int.
        /// </summary>
        public int AddOnlineGame(string strDBConn, OnlineGameInfo objectToAdd)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spAddOnlineGame";
                comm.Parameters.Clear();

                // Sizes here are fixed per field (200, 500, 1000), while UpdateOnlineGame sends
                // most of these fields through CreateNvarCharParameter with no size.
                comm.Parameters.Add(dbConn.CreateStringParameter("@varTitle", objectToAdd.OnlineGameTitle, 200));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varMetaTitle", objectToAdd.OnlineGameMetaTitle, 200));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varMetaDescription", objectToAdd.OnlineGameMetaDescription, 200));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varDescription", objectToAdd.OnlineGameDescription, 500));
                comm.Parameters.Add(dbConn.CreateStringParameter("@nvarCode", objectToAdd.OnlineGameCode, 1000));
                comm.Parameters.Add(dbConn.CreateStringParameter("@nvarJSLibrary", objectToAdd.OnlineGameJsLibarary, 1000));
                comm.Parameters.Add(dbConn.CreateTextParameter("@txtPosterImage", objectToAdd.OnlineGamePosterImage));

                // ExecuteScalar reads the first column of the first row; with no row it yields
                // null, which Convert.ToInt32 turns into 0, and a numeric such as decimal 15
                // becomes 15.
                return Convert.ToInt32(comm.ExecuteScalar());
            }

            finally
            {
                comm.Connection?.Close();
            }

        }

        /// <summary>
        /// Deletes the games named in one ID string; this method neither splits nor checks the
        /// list, so its format is whatever spDeleteSelectedOnlineGame expects.
        /// </summary>
        internal void DeleteSelectedOnlineGame(string conn, string strOnlineGameIDs)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(conn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spDeleteSelectedOnlineGame";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateStringParameter("@varOnlineGameIDs", strOnlineGameIDs, -1));

                comm.ExecuteNonQuery();
            }
            finally
            {
                comm.Connection?.Close();
            }
        }

        /// <summary>
        /// The record is built from the reader inside the try because the finally closes the
        /// connection, and the reader cannot be read after that.
        /// </summary>
        public OnlineGameInfo GetOnlineGameData(string conn, int intOnlineGameID)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(conn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spGetOnlineGameData";
                comm.Parameters.Clear();
                comm.Parameters.Add(dbConn.CreateIntegerParameter("@pkGameID", intOnlineGameID));

                SqlDataReader dr = comm.ExecuteReader();

                return this.buildGameOnlineInfoRecord(dr);

            }
            finally
            {
                comm.Connection?.Close();

            }
        }

        /// <summary>
        /// Maps only the first row; with no rows it returns a new OnlineGameInfo with nothing set
        /// here. NULL columns become 0 or string.Empty, and other values are cast directly, so a
        /// column that is not exactly int or string (a bigint, say) throws InvalidCastException.
        /// </summary>
        private OnlineGameInfo buildGameOnlineInfoRecord(SqlDataReader oReader)
        {
            OnlineGameInfo oInfo = new OnlineGameInfo();

            if (oReader.HasRows)
            {
                // HasRows does not position the reader, so Read is needed to move onto the first
                // row.
                oReader.Read();

                oInfo.OnlineGameID = (oReader["pkGameID"] != DBNull.Value) ? (int)oReader["pkGameID"] : 0;
                oInfo.OnlineGameTitle = (oReader["varTitle"] != DBNull.Value) ? (string)oReader["varTitle"] : string.Empty;
                oInfo.OnlineGameMetaTitle = (oReader["varMetaTitle"] != DBNull.Value) ? (string)oReader["varMetaTitle"] : string.Empty;
                oInfo.OnlineGameMetaDescription = (oReader["varMetaDescription"] != DBNull.Value) ? (string)oReader["varMetaDescription"] : string.Empty;
                oInfo.OnlineGameDescription = (oReader["varDescription"] != DBNull.Value) ? (string)oReader["varDescription"] : string.Empty;
                oInfo.OnlineGameCode = (oReader["nvarCode"] != DBNull.Value) ? (string)oReader["nvarCode"] : string.Empty;
                oInfo.OnlineGameJsLibarary = (oReader["nvarJSLibrary"] != DBNull.Value) ? (string)oReader["nvarJSLibrary"] : string.Empty;
                oInfo.OnlineGamePosterImage = (oReader["txtPosterImage"] != DBNull.Value) ? (string)oReader["txtPosterImage"] : string.Empty;
                oInfo.OnlineGameViewsCounter = (oReader["intViewsCounter"] != DBNull.Value) ? (int)oReader["intViewsCounter"] : 0;
            }

            return oInfo;
        }

        /// <summary>
        /// Returns ExecuteNonQuery's count of affected rows: 0 when OnlineGameID matches nothing,
        /// or -1 if the procedure turns row counts off.
        /// </summary>
        public int UpdateOnlineGame(string strDBConn, OnlineGameInfo objectToAdd)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spUpdateOnlineGame";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateIntegerParameter("@pkGameID",objectToAdd.OnlineGameID));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varTitle", objectToAdd.OnlineGameTitle, 200));
                comm.Parameters.Add(dbConn.CreateNvarCharParameter("@varMetaTitle", objectToAdd.OnlineGameMetaTitle));
                comm.Parameters.Add(dbConn.CreateNvarCharParameter("@varMetaDescription", objectToAdd.OnlineGameMetaDescription));
                comm.Parameters.Add(dbConn.CreateNvarCharParameter("@varDescription", objectToAdd.OnlineGameDescription));
                comm.Parameters.Add(dbConn.CreateNvarCharParameter("@nvarCode", objectToAdd.OnlineGameCode));
                comm.Parameters.Add(dbConn.CreateNvarCharParameter("@nvarJSLibrary", objectToAdd.OnlineGameJsLibarary));
                comm.Parameters.Add(dbConn.CreateTextParameter("@txtPosterImage", objectToAdd.OnlineGamePosterImage));

                return comm.ExecuteNonQuery();
            }

            finally
            {
                comm.Connection?.Close();
            }

        }

        public DataSet GetOnlineGamePreviewList(string strDBConn, string strQuery)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);
            DataSet record = new DataSet();

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spGetAllOnlineGames";
                comm.Parameters.Clear();

                SqlDataAdapter adaptor = new SqlDataAdapter(comm);
                // Adding the parameter after the adapter is built still works, because the adapter
                // holds this same command object and Fill sends its parameters.
                comm.Parameters.Add(dbConn.CreateStringParameter("@varQUERY", strQuery, 150));

                adaptor.Fill(record, "OnlineGamePreviewList");
                return record;
            }

            finally
            {
                comm.Connection?.Close();
            }

        }

        /// <summary>
        /// The result table uses the same name as GetOnlineGamePreviewList, so callers can read
        /// either result the same way.
        /// </summary>
        public DataSet GetOnlineGameSearchResult(string strDBConn, string strSearchCriteria, string strType)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);
            DataSet record = new DataSet();

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spOnlineGameSearch";
                comm.Parameters.Clear();

                SqlDataAdapter adaptor = new SqlDataAdapter(comm);
                // An empty or null criteria omits @varSearchCriteria entirely instead of sending
                // null, while @varTYPE is always sent; for example ("", "x") sends only @varTYPE.
                if (strSearchCriteria != string.Empty && strSearchCriteria != null)
                {
                    comm.Parameters.Add(dbConn.CreateStringParameter("@varSearchCriteria", strSearchCriteria, 150));
                }
                comm.Parameters.Add(dbConn.CreateStringParameter("@varTYPE", strType, 150));

                adaptor.Fill(record, "OnlineGamePreviewList");
                return record;
            }

            finally
            {
                comm.Connection?.Close();
            }

        }

        /// <summary>
        /// Runs the views-counter procedure for one game and returns its scalar result as an int,
        /// or 0 when it returns no row.
        /// </summary>
        public int UpdateOnlineGameViewCounter(string strDBConn, int intGameID)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spUpdateOnlineGameViewsCounter";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateIntegerParameter("@pkGameID", intGameID));

                return Convert.ToInt32(comm.ExecuteScalar());
            }

            finally
            {
                comm.Connection?.Close();
            }

        }
    }
}
