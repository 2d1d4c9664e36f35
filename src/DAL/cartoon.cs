/*
 * Reads and writes cartoon and episode records through SQL Server stored procedures. Every public
 * method follows one pattern: build a fresh DatabaseGateway from the passed connection string,
 * open a connection onto a new SqlCommand, set the procedure name and parameters, execute, then
 * close the connection in a finally block so it is released even when execution throws. List
 * queries return a DataSet filled by a SqlDataAdapter, while single-record lookups turn a
 * SqlDataReader into a CartoonInfo or CartoonEpisodeInfo through a private builder. The class
 * holds no fields, so calls share no state and may come in any order.
 */
namespace FreePlaySystem.DAL
{
	using FreePlaySystem.Data;
	using System;
	using System.Data;
	using System.Data.SqlClient;

	/// <summary>
	/// Stateless wrapper: each call takes the connection string as an argument rather than storing
	/// it.
	/// </summary>
	internal class Cartoon
	{
		/// <summary>
		/// Runs spGetCartoonDataList with no parameters and returns its rows in a DataSet table
		/// named "List".
		/// </summary>
		public DataSet GetCartoonDataList(string strDBConn)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			DataSet dSet = new DataSet();
			try
			{
				// If OpenConnection throws, Connection stays null, which is why the finally block
				// uses the null-conditional Close.
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetCartoonDataList";
				// The command is brand new, so clearing parameters has no effect here; it only
				// matters if the command object were ever reused.
				myCommand.Parameters.Clear();
				SqlDataAdapter sAdapter = new SqlDataAdapter(myCommand);
				// The connection is already open, so Fill leaves it open and the finally block
				// does the closing; extra result sets, if any, would land in tables "List1",
				// "List2" and so on.
				sAdapter.Fill(dSet, "List");
				return dSet;
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Inserts a cartoon and returns the first column of the first row the procedure selects,
		/// converted to int; if no row comes back, ExecuteScalar yields null and Convert.ToInt32
		/// turns that into 0.
		/// </summary>
		public int AddCartoon(string strDBConn, CartoonInfo objectToAdd)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spAddCartoon";
				myCommand.Parameters.Clear();
				// The name goes through the string helper with length 50, while the meta fields
				// and description use the nvarchar helper and the poster image the text helper, so
				// each parameter type must match what spAddCartoon declares.
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varCartoonName", objectToAdd.CartoonName, 50));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varMetaTitle", objectToAdd.MetaTitle));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varMetaDescription", objectToAdd.MetaDescription));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varMetaKeyWord", objectToAdd.MetaKeyWord));
				myCommand.Parameters.Add(myGateway.CreateTextParameter("@txtPosterImage", objectToAdd.PosterImage));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@nvarDescription", objectToAdd.Description));
				// A DBNull result here would make Convert.ToInt32 throw rather than return 0.
				return Convert.ToInt32(myCommand.ExecuteScalar());
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		public int UpdateCartoon(string strDBConn, CartoonInfo objectToAdd)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spUpdateCartoon";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@pkCartoonID", objectToAdd.CartoonID));
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varCartoonName", objectToAdd.CartoonName, 50));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varMetaTitle", objectToAdd.MetaTitle));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varMetaDescription", objectToAdd.MetaDescription));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varMetaKeyWord", objectToAdd.MetaKeyWord));
				myCommand.Parameters.Add(myGateway.CreateTextParameter("@txtPosterImage", objectToAdd.PosterImage));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@nvarDescription", objectToAdd.Description));
				// Returns the affected-row count from ExecuteNonQuery, not a selected value as
				// AddCartoon does; if the procedure suppresses row counts with SET NOCOUNT ON,
				// this is -1.
				return myCommand.ExecuteNonQuery();
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Inserts an episode under the cartoon given by fkCartoonID and returns the procedure's
		/// first selected value as an int, 0 when nothing is selected.
		/// </summary>
		public int AddCartoonEpisode(string strDBConn, CartoonEpisodeInfo objectToAdd)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spAddCartoonEpisode";
				myCommand.Parameters.Clear();
				// The episode number is sent as a string of up to 255 characters, not an integer,
				// so values such as "12a" pass through unchanged.
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@fkCartoonID", objectToAdd.fkCartoonID));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeTitle", objectToAdd.EpisodeTitle));
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varEpisodeNumber", objectToAdd.EpisodeNumber, 255));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeMetaTitle", objectToAdd.MetaTitle));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeMetaDescription", objectToAdd.MetaDescription));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeMetaKeyWord", objectToAdd.MetaKeyWord));
				// dteEpisodeDate is handed to the date helper as held on the object; how it is
				// parsed or validated is up to DatabaseGateway.
				myCommand.Parameters.Add(myGateway.CreateDateParameter("@dteEpisodeDate", objectToAdd.dteEpisodeDate));
				myCommand.Parameters.Add(myGateway.CreateTextParameter("@txtEpisodeLink", objectToAdd.EpisodeLink));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@nvarDetails", objectToAdd.Details));
				return Convert.ToInt32(myCommand.ExecuteScalar());
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Unlike UpdateCartoon, this returns a scalar from the procedure rather than an
		/// affected-row count, so callers of the two update methods get different kinds of numbers.
		/// </summary>
		public int UpdateCartoonEpisode(string strDBConn, CartoonEpisodeInfo objectToAdd)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spUpdateCartoonEpisode";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@pkEpisodeID", objectToAdd.EpisodeID));
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@fkCartoonID", objectToAdd.fkCartoonID));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeTitle", objectToAdd.EpisodeTitle));
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varEpisodeNumber", objectToAdd.EpisodeNumber, 255));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeMetaTitle", objectToAdd.MetaTitle));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeMetaDescription", objectToAdd.MetaDescription));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@varEpisodeMetaKeyWord", objectToAdd.MetaKeyWord));
				myCommand.Parameters.Add(myGateway.CreateDateParameter("@dteEpisodeDate", objectToAdd.dteEpisodeDate));
				myCommand.Parameters.Add(myGateway.CreateTextParameter("@txtEpisodeLink", objectToAdd.EpisodeLink));
				myCommand.Parameters.Add(myGateway.CreateNvarCharParameter("@nvarDetails", objectToAdd.Details));
				// With no row selected, the result is 0.
				return Convert.ToInt32(myCommand.ExecuteScalar());
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Same shape as GetCartoonDataList but runs spGetCartoonList; both put their rows in a
		/// table named "List".
		/// </summary>
		public DataSet GetCartoonList(string strDBConn)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			DataSet dSet = new DataSet();
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetCartoonList";
				myCommand.Parameters.Clear();
				SqlDataAdapter sAdapter = new SqlDataAdapter(myCommand);
				sAdapter.Fill(dSet, "List");
				return dSet;
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Looks up one episode by its key and returns a CartoonEpisodeInfo, which is left as
		/// freshly constructed when no row matches.
		/// </summary>
		public CartoonEpisodeInfo GetCartoonEpisodeData(string strDBConn, int intEpisodeID)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetCartoonEpisodeData";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@pkEpisodeID", intEpisodeID));
				// The reader depends on the open connection, so it is consumed in the next line,
				// before the finally block closes that connection.
				SqlDataReader oReader = myCommand.ExecuteReader();
				// Only the first row is read; any further rows are ignored.
				return buildCartoonEpisodeInfoRecord(oReader);
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		public DataSet GetCartoonEpisodeDataPreview(string strDBConn, int intCartoonID)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			DataSet dSet = new DataSet();
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetCartoonEpisodeDataPreview";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@fkCartoonID", intCartoonID));
				SqlDataAdapter sAdapter = new SqlDataAdapter(myCommand);
				sAdapter.Fill(dSet, "List");
				return dSet;
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Copies the first row of the reader into a new CartoonEpisodeInfo, replacing DBNull
		/// columns with 0 or string.Empty; every named column must exist in the result set or the
		/// indexer throws.
		/// </summary>
		private CartoonEpisodeInfo buildCartoonEpisodeInfoRecord(SqlDataReader oReader)
		{
			CartoonEpisodeInfo aInfo = new CartoonEpisodeInfo();
			// HasRows lets an empty result return the default-constructed object without calling
			// Read.
			if (oReader.HasRows)
			{
				// The next line is very important.  It causes SQL Server to send the first record to ADO.NET
				oReader.Read();
				// The (int) cast unboxes, so the column must really be an int; a bigint or decimal
				// column would throw InvalidCastException.
				aInfo.EpisodeID = ((oReader["pkEpisodeID"] != DBNull.Value) ? ((int)oReader["pkEpisodeID"]) : 0);
				aInfo.fkCartoonID = ((oReader["fkCartoonID"] != DBNull.Value) ? ((int)oReader["fkCartoonID"]) : 0);
				aInfo.EpisodeTitle = ((oReader["varEpisodeTitle"] != DBNull.Value) ? (string)oReader["varEpisodeTitle"] : string.Empty);
				aInfo.EpisodeNumber = ((oReader["varEpisodeNumber"] != DBNull.Value) ? (string)oReader["varEpisodeNumber"] : string.Empty);
				aInfo.MetaTitle = ((oReader["varEpisodeMetaTitle"] != DBNull.Value) ? (string)oReader["varEpisodeMetaTitle"] : string.Empty);
				aInfo.MetaDescription = ((oReader["varEpisodeMetaDescription"] != DBNull.Value) ? (string)oReader["varEpisodeMetaDescription"] : string.Empty);
				aInfo.MetaKeyWord = ((oReader["varEpisodeMetaKeyWord"] != DBNull.Value) ? (string)oReader["varEpisodeMetaKeyWord"] : string.Empty);
				// The date is stored as text through ToString on whatever value the column holds,
				// so its form follows that type's default formatting in the current culture.
				aInfo.dteEpisodeDate = ((oReader["dteEpisodeDate"] != DBNull.Value) ? oReader["dteEpisodeDate"].ToString() : string.Empty);
				aInfo.EpisodeLink = ((oReader["txtEpisodeLink"] != DBNull.Value) ? (string)oReader["txtEpisodeLink"] : string.Empty);
				aInfo.Details = ((oReader["nvarDetails"] != DBNull.Value) ? (string)oReader["nvarDetails"] : string.Empty);
				aInfo.CartoonName = ((oReader["varCartoonName"] != DBNull.Value) ? (string)oReader["varCartoonName"] : string.Empty);
			}
			// CartoonName comes from the cartoon joined to the episode, so spGetCartoonEpisodeData
			// must return varCartoonName alongside the episode columns.
			return aInfo;
		}

		/// <summary>
		/// Looks up one cartoon by key; a missing cartoon yields an unfilled CartoonInfo rather
		/// than null.
		/// </summary>
		public CartoonInfo GetCartoonData(string strDBConn, int intCartoonID)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetCartoonData";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@pkCartoonID", intCartoonID));
				SqlDataReader oReader = myCommand.ExecuteReader();
				return buildCartoonInfoRecord(oReader);
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Runs spUpdateCartoonViewsCounter for one cartoon and returns nothing.
		/// </summary>
		public void UpdateCartoonViewsCounter(string strDBConn, int intCartoonID)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spUpdateCartoonViewsCounter";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateIntegerParameter("@pkCartoonID", intCartoonID));
				// ExecuteScalar is used, but its result is discarded, so any value the procedure
				// selects is lost.
				myCommand.ExecuteScalar();
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Cartoon counterpart of the episode builder: only the first row is read, and DBNull
		/// becomes 0 or string.Empty.
		/// </summary>
		private CartoonInfo buildCartoonInfoRecord(SqlDataReader oReader)
		{
			CartoonInfo aInfo = new CartoonInfo();
			// Without this guard, reading columns from an empty reader would throw.
			if (oReader.HasRows)
			{
				// The next line is very important.  It causes SQL Server to send the first record to ADO.NET
				oReader.Read();
				aInfo.CartoonID = ((oReader["pkCartoonID"] != DBNull.Value) ? ((int)oReader["pkCartoonID"]) : 0);
				aInfo.CartoonName = ((oReader["varCartoonName"] != DBNull.Value) ? (string)oReader["varCartoonName"] : string.Empty);
				aInfo.MetaTitle = ((oReader["varMetaTitle"] != DBNull.Value) ? (string)oReader["varMetaTitle"] : string.Empty);
				aInfo.MetaDescription = ((oReader["varMetaDescription"] != DBNull.Value) ? (string)oReader["varMetaDescription"] : string.Empty);
				aInfo.MetaKeyWord = ((oReader["varMetaKeyWord"] != DBNull.Value) ? (string)oReader["varMetaKeyWord"] : string.Empty);
				aInfo.PosterImage = ((oReader["txtPosterImage"] != DBNull.Value) ? (string)oReader["txtPosterImage"] : string.Empty);
				aInfo.Description = ((oReader["nvarDescription"] != DBNull.Value) ? (string)oReader["nvarDescription"] : string.Empty);
			}
			return aInfo;
		}

		/// <summary>
		/// Deletes several episodes in one call; all IDs travel in a single string, so their format
		/// is whatever spDeleteSelectedCartoonEpisodes parses.
		/// </summary>
		public void DeleteSelectedCartoonEpisodes(string strDBConn, string strSelectedIDs)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spDeleteSelectedCartoonEpisodes";
				myCommand.Parameters.Clear();
				// Size -1 is passed so the ID list is not tied to a fixed length.
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varEpisodeIDs", strSelectedIDs, -1));
				myCommand.ExecuteNonQuery();
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Lists cartoons filtered by a category and a type value, returning rows in a table named
		/// "AllCartoon".
		/// </summary>
		public DataSet GetAllCartoons(string strDBConn, string strCartoonCat, string strGetType)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			DataSet dSet = new DataSet();
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetAllCartoons";
				myCommand.Parameters.Clear();
				// The parameter name is spelled "@Categroy" and must match spGetAllCartoons
				// exactly; both values are passed with length 10.
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@Categroy", strCartoonCat, 10));
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varTYPE", strGetType, 10));
				SqlDataAdapter sAdapter = new SqlDataAdapter(myCommand);
				sAdapter.Fill(dSet, "AllCartoon");
				return dSet;
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}

		/// <summary>
		/// Search variant of GetAllCartoons; it fills the same "AllCartoon" table shape.
		/// </summary>
		public DataSet GetAllCartoonsSearch(string strDBConn, string strSearchCriteria, string strGetType)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			DataSet dSet = new DataSet();
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				// Calls the same spGetAllCartoons as GetAllCartoons but sends @varSearchCriteria
				// instead of the category, so that procedure has to accept either parameter set.
				myCommand.CommandText = "spGetAllCartoons";
				myCommand.Parameters.Clear();
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varSearchCriteria", strSearchCriteria, 255));
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varTYPE", strGetType, 10));
				SqlDataAdapter sAdapter = new SqlDataAdapter(myCommand);
				sAdapter.Fill(dSet, "AllCartoon");
				return dSet;
			}
			finally
			{
				// Close connection with database.
				myCommand.Connection?.Close();
			}
		}
	}
}
