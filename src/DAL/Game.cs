/*
 * Wraps the game stored procedures with one method each: add, update, delete a batch, the view and
 * download counters, lists, search and loading one game. Every public method follows the same
 * steps. It builds a new DatabaseGateway from the connection string it is given, opens a
 * connection on a fresh SqlCommand, names a stored procedure, attaches parameters, and runs it
 * with ExecuteScalar, ExecuteNonQuery, a SqlDataAdapter fill or a reader. No connection or command
 * is kept between calls, so the methods can be called in any order, and each closes its connection
 * in a finally block. GetGameData is the only reader path and hands its reader to
 * BuildGameInfoRecord, which maps the columns into a GameInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FreePlaySystem;
using FreePlaySystem.Data;

namespace FreePlaySystem.DAL
{
    /// <summary>
    /// Holds no fields; each call receives its connection string as an argument, so one instance
    /// can be used against different databases.
    /// </summary>
    class Game
    {
        /// <summary>
        /// Inserts a game and returns the first column of the first row that spAddGame yields, as
        /// an int. A result with no rows gives a null scalar, which Convert.ToInt32 turns into 0. A
        /// DBNull in that cell makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        public int AddGame(string strDBConn, GameInfo objectToAdd) {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);

            try
            {
                // Assigned inside the try so that, if OpenConnection throws, Connection stays null
                // and the null-conditional Close in finally does nothing instead of throwing over
                // the original exception.
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spAddGame";

                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varGameTitle", objectToAdd.Title, 100));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMetaTitle", objectToAdd.MetaTitle, 200));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMetaDescription", objectToAdd.MetaDescription, 200));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMetaKeyWord", objectToAdd.MetaKeyword, 200));
                // ReleaseDate is the same string that BuildGameInfoRecord produces with ToString,
                // so a game loaded by GetGameData can be passed back here without conversion.
                objCmd.Parameters.Add(objDB.CreateDateParameter("@ReleaseDate", objectToAdd.ReleaseDate));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@varSystemRequirements", objectToAdd.SystemRequirements));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@varOverview", objectToAdd.Overview));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@varFeatures", objectToAdd.Features));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage1", objectToAdd.Image1));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage2", objectToAdd.Image2));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage3", objectToAdd.Image3));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage4", objectToAdd.Image4));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtTrailerLink", objectToAdd.TrailerLink));
                // The download link is sent only when it differs from string.Empty. An empty link
                // leaves @txtDownloadLink out of the call entirely, while a null link still passes
                // this test and is added with a null value.
                if (objectToAdd.DownloadLink != string.Empty)
                {
                    objCmd.Parameters.Add(objDB.CreateStringParameter("@txtDownloadLink", objectToAdd.DownloadLink, 255));
                }
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            finally {
                // Runs both on success and on any exception; on success the return value has
                // already been computed, so closing here does not affect it.
                objCmd.Connection?.Close();
            }
        }
        public void UpdateGame(string strDBConn, GameInfo ObjectToUpdate) {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spUpdateGame";

                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkGameID", ObjectToUpdate.GameID));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varGameTitle", ObjectToUpdate.Title, 100));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMetaTitle", ObjectToUpdate.MetaTitle, 200));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMetaDescription", ObjectToUpdate.MetaDescription, 200));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMetaKeyWord", ObjectToUpdate.MetaKeyword, 200));
                objCmd.Parameters.Add(objDB.CreateDateParameter("@ReleaseDate", ObjectToUpdate.ReleaseDate));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@varSystemRequirements", ObjectToUpdate.SystemRequirements));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@varOverview", ObjectToUpdate.Overview));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@varFeatures", ObjectToUpdate.Features));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage1", ObjectToUpdate.Image1));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage2", ObjectToUpdate.Image2));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage3", ObjectToUpdate.Image3));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage4", ObjectToUpdate.Image4));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtTrailerLink", ObjectToUpdate.TrailerLink));
                // Uses the same empty-string test as AddGame, but here the link goes through
                // CreateTextParameter with no width instead of a string parameter of width 255.
                if (ObjectToUpdate.DownloadLink != string.Empty)
                {
                    objCmd.Parameters.Add(objDB.CreateTextParameter("@txtDownloadLink", ObjectToUpdate.DownloadLink));
                }
                // The affected-row count that ExecuteNonQuery returns is discarded, so the caller
                // cannot tell whether any row matched the ID.
                objCmd.ExecuteNonQuery();
            }
            finally { 
                objCmd.Connection?.Close();
            }

        }
        /// <summary>
        /// Runs spUpdateGameDownloadCounter for one game ID and returns the first column of its
        /// first row as an int. If the procedure returns no row, Convert.ToInt32(null) gives 0.
        /// </summary>
        public int UpdateGameDownloadCounter(string strDBConn, int intGameID) {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spUpdateGameDownloadCounter";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkGameID", intGameID));
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            finally {
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Same steps as UpdateGameDownloadCounter, but the procedure name uses the plural "Views"
        /// (spUpdateGameViewsCounter).
        /// </summary>
        public int UpdateGameViewCounter(string strDBConn, int intGameID) {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spUpdateGameViewsCounter";

                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkGameID", intGameID));
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }
        public DataSet GetGamePreviewList(string strDBConn, string strQuery)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            DataSet objDt = new DataSet();
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetAllGames";
                objCmd.Parameters.Clear();
                // The adapter holds a reference to objCmd, not a copy of it, so the parameter
                // added on the next line is still sent when Fill runs.
                SqlDataAdapter ObjAdap = new SqlDataAdapter(objCmd);
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varQUERY", strQuery, 50));
                // The connection is already open, so Fill leaves it open and the finally block
                // closes it. Had the connection been closed, Fill would open it and close it again
                // itself.
                ObjAdap.Fill(objDt, "GamePreviewList");
                return objDt;
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }

        /// <summary>
        /// Runs spGameSearch and puts the rows into a table with the same name GetGamePreviewList
        /// uses, GamePreviewList, so both results expose their rows under one table name.
        /// </summary>
        public DataSet GetGameSearchResult(string strDBConn, string strSearchCriteria, string strType)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            DataSet objDt = new DataSet();
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGameSearch";
                objCmd.Parameters.Clear();
                SqlDataAdapter ObjAdap = new SqlDataAdapter(objCmd);
                
                // An empty criteria string leaves @varSearchCriteria off the call, so the
                // procedure runs with only @varTYPE. A null criteria still passes this test and is
                // sent as a null value.
                if (strSearchCriteria != string.Empty)
                {
                    objCmd.Parameters.Add(objDB.CreateStringParameter("@varSearchCriteria", strSearchCriteria, 150));
                }
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varTYPE", strType, 50));
                ObjAdap.Fill(objDt, "GamePreviewList");

                return objDt;
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Takes no filter and sends no parameters; it fills a table named GameList from
        /// spGetGameList.
        /// </summary>
        public DataSet GetGameList(string strDBConn)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            DataSet objDt = new DataSet();

            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetGameList";
                objCmd.Parameters.Clear();
                SqlDataAdapter ObjAdap = new SqlDataAdapter(objCmd);
                ObjAdap.Fill(objDt, "GameList");
                return objDt;
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Loads one game by ID. BuildGameInfoRecord reads the reader completely before the finally
        /// block closes the connection, and this order matters because a SqlDataReader cannot be
        /// read after its connection is closed.
        /// </summary>
        public GameInfo GetGameData(string strDBConn, int intGameID)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);

            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetGameData";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkGameID", intGameID));
                SqlDataReader objReader = objCmd.ExecuteReader();

                return BuildGameInfoRecord(objReader);
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Maps only the first row; any further rows are ignored. With no rows, the new GameInfo is
        /// returned untouched, so an unknown ID produces GameInfo's defaults rather than null or an
        /// exception. Each DBNull becomes 0 or string.Empty. The direct (int) and (string) casts
        /// throw InvalidCastException if a column arrives as another type.
        /// </summary>
        private GameInfo BuildGameInfoRecord(SqlDataReader Reader)
        {
            GameInfo objGameInfo = new GameInfo();
            if (Reader.HasRows) {
                Reader.Read();

                objGameInfo.GameID = Reader["pkGameID"] != DBNull.Value ? (int)Reader["pkGameID"] : 0;
                objGameInfo.Title = Reader["varGameTitle"] != DBNull.Value ? (string)Reader["varGameTitle"] : string.Empty;
                objGameInfo.MetaTitle = Reader["varMetaTitle"] != DBNull.Value ? (string)Reader["varMetaTitle"] : string.Empty;
                objGameInfo.MetaDescription = Reader["varMetaDescription"] != DBNull.Value ? (string)Reader["varMetaDescription"] : string.Empty;
                objGameInfo.MetaKeyword = Reader["varMetaKeyWord"] != DBNull.Value ? (string)Reader["varMetaKeyWord"] : string.Empty;
                // If the column comes back as a DateTime, ToString formats it with the current
                // culture's date and time pattern, so the stored text includes a time part.
                objGameInfo.ReleaseDate = Reader["ReleaseDate"] != DBNull.Value ? Reader["ReleaseDate"].ToString() : string.Empty;
                objGameInfo.SystemRequirements = Reader["varSystemRequirements"] != DBNull.Value ? (string)Reader["varSystemRequirements"] : string.Empty;
                objGameInfo.Overview = Reader["varOverview"] != DBNull.Value ? (string)Reader["varOverview"] : string.Empty;
                objGameInfo.Features = Reader["varFeatures"] != DBNull.Value ? (string)Reader["varFeatures"] : string.Empty;
                objGameInfo.Image1 = Reader["txtImage1"] != DBNull.Value ? (string)Reader["txtImage1"] : string.Empty;
                objGameInfo.Image2 = Reader["txtImage2"] != DBNull.Value ? (string)Reader["txtImage2"] : string.Empty;
                objGameInfo.Image3 = Reader["txtImage3"] != DBNull.Value ? (string)Reader["txtImage3"] : string.Empty;
                objGameInfo.Image4 = Reader["txtImage4"] != DBNull.Value ? (string)Reader["txtImage4"] : string.Empty;
                objGameInfo.DownloadLink = Reader["txtDownloadLink"] != DBNull.Value ? (string)Reader["txtDownloadLink"] : string.Empty;
                objGameInfo.TrailerLink = Reader["txtTrailerLink"] != DBNull.Value ? (string)Reader["txtTrailerLink"] : string.Empty;
                objGameInfo.DownloadCounter = Reader["intDownloadsCounter"] != DBNull.Value ? (int)Reader["intDownloadsCounter"] : 0;
                objGameInfo.ViewCounter = Reader["intViewsCounter"] != DBNull.Value ? (int)Reader["intViewsCounter"] : 0;
            }
            return objGameInfo;
        }
        /// <summary>
        /// Passes the whole ID list to spDeleteSelectedGames as one string, and the procedure
        /// decides how to split it. A width of -1 is the SqlClient size for a MAX-length parameter,
        /// so the list is not limited to a fixed width.
        /// </summary>
        public void DeleteSelectedGames(string strDBConn, string strGameIDs)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spDeleteSelectedGames";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varGameIDs", strGameIDs, -1));
                objCmd.ExecuteNonQuery();
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }
    }
}
