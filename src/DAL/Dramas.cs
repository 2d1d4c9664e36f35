/*
 * Reads and writes drama channels, dramas and drama episodes by calling SQL Server stored
 * procedures. Every public method takes a connection string, builds its own DatabaseGateway and
 * SqlCommand, asks the gateway for a connection, sets the procedure name and parameters, runs it,
 * and closes the connection in a finally block. No state outlives a call, so the methods can be
 * called in any order. List queries fill a new DataSet under a fixed table name. Single-record
 * lookups pass a SqlDataReader to a private builder that copies the first row into an info object.
 * Adds return the scalar result as an int, and updates return the ExecuteNonQuery count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JaltaTec.Data;
using FreePlaySystem.Data;



namespace FreePlaySystem.DAL
{
	/// <summary>
	/// Declared without an access modifier, so it is internal to its assembly. It has no fields, so
	/// one instance can serve any number of calls, and each method works only with the objects it
	/// creates itself.
	/// </summary>
	class Dramas
	{
        /// <summary>
        /// Returns every row that spGetDramaDataList yields, in a DataSet whose table is named
        /// "List". Unlike the other methods, the connection-string parameter here is named con.
        /// </summary>
        public DataSet GetDramaDataList(string con)

        {
            // A new SqlCommand starts with a null Connection. The ?. in every finally block relies
            // on this: if OpenConnection throws, there is nothing to close.
            SqlCommand objMyCommand = new SqlCommand(); 		
            // The gateway is used to open the connection and, in other methods, to build typed
            // parameters. Each call gets its own gateway, so connections are never shared between
            // calls.
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(con); 
            // Created before the try so that the return inside it can hand back the same instance
            // that Fill populated.
            DataSet dstDataSet=new DataSet(); 

            // There is no catch, so SQL or connection errors reach the caller unchanged once the
            // finally block has closed whatever connection was set.
            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                // StoredProcedure makes CommandText a procedure name, not a SQL batch, and the
                // parameters are bound by name.
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaDataList";
                objMyCommand.Parameters.Clear();

                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                // Callers must read the result as Tables["List"]. If the procedure returns more
                // than one result set, Fill adds further tables named List1, List2 and so on. Fill
                // leaves an already open connection open, which is why the finally block closes
                // it.
                adpDataAdapter.Fill(dstDataSet,"List"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
            // Close open connection 
            objMyCommand.Connection?.Close();
            }                

        }//GetDramaDataList

        /// <summary>
        /// Creates a channel from objToAdd's name and logo and returns the procedure's first-row,
        /// first-column value as an int.
        /// </summary>
        public int AddDramaChannel(string strDBConn, DramaChannelInfo objToAdd) 		

        { 
            // Built outside the try so the finally block can reach its Connection even when
            // opening fails.
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 			
            // The connection is opened inside the try, unlike the list methods. Either placement
            // works, because the finally block only closes a connection that was actually
            // assigned.
            try {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();

                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                // The tabs before the equals sign are layout only. The procedure name is the
                // literal string.
                objMyCommand.CommandText		= "spAddDramaChannel";
                objMyCommand.Parameters.Clear();
                // The 50 is passed to the gateway helper as the parameter length. It has to agree
                // with the channel-name length that UpdateDramaChannel also sends.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varChannelName",objToAdd.ChannelName,50));
                // The logo goes through the text-parameter helper with no length, so its size is
                // not bounded here.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateTextParameter("@txtChannelLogo",objToAdd.ChannelLogo));
                // ExecuteScalar returns the first column of the first row. If the procedure
                // selects no row, the value is null and Convert.ToInt32 gives 0. A SQL NULL
                // arrives as DBNull, and Convert.ToInt32 throws InvalidCastException on it.
                return Convert.ToInt32(objMyCommand.ExecuteScalar());
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }

        }//AddDramaChannel

        /// <summary>
        /// Sends the same name and logo as AddDramaChannel, plus the channel key. The argument is
        /// named objToAdd but it carries an existing channel.
        /// </summary>
        public int UpdateDramaChannel(string strDBConn, DramaChannelInfo objToAdd) 		

        { 
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 			
            try {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();

                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText		= "spUpdateDramaChannel";
                objMyCommand.Parameters.Clear();
			
                // The key is sent first. The procedure matches parameters by name, so the order
                // only matters for reading the code.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@pkDramaChannelID",objToAdd.DramaChannelID));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varChannelName",objToAdd.ChannelName,50));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateTextParameter("@txtChannelLogo",objToAdd.ChannelLogo));
                // Returns the count reported by ExecuteNonQuery. This is the number of rows
                // affected, or -1 when the procedure runs with NOCOUNT on. A caller testing for
                // success has to know which one the procedure produces.
                return objMyCommand.ExecuteNonQuery();
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }

        }//UpdateDramaChannel

        /// <summary>
        /// Runs spGetDramaChannelList and names the table "ChannelList". GetDramaChannelList runs
        /// the same procedure but names the table "DramaList", so callers must use the name that
        /// matches the method they called.
        /// </summary>
        public DataSet GetChannelList(string strDBConn)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 
            DataSet dstDataSet=new DataSet(); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaChannelList";
                objMyCommand.Parameters.Clear();

                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                // Callers read this result as Tables["ChannelList"].
                adpDataAdapter.Fill(dstDataSet,"ChannelList"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                

        }//GetChannelList

        /// <summary>
        /// Looks up one channel by its key and returns it as a DramaChannelInfo. When no row
        /// matches, the object is still returned, never null.
        /// </summary>
        public DramaChannelInfo GetDramaChannelData(string strDBConn, int intDramaChannelID)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaChannelData";
                objMyCommand.Parameters.Clear();
                // intDramaChannelID is sent as @pkDramaChannelID, the same key name
                // UpdateDramaChannel uses.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@pkDramaChannelID",intDramaChannelID)); 

                // Call stored procedure 
                SqlDataReader reader = objMyCommand.ExecuteReader();

                // The builder call is evaluated before the finally block runs, so the row is
                // copied into the info object while the connection is still open.
                return buildDramaChannelInfoRecord(reader);
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                            
        }//GetDramaChannelData

        /// <summary>
        /// Copies at most one row into a new DramaChannelInfo. The reader must be positioned before
        /// its first row, as ExecuteReader leaves it.
        /// </summary>
        private DramaChannelInfo buildDramaChannelInfoRecord(SqlDataReader reader)
        {
            DramaChannelInfo oInfo = new DramaChannelInfo();
            // With no rows, the object keeps whatever values the DramaChannelInfo constructor
            // gives it. Callers cannot tell a missing channel from an empty one except by checking
            // those values.
            if (reader.HasRows == true)
            {
                // Only the first row is read. Any further rows, and any further result sets, are
                // ignored.
                reader.Read();
                // A SQL NULL becomes 0 here, and empty strings below. For example, a row with a
                // NULL varChannelName yields ChannelName == "". The (int) cast unboxes, so the
                // column must be SQL int: a bigint would throw InvalidCastException.
                oInfo.DramaChannelID = (reader["pkDramaChannelID"]!=DBNull.Value)?(int)reader["pkDramaChannelID"]:0;
                oInfo.ChannelName = (reader["varChannelName"]!=DBNull.Value)?(string)reader["varChannelName"]:string.Empty;
                // The column names read here must exactly match those in the procedure's result
                // set. A missing column throws IndexOutOfRangeException.
                oInfo.ChannelLogo = (reader["txtChannelLogo"]!=DBNull.Value)?(string)reader["txtChannelLogo"]:string.Empty;
            }
            return oInfo;
        }//buildDramaChannelInfoRecord

        /// <summary>
        /// Writes all editable fields of an existing drama, identified by DramaID, and returns the
        /// ExecuteNonQuery count. The type is written as JaltaTec.Data.DramaInfo, although both
        /// imported namespaces are in scope.
        /// </summary>
        public int UpdateDramas(string strDBConn, JaltaTec.Data.DramaInfo objectToAdd)
        {
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn);
            try
            {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();
                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spUpdateDrama";
                objMyCommand.Parameters.Clear();
			
                // @pkDramaID selects the row. AddDramas sends the same parameters without this
                // one.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@pkDramaID",objectToAdd.DramaID));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkDramaChannelID",objectToAdd.fkDramaChannelID));
                // The drama name goes through the length-limited string helper with 256. The meta
                // fields below use the nvarchar helper, which takes no length.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varDramaName",objectToAdd.DramaName,256)); 		
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varDramaMetaTitle",objectToAdd.DramaMetaTitle));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varDramaMetaDescription",objectToAdd.DramaMetaDescription));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varDramaMetaKeyWord",objectToAdd.DramaMetaKeyWord));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@nvarDescription",objectToAdd.Description));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateTextParameter("@txtDramaImage",objectToAdd.DramaImage));
                // The builder fills dteReleaseDate with the column's ToString text in the current
                // culture's format. When a loaded object is saved again, that text is what reaches
                // CreateDateParameter.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateDateParameter("@dteReleaseDate",objectToAdd.dteReleaseDate));

                // Same result rule as UpdateDramaChannel: rows affected, or -1 under NOCOUNT.
                return objMyCommand.ExecuteNonQuery();
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }
        }//UpdateDramas

        /// <summary>
        /// Sends the same fields as UpdateDramas, minus the key, and returns the procedure's scalar
        /// result as an int.
        /// </summary>
        public int AddDramas(string strDBConn, JaltaTec.Data.DramaInfo objectToAdd) 		

        { 
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 			
            try {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();

                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText		= "spAddDrama";
                objMyCommand.Parameters.Clear();
				
                // The channel foreign key is passed as given. Whether the channel exists is left
                // to the procedure and the database.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkDramaChannelID",objectToAdd.fkDramaChannelID));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varDramaName",objectToAdd.DramaName,256)); 		
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varDramaMetaTitle",objectToAdd.DramaMetaTitle));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varDramaMetaDescription",objectToAdd.DramaMetaDescription));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varDramaMetaKeyWord",objectToAdd.DramaMetaKeyWord));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@nvarDescription",objectToAdd.Description));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateTextParameter("@txtDramaImage",objectToAdd.DramaImage));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateDateParameter("@dteReleaseDate",objectToAdd.dteReleaseDate));

                // A null scalar gives 0 and a DBNull scalar throws, as in AddDramaChannel.
                return Convert.ToInt32(objMyCommand.ExecuteScalar());
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }

        }//AddDramas

        /// <summary>
        /// Returns the rows of spGetDramaList in a table named "DramaList".
        /// </summary>
        public DataSet GetDramaList(string strDBConn)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 
            DataSet dstDataSet=new DataSet(); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaList";
                objMyCommand.Parameters.Clear();
                
                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                // The same table name is used by GetDramaChannelList and by the three filtered
                // queries below, so code that reads Tables["DramaList"] works with any of them.
                adpDataAdapter.Fill(dstDataSet,"DramaList"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                
        }//GetDramaList

        /// <summary>
        /// Writes an existing episode, identified by DramaEpisodeID, and returns the
        /// ExecuteNonQuery count.
        /// </summary>
        public int UpdateDramaEpisode(string strDBConn, FreePlaySystem.Data.DramaEpisodeInfo objectToAdd)
        {
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn);
            try
            {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();
                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText		= "spUpdateDramaEpisode";
                objMyCommand.Parameters.Clear();
			
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@pkDramaEpisodeID",objectToAdd.DramaEpisodeID));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkDramaID",objectToAdd.fkDramaID));
                // The channel key is sent together with the drama key. The two are separate
                // properties, and nothing here checks that they agree with each other.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkDramaChannelID",objectToAdd.fkDramaChannelID));
                // The episode number is a string of up to 255, so it can be any text, not only
                // digits.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varEpisodeNumber",objectToAdd.EpisodeNumber,255)); 		
                // The embed link goes through the text helper, so its length is not capped here.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateTextParameter("@txtEpisodeEmbedLink",objectToAdd.EpisodeEmbedLink));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varEpisodeMetaTitle",objectToAdd.EpisodeMetaTitle));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateDateParameter("@dteEpisodeDate",objectToAdd.dteEpisodeDate));

                // Rows affected, or -1 under NOCOUNT, as in the other updates.
                return objMyCommand.ExecuteNonQuery();
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }
        }//UpdateDramaEpisode

        public int AddDramaEpisode(string strDBConn, FreePlaySystem.Data.DramaEpisodeInfo objectToAdd) 		

        { 
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 			
            try {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();

                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText		= "spAddDramaEpisode";
                objMyCommand.Parameters.Clear();
				
                // The parameter set matches UpdateDramaEpisode, so a field added to one method
                // usually has to be added to the other.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkDramaID",objectToAdd.fkDramaID));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkDramaChannelID",objectToAdd.fkDramaChannelID));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varEpisodeNumber",objectToAdd.EpisodeNumber,255)); 		
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateTextParameter("@txtEpisodeEmbedLink",objectToAdd.EpisodeEmbedLink));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateNvarCharParameter("@varEpisodeMetaTitle",objectToAdd.EpisodeMetaTitle));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateDateParameter("@dteEpisodeDate",objectToAdd.dteEpisodeDate));

                // A null scalar gives 0 and a DBNull scalar throws InvalidCastException.
                return Convert.ToInt32(objMyCommand.ExecuteScalar());
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }

        }//AddDramaEpisode

        /// <summary>
        /// Looks up one drama by key. It returns a DramaInfo even when no row matches, built in the
        /// same way as GetDramaChannelData.
        /// </summary>
        public DramaInfo GetDramaData(string strDBConn, int dramaID)
        {
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn);

            try
            {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaData";
                objMyCommand.Parameters.Clear();
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@pkDramaID", dramaID)); 
                // The reader is read by buildDramaInfoRecord before the finally block closes the
                // connection.
                SqlDataReader reader = objMyCommand.ExecuteReader();
                return buildDramaInfoRecord(reader);
            }			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }   
        }//GetDramaData

        /// <summary>
        /// Maps the first row of spGetDramaData onto a DramaInfo. Integer columns that are NULL
        /// become 0, and string columns that are NULL become empty strings.
        /// </summary>
        private DramaInfo buildDramaInfoRecord(SqlDataReader oReader)
        {
            DramaInfo oInfo = new DramaInfo();

            // With no rows, the object keeps the DramaInfo constructor's defaults.
            if (oReader.HasRows == true)
            {
                oReader.Read();

                // The (int) unboxing casts require these columns to be SQL int. Any other numeric
                // type throws InvalidCastException.
                oInfo.DramaID = (oReader["pkDramaID"]!=DBNull.Value)?(int)oReader["pkDramaID"]:0;
                oInfo.fkDramaChannelID = (oReader["fkDramaChannelID"]!=DBNull.Value)?(int)oReader["fkDramaChannelID"]:0;
                oInfo.DramaName = (oReader["varDramaName"]!=DBNull.Value)?(string)oReader["varDramaName"]:string.Empty;
                // varChannelName is read from the same result, so the procedure has to return the
                // channel name alongside the drama's own columns.
                oInfo.ChannelName = (oReader["varChannelName"]!=DBNull.Value)?(string)oReader["varChannelName"]:string.Empty;
                oInfo.DramaMetaTitle = (oReader["varDramaMetaTitle"]!=DBNull.Value)?(string)oReader["varDramaMetaTitle"]:string.Empty;
                oInfo.DramaMetaDescription = (oReader["varDramaMetaDescription"]!=DBNull.Value)?(string)oReader["varDramaMetaDescription"]:string.Empty;
                oInfo.DramaMetaKeyWord = (oReader["varDramaMetaKeyWord"]!=DBNull.Value)?(string)oReader["varDramaMetaKeyWord"]:string.Empty;
                oInfo.Description = (oReader["nvarDescription"]!=DBNull.Value)?(string)oReader["nvarDescription"]:string.Empty;
                oInfo.DramaImage = (oReader["txtDramaImage"]!=DBNull.Value)?(string)oReader["txtDramaImage"]:string.Empty;
                // ViewsCounter is read here but neither AddDramas nor UpdateDramas sends it, so
                // this class never changes it.
                oInfo.ViewsCounter = (oReader["intViewsCounter"]!=DBNull.Value)?(int)oReader["intViewsCounter"]:0;
                // The date is turned into text with ToString, so its format follows the current
                // culture. A NULL date becomes an empty string.
                oInfo.dteReleaseDate = (oReader["dteReleaseDate"]!=DBNull.Value)?oReader["dteReleaseDate"].ToString():string.Empty;
            }
            return oInfo;
        }//buildDramaInfoRecord

        /// <summary>
        /// Looks up one episode by key and returns a DramaEpisodeInfo, filled only when a row
        /// exists.
        /// </summary>
        public DramaEpisodeInfo GetDramaEpisodeData(string strDBConn, int episodeID)
        {
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn);

            try
            {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaEpisodeData";
                objMyCommand.Parameters.Clear();
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@pkDramaEpisodeID", episodeID)); 
                // As in the other lookups, the reader is read by the builder while the connection
                // is still open.
                SqlDataReader reader = objMyCommand.ExecuteReader();
                return buildDramaEpisodeInfoRecord(reader);
            }			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }   
        }//GetDramaEpisodeData

        /// <summary>
        /// Maps the first row of spGetDramaEpisodeData onto a DramaEpisodeInfo, using the same
        /// NULL-to-0 and NULL-to-empty rules as the other builders.
        /// </summary>
        private DramaEpisodeInfo buildDramaEpisodeInfoRecord(SqlDataReader oReader)
        {
            DramaEpisodeInfo oInfo = new DramaEpisodeInfo();

            if (oReader.HasRows == true)
            {
                // Only the first row is read, and any further rows are ignored.
                oReader.Read();

                oInfo.DramaEpisodeID = (oReader["pkDramaEpisodeID"]!=DBNull.Value)?(int)oReader["pkDramaEpisodeID"]:0;
                oInfo.fkDramaID = (oReader["fkDramaID"]!=DBNull.Value)?(int)oReader["fkDramaID"]:0;
                oInfo.fkDramaChannelID = (oReader["fkDramaChannelID"]!=DBNull.Value)?(int)oReader["fkDramaChannelID"]:0;
                // DramaName comes from the same result row, so the procedure has to return it
                // along with the episode columns.
                oInfo.DramaName = (oReader["varDramaName"]!=DBNull.Value)?(string)oReader["varDramaName"]:string.Empty;
                oInfo.EpisodeNumber = (oReader["varEpisodeNumber"]!=DBNull.Value)?(string)oReader["varEpisodeNumber"]:string.Empty;
                oInfo.EpisodeEmbedLink = (oReader["txtEpisodeEmbedLink"]!=DBNull.Value)?(string)oReader["txtEpisodeEmbedLink"]:string.Empty;
                oInfo.EpisodeMetaTitle = (oReader["varEpisodeMetaTitle"]!=DBNull.Value)?(string)oReader["varEpisodeMetaTitle"]:string.Empty;
                // The date becomes culture-formatted text, or an empty string when it is NULL.
                oInfo.dteEpisodeDate = (oReader["dteEpisodeDate"]!=DBNull.Value)?oReader["dteEpisodeDate"].ToString():string.Empty;
            }
            return oInfo;
        }//buildDramaEpisodeInfoRecord

        /// <summary>
        /// Passes a whole set of IDs as one string, so a single call can affect many rows. How the
        /// list is split and which rows are deleted is decided by the procedure, not here.
        /// </summary>
        public void DeleteSelectedDramaEpisodes(string strDBConn, string strSelectedDramaIDs)
        {
            SqlCommand objMyCommand = new SqlCommand();
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn);

            try
            {
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection();
                // Set command
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spDeleteSelectedDramaEpisode";
                objMyCommand.Parameters.Clear();
                // The string is sent under the name @varMovieIDs with a size of -1 instead of a
                // fixed length. The procedure must declare a parameter with exactly that name.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varMovieIDs",strSelectedDramaIDs,-1));

                // The affected-row count is discarded. Callers learn of a failure only through an
                // exception.
                objMyCommand.ExecuteNonQuery(); 
            }
            finally {
                // Close open connection
                objMyCommand.Connection?.Close();
            }
        
        }//DeleteSelectedDramaEpisodes

        /// <summary>
        /// Runs the same procedure as GetChannelList, but names the table "DramaList".
        /// </summary>
        public DataSet GetDramaChannelList(string strDBConn)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 
            DataSet dstDataSet=new DataSet(); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaChannelList";
                objMyCommand.Parameters.Clear();

                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                adpDataAdapter.Fill(dstDataSet,"DramaList"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                
        }//GetDramaChannelList

        /// <summary>
        /// Runs spGetAllDramas with a type string of up to 20 and search text of up to 255. How
        /// these two values filter or order the rows is decided by the procedure.
        /// </summary>
        public DataSet GetAllTopDramas(string strDBConn, string strGetType, string strSearchCriteria)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 
            DataSet dstDataSet=new DataSet(); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetAllDramas";
                objMyCommand.Parameters.Clear();
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varTYPE",strGetType,20));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varSearchCriteria",strSearchCriteria,255));
                
                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                // The result is read as Tables["DramaList"], like the other drama lists.
                adpDataAdapter.Fill(dstDataSet,"DramaList"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                
        }//GetAllTopDramas

        /// <summary>
        /// Runs spGetDramaChannel with a type string and a channel key, and returns the rows in a
        /// table named "DramaList".
        /// </summary>
        public DataSet GetDramaChannel(string strDBConn, string strGetType, int intChannelID)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 
            DataSet dstDataSet=new DataSet(); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaChannel";
                objMyCommand.Parameters.Clear();
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varTYPE",strGetType,20));
                // The channel key is sent as @fkChannelID, not the @pkDramaChannelID used by the
                // channel lookups.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkChannelID",intChannelID));
                
                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                adpDataAdapter.Fill(dstDataSet,"DramaList"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                
        }//GetDramaChannel

        public DataSet GetAllSearchDramas(string strDBConn, string strGetType, string strSearchCriteria, int intChannelID)
        {
            SqlCommand objMyCommand = new SqlCommand(); 		
            DatabaseGateway dbDatabaseGateway=new DatabaseGateway(strDBConn); 
            DataSet dstDataSet=new DataSet(); 

            try 			
            { 			
                // Set command 
                objMyCommand.Connection=dbDatabaseGateway.OpenConnection(); 
                objMyCommand.CommandType=CommandType.StoredProcedure;
                objMyCommand.CommandText="spGetDramaChannel";
                objMyCommand.Parameters.Clear();
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varTYPE",strGetType,20));
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateIntegerParameter("@fkChannelID",intChannelID));
                // The search text is limited to 255 in the helper call, the same as in
                // GetAllTopDramas.
                objMyCommand.Parameters.Add(dbDatabaseGateway.CreateStringParameter("@varSearchCriteria",strSearchCriteria,255));
                
                // Call stored procedure 
                SqlDataAdapter adpDataAdapter=new SqlDataAdapter(objMyCommand); 
                // The results are stored under "DramaList", so callers can share the reading code
                // with GetDramaChannel.
                adpDataAdapter.Fill(dstDataSet,"DramaList"); 

                // Return Dataset				
                return dstDataSet; 
            } 			
            finally 			
            { 			
                // Close open connection 
                objMyCommand.Connection?.Close();
            }                
        }//GetAllSearchDramas
	}//eoc
}
