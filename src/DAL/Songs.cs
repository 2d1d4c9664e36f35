/*
 * Wraps each songs-related stored procedure in a method that builds its own SqlCommand and
 * DatabaseGateway from the caller's connection string, so no connection or state is shared between
 * calls. Lists come back as DataSets filled by a SqlDataAdapter under a fixed table name. Single
 * records are mapped from the first reader row by the private build methods. Inserts return the
 * procedure's scalar result as an int, and updates return the affected-row count. A song post's
 * fkID is read from the fkAID column, and GetSongsPostList filters on that same value. Every
 * method closes its connection in finally, whether the call succeeded or threw.
 */
using System;
using System.Data;
using FreePlaySystem.Data;
using System.Data.SqlClient;
using FreePlaySystem;

/// <summary>
///  This class is used as the data access layer  for     'Songs'
/// </summary>
namespace FreePlaySystem.DAL
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls, each with its own connection
    /// string.
    /// </summary>
    internal class Songs
    {
        # region "Methods"
        /// <summary>
        /// Runs spGetSongsList with no parameters and returns a new DataSet whose filled table is
        /// named SongsList; callers must look the table up by that name.
        /// </summary>
        public DataSet GetSongsList(string conn)
        {
            SqlCommand cmdCommand = new SqlCommand();
            // A fresh gateway is made on every call and nothing is cached between methods, so each
            // call gets its connection from the gateway on its own.
            DatabaseGateway dbDataAccess = new DatabaseGateway(conn);
            DataSet ds = new DataSet();
            try
            {
                // If OpenConnection throws, Connection is never assigned, which is why the finally
                // block uses ?. rather than calling Close on a null reference.
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetSongsList";

                cmdCommand.Parameters.Clear();
                SqlDataAdapter myAdapter = new SqlDataAdapter(cmdCommand);
                // Fill leaves an already-open connection open after reading, so the finally block
                // is what actually closes it.
                myAdapter.Fill(ds, "SongsList");
                return ds;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Same pattern as GetSongsList, but it runs spGetAlbumList and puts the rows in a table
        /// named AlbumList.
        /// </summary>
        public DataSet GetAlbumList(string conn)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(conn);
            DataSet ds = new DataSet();
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetAlbumList";

                cmdCommand.Parameters.Clear();
                SqlDataAdapter myAdapter = new SqlDataAdapter(cmdCommand);
                myAdapter.Fill(ds, "AlbumList");
                return ds;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Inserts a song through spAddSongs. It sends the object's fields with widths of 50, 100
        /// or 200 passed to the gateway, and returns the procedure's first-row, first-column value
        /// converted to an int.
        /// </summary>
        public int AddSongs(string strDBConn, SongsInfo objectToAdd)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);

            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spAddSongs";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongCategory", objectToAdd.SongsCategory, 50));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongTitle", objectToAdd.SongsTittle, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongMetaTitle", objectToAdd.SongsMetaTittle, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMetaKeyWords", objectToAdd.SongsMetaKeyWord, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMetaDescription", objectToAdd.SongsDescription, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMusicDirector", objectToAdd.SongsMusicDirector, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMusicLyricist", objectToAdd.SongsLyricist, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSinger", objectToAdd.SongsSinger, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink320", "1212"));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink120", "1212"));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtSongPosterImage", objectToAdd.SongsPosterImage));
                // Convert.ToDateTime parses dteReleaseDate, which the build method fills as text,
                // using the current culture. A string it cannot parse throws FormatException here,
                // before the procedure runs, and the finally block still closes the connection.
                cmdCommand.Parameters.Add(dbDataAccess.CreateDateParameter("@dteSongReleaseDate", Convert.ToDateTime(objectToAdd.dteReleaseDate)));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varAlbumName", objectToAdd.AblumName, 100));

                // ExecuteScalar returns null when the procedure yields no rows, and
                // Convert.ToInt32 turns that into 0; a DBNull result throws InvalidCastException;
                // a numeric scalar such as a decimal 42 becomes the int 42.
                return Convert.ToInt32(cmdCommand.ExecuteScalar());
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Sends the whole ID list to spDeleteSelectedSongs as one string, in whatever format the
        /// procedure splits, and returns nothing, so the caller cannot see how many rows were
        /// removed.
        /// </summary>
        public void DeleteSelectedSongs(string conn, string strSongIDs)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(conn);
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spDeleteSelectedSongs";

                cmdCommand.Parameters.Clear();
                // Passes -1 as the size where other calls pass a fixed width; in ADO.NET a size of
                // -1 marks a max-length value, so a long list of IDs is not held to a set width.
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongIDs", strSongIDs, -1));
                cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Looks up one song by ID and maps the first row. When no row matches, the caller gets a
        /// new SongsInfo with its default values rather than null.
        /// </summary>
        public SongsInfo GetSongsData(string conn, int intSongsID)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(conn);

            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetSongsData";
                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@pkSongID", intSongsID));

                // The reader is consumed inside buildSongsInfoRecord before finally closes the
                // connection, so the returned object holds values already read and not a live
                // reader.
                SqlDataReader myReader = cmdCommand.ExecuteReader();
                return buildSongsInfoRecord(myReader);
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Reads at most the first row, and any further rows are ignored. A DBNull column falls
        /// back to 0 or string.Empty. The direct casts need exact column types: an (int) cast on a
        /// bigint column throws InvalidCastException.
        /// </summary>
        private SongsInfo buildSongsInfoRecord(SqlDataReader oReader)
        {
            SongsInfo info = new SongsInfo();
            if (oReader.HasRows)
            {
                oReader.Read();
                info.SongsID = oReader["pkSongID"] != DBNull.Value ? (int)oReader["pkSongID"] : 0;
                info.SongsCategory = oReader["varSongCategory"] != DBNull.Value ? (string)oReader["varSongCategory"] : string.Empty;
                info.SongsTittle = oReader["varSongTitle"] != DBNull.Value ? (string)oReader["varSongTitle"] : string.Empty;
                info.SongsMetaTittle = oReader["varSongMetaTitle"] != DBNull.Value ? (string)oReader["varSongMetaTitle"] : string.Empty;
                info.SongsMetaKeyWord = oReader["varMetaKeyWords"] != DBNull.Value ? (string)oReader["varMetaKeyWords"] : string.Empty;
                info.SongsDescription = oReader["varMetaDescription"] != DBNull.Value ? (string)oReader["varMetaDescription"] : string.Empty;
                info.SongsMusicDirector = oReader["varMusicDirector"] != DBNull.Value ? (string)oReader["varMusicDirector"] : string.Empty;
                info.SongsLyricist = oReader["varMusicLyricist"] != DBNull.Value ? (string)oReader["varMusicLyricist"] : string.Empty;
                info.SongsSinger = oReader["varSinger"] != DBNull.Value ? (string)oReader["varSinger"] : string.Empty;
                info.SongsOnlinePlayLink320 = oReader["txtOnlinePlayLink320"] != DBNull.Value ? (string)oReader["txtOnlinePlayLink320"] : string.Empty;
                info.SongsOnlinePlayLink120 = oReader["txtOnlinePlayLink120"] != DBNull.Value ? (string)oReader["txtOnlinePlayLink120"] : string.Empty;
                info.SongsPosterImage = oReader["txtSongPosterImage"] != DBNull.Value ? (string)oReader["txtSongPosterImage"] : string.Empty;
                // Stores the release date as text through ToString, so its format follows the
                // current culture. AddSongs and UpdateSongs parse it back with Convert.ToDateTime,
                // and the round trip holds only when both sides run under the same culture.
                info.dteReleaseDate = oReader["dteSongReleaseDate"] != DBNull.Value ? oReader["dteSongReleaseDate"].ToString() : string.Empty;
                // ToString is used here instead of a cast, so this column can be any type without
                // throwing.
                info.AblumName = oReader["varAlbumName"] != DBNull.Value ? oReader["varAlbumName"].ToString() : string.Empty;
            }
            return info;
        }
        public int UpdateSongs(string strDBConn, SongsInfo objectToAdd)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spUpdateSongs";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@pkSongID", objectToAdd.SongsID));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongCategory", objectToAdd.SongsCategory, 50));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongTitle", objectToAdd.SongsTittle, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongMetaTitle", objectToAdd.SongsMetaTittle, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMetaKeyWords", objectToAdd.SongsMetaKeyWord, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMetaDescription", objectToAdd.SongsDescription, 200));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMusicDirector", objectToAdd.SongsMusicDirector, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varMusicLyricist", objectToAdd.SongsLyricist, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSinger", objectToAdd.SongsSinger, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink320", "12"));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink120", "12"));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtSongPosterImage", objectToAdd.SongsPosterImage));
                // Same parse as in AddSongs: an unparseable date string throws FormatException
                // before the update is sent.
                cmdCommand.Parameters.Add(dbDataAccess.CreateDateParameter("@dteSongReleaseDate", Convert.ToDateTime(objectToAdd.dteReleaseDate)));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varAlbumName", objectToAdd.AblumName, 100));

                return cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }


        }
        public DataSet GetAllSongsType(string strDBConn,string strSongsCat, string strGetType)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            DataSet ds = new DataSet();
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetAllSongs";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@Categroy", strSongsCat, 30));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varTYPE", strGetType, 10));


                SqlDataAdapter myAdapter = new SqlDataAdapter(cmdCommand);
                myAdapter.Fill(ds, "AllSongs");
                return ds;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        public DataSet GetAllSongsTypeSearch(string strDBConn, string strSongSearchCat, string strGetType, string strSearchCriteria)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            DataSet ds = new DataSet();
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetAllSongs";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@Categroy", strSongSearchCat, 30));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varTYPE", strGetType, 10));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSearchCriteria", strSearchCriteria, 255));


                SqlDataAdapter myAdapter = new SqlDataAdapter(cmdCommand);
                myAdapter.Fill(ds, "AllSongs");
                return ds;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Adds a song post through spAddSongsPost. It passes the album name rather than an ID,
        /// plus the song name and both play links, and returns the scalar result the same way
        /// AddSongs does, with null becoming 0.
        /// </summary>
        public int AddSongPost(string strDBConn, SongPostInfo objectToAdd)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);

            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spAddSongsPost";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varAlbumName", objectToAdd.AblumName, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongName", objectToAdd.SongName, 100));             
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink320", objectToAdd.SongsOnlinePlayLink320));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink120", objectToAdd.SongsOnlinePlayLink120));

                return Convert.ToInt32(cmdCommand.ExecuteScalar());
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        public int UpdateSongPost(string strDBConn, SongPostInfo objectToAdd)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(strDBConn);
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spUpdateSongsPost";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@pkSID", objectToAdd.SongID));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varAlbumName", objectToAdd.AblumName, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateStringParameter("@varSongName", objectToAdd.SongName, 100));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink320", objectToAdd.SongsOnlinePlayLink320));
                cmdCommand.Parameters.Add(dbDataAccess.CreateTextParameter("@txtOnlinePlayLink120", objectToAdd.SongsOnlinePlayLink120));
                return cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Fetches one post by its key and returns an empty SongPostInfo instead of null when
        /// nothing matches.
        /// </summary>
        public SongPostInfo GetSongPostData(string conn, int intSongsID)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(conn);

            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetSongsPostData";
                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@pkSID", intSongsID));

                SqlDataReader myReader = cmdCommand.ExecuteReader();
                return buildSongPostInfoRecord(myReader);
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        /// <summary>
        /// Maps only the first row. The fkAID column goes into fkID, the value GetSongsPostList
        /// expects as its filter, and DBNull falls back to 0 or string.Empty.
        /// </summary>
        private SongPostInfo buildSongPostInfoRecord(SqlDataReader oReader)
        {
            SongPostInfo info = new SongPostInfo();
            if (oReader.HasRows)
            {
                oReader.Read();
                info.SongID = oReader["pkSID"] != DBNull.Value ? (int)oReader["pkSID"] : 0;
                info.fkID = oReader["fkAID"] != DBNull.Value ? (int)oReader["fkAID"] : 0;
                info.SongName = oReader["varSongName"] != DBNull.Value ? (string)oReader["varSongName"] : string.Empty;            
                info.SongsOnlinePlayLink320 = oReader["txtOnlinePlayLink320"] != DBNull.Value ? (string)oReader["txtOnlinePlayLink320"] : string.Empty;
                info.SongsOnlinePlayLink120 = oReader["txtOnlinePlayLink120"] != DBNull.Value ? (string)oReader["txtOnlinePlayLink120"] : string.Empty;             
                info.AblumName = oReader["varAlbumName"] != DBNull.Value ? oReader["varAlbumName"].ToString() : string.Empty;
            }
            return info;
        }
        /// <summary>
        /// Returns the posts whose fkAID equals fkID in a table named SongsList. GetSongsList uses
        /// the same name, so the two DataSets cannot be told apart by table name alone.
        /// </summary>
        public DataSet GetSongsPostList(string conn,int fkID)
        {
            SqlCommand cmdCommand = new SqlCommand();
            DatabaseGateway dbDataAccess = new DatabaseGateway(conn);
            DataSet ds = new DataSet();
            try
            {
                cmdCommand.Connection = dbDataAccess.OpenConnection();
                cmdCommand.CommandType = CommandType.StoredProcedure;
                cmdCommand.CommandText = "spGetSongsPostList";

                cmdCommand.Parameters.Clear();
                cmdCommand.Parameters.Add(dbDataAccess.CreateIntegerParameter("@fkAID", fkID));
                SqlDataAdapter myAdapter = new SqlDataAdapter(cmdCommand);
                myAdapter.Fill(ds, "SongsList");
                return ds;
            }
            finally
            {
                cmdCommand.Connection?.Close();
            }
        }
        # endregion
    }
}
