/*
 * Handles movie data through stored procedures: listing, loading one record, adding, updating,
 * deleting a batch, filtered and searched lists, and the view and download counters. Each public
 * method creates its own DatabaseGateway and SqlCommand from the connection string argument, runs
 * one procedure and closes the connection in finally, so the calls share no state. GetMoviesData
 * reads one row through buildMoviesInfoRecord. The text form of the release date that it produces
 * is what AddMovie and UpdateMovies convert back with Convert.ToDateTime. GetAllMovies and
 * GetSearchMovieList both run spGetAllMovies; the second one adds a search criteria parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using FreePlaySystem;
using FreePlaySystem.Data;

namespace FreePlaySystem.DAL
{
    /// <summary>
    /// Keeps only local variables, so an instance holds no connection between calls and can be
    /// shared.
    /// </summary>
    class Movies
    {
        /// <summary>
        /// Returns every row that spGetMovieList yields, in a table named MoviesList; it sends no
        /// parameters.
        /// </summary>
        public DataSet GetMoviesList(string conn)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(conn);
            DataSet objDt = new DataSet();
            
            try
            {
                // Set inside the try so that a failed open leaves Connection null, and the
                // null-conditional Close below skips it instead of hiding the original exception.
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetMovieList";
                objCmd.Parameters.Clear();
                SqlDataAdapter ObjAdap = new SqlDataAdapter(objCmd);
                ObjAdap.Fill(objDt, "MoviesList");
                return objDt;
            }
            finally { 
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Inserts a movie and returns the scalar that spAddMovies selects, as an int; an empty
        /// result gives null and therefore 0. Unlike Game.AddGame, every image and link is always
        /// sent, including an empty download link.
        /// </summary>
        public int AddMovie(string strDBConn, MoviesInfo objectToAdd)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
           
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spAddMovies";
                objCmd.Parameters.Clear();
                // Category and quality are sent with width 50; the other descriptive strings use
                // width 256.
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieCategory", objectToAdd.MovieCategory, 50));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieName", objectToAdd.MovieName, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieMetaTitle", objectToAdd.MovieMetaTitle, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieMetaDescription", objectToAdd.MovieMetaDescription, 256));
                // The parameter is spelled @varMoiveMetaKeyWord, and buildMoviesInfoRecord reads a
                // column with the same spelling, so a rename has to change both places together.
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMoiveMetaKeyWord", objectToAdd.MovieMetaKeyWord, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieProducer", objectToAdd.MovieProducer, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieDirector", objectToAdd.MovieDirector, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieCast", objectToAdd.MovieCast, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieLanguage", objectToAdd.MovieLanguage, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieRating", objectToAdd.MovieRating, 256));
                // The release date is held as a string and is parsed here with Convert.ToDateTime
                // under the current culture. Null becomes DateTime.MinValue, while an empty or
                // unparsable string throws FormatException before the procedure runs.
                objCmd.Parameters.Add(objDB.CreateDateParameter("@dteReleaseDate", Convert.ToDateTime(objectToAdd.dteReleaseDate)));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieQuality", objectToAdd.MovieQuality, 50));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieGene", objectToAdd.MovieGene, 256));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtPosterImage", objectToAdd.PosterImage));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage1", objectToAdd.Image1));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage2", objectToAdd.Image2));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage3", objectToAdd.Image3));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage4", objectToAdd.Image4));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@nvarDetails", objectToAdd.Details));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtDownloadLink", objectToAdd.DownloadLink));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtTrailerEmbedLink", objectToAdd.TrailerLink));
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            finally { 
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Works like Game.DeleteSelectedGames: the ID list goes as one string with width -1, which
        /// is MAX in SqlClient. Splitting it is left to spDeleteSelectedMovies, and nothing is
        /// returned.
        /// </summary>
        public void DeleteSelectedMovies(string strDBConn, string strMovieIDs)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spDeleteSelectedMovies";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieIDs", strMovieIDs, -1));
                objCmd.ExecuteNonQuery();
            }
            finally
            {
                objCmd.Connection?.Close();
            }

        }
        /// <summary>
        /// Loads one movie by ID. buildMoviesInfoRecord reads the reader before the finally block
        /// closes the connection, because the reader cannot be used once its connection is closed.
        /// </summary>
        public MoviesInfo GetMoviesData(string conn, int intMovieID)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(conn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetMovieData";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkMovieID", intMovieID));
                SqlDataReader objReader = objCmd.ExecuteReader();
                
                return buildMoviesInfoRecord(objReader);
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }
        /// <summary>
        /// Reads only the first row. With no rows it returns a new MoviesInfo unchanged, so an
        /// unknown ID yields a default object instead of null or an exception. DBNull maps to 0 or
        /// string.Empty, and the hard casts throw InvalidCastException when a column's type does
        /// not match.
        /// </summary>
        private MoviesInfo buildMoviesInfoRecord(SqlDataReader oReader)
        {
            MoviesInfo objMoviesInfo = new MoviesInfo();
            if (oReader.HasRows)
            {
                oReader.Read();
                objMoviesInfo.MovieID = oReader["pkMovieID"] != DBNull.Value ? (int)oReader["pkMovieID"] : 0;
                objMoviesInfo.MovieCategory = oReader["varMovieCategory"] != DBNull.Value ? (string)oReader["varMovieCategory"] : string.Empty;
                objMoviesInfo.MovieName = oReader["varMovieName"] != DBNull.Value ? (string)oReader["varMovieName"] : string.Empty;
                objMoviesInfo.MovieMetaTitle = oReader["varMovieMetaTitle"] != DBNull.Value ? (string)oReader["varMovieMetaTitle"] : string.Empty;
                objMoviesInfo.MovieMetaDescription = oReader["varMovieMetaDescription"] != DBNull.Value ? (string)oReader["varMovieMetaDescription"] : string.Empty;
                objMoviesInfo.MovieMetaKeyWord = oReader["varMoiveMetaKeyWord"] != DBNull.Value ? (string)oReader["varMoiveMetaKeyWord"] : string.Empty;
                objMoviesInfo.MovieProducer = oReader["varMovieProducer"] != DBNull.Value ? (string)oReader["varMovieProducer"] : string.Empty;
                objMoviesInfo.MovieDirector = oReader["varMovieDirector"] != DBNull.Value ? (string)oReader["varMovieDirector"] : string.Empty;
                objMoviesInfo.MovieCast = oReader["varMovieCast"] != DBNull.Value ? (string)oReader["varMovieCast"] : string.Empty;
                objMoviesInfo.MovieLanguage = oReader["varMovieLanguage"] != DBNull.Value ? (string)oReader["varMovieLanguage"] : string.Empty;
                objMoviesInfo.MovieRating = oReader["varMovieRating"] != DBNull.Value ? (string)oReader["varMovieRating"] : string.Empty;
                // Stored back as text through ToString in the current culture. AddMovie and
                // UpdateMovies later parse this string with Convert.ToDateTime, so reading and
                // writing a record must run under the same culture for the round trip to work. A
                // DBNull date becomes string.Empty here.
                objMoviesInfo.dteReleaseDate = oReader["dteReleaseDate"] != DBNull.Value ? oReader["dteReleaseDate"].ToString() : string.Empty;
                objMoviesInfo.MovieQuality = oReader["varMovieQuality"] != DBNull.Value ? (string)oReader["varMovieQuality"] : string.Empty;
                objMoviesInfo.MovieGene = oReader["varMovieGene"] != DBNull.Value ? (string)oReader["varMovieGene"] : string.Empty;
                objMoviesInfo.PosterImage = oReader["txtPosterImage"] != DBNull.Value ? (string)oReader["txtPosterImage"] : string.Empty;
                objMoviesInfo.Image1 = oReader["txtImage1"] != DBNull.Value ? (string)oReader["txtImage1"] : string.Empty;
                objMoviesInfo.Image2 = oReader["txtImage2"] != DBNull.Value ? (string)oReader["txtImage2"] : string.Empty;
                objMoviesInfo.Image3 = oReader["txtImage3"] != DBNull.Value ? (string)oReader["txtImage3"] : string.Empty;
                objMoviesInfo.Image4 = oReader["txtImage4"] != DBNull.Value ? (string)oReader["txtImage4"] : string.Empty;
                objMoviesInfo.Details = oReader["nvarDetails"] != DBNull.Value ? (string)oReader["nvarDetails"] : string.Empty;
                objMoviesInfo.DownloadLink = oReader["txtDownloadLink"] != DBNull.Value ? (string)oReader["txtDownloadLink"] : string.Empty;
                objMoviesInfo.TrailerLink = oReader["txtTrailerEmbedLink"] != DBNull.Value ? (string)oReader["txtTrailerEmbedLink"] : string.Empty;
                // The download count is read from column intDownloadCounter (singular, unlike
                // intDownloadsCounter in Game's reader) and goes into the property named
                // DownladCounter.
                objMoviesInfo.DownladCounter = oReader["intDownloadCounter"] != DBNull.Value ? (int)oReader["intDownloadCounter"] : 0;
                objMoviesInfo.ViewsCounter = oReader["intViewsCounter"] != DBNull.Value ? (int)oReader["intViewsCounter"] : 0;
            }

            return objMoviesInfo;
        }
        public int UpdateMovies(string strDBConn, MoviesInfo objectToAdd)
        {

            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spUpdateMovies";
                objCmd.Parameters.Clear();
                
                // Every field is sent on each call, so the procedure receives the full object
                // rather than only the values that changed.
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkMovieID", objectToAdd.MovieID));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieCategory", objectToAdd.MovieCategory, 50));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieName", objectToAdd.MovieName, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieMetaTitle", objectToAdd.MovieMetaTitle, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieMetaDescription", objectToAdd.MovieMetaDescription, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMoiveMetaKeyWord", objectToAdd.MovieMetaKeyWord, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieProducer", objectToAdd.MovieProducer, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieDirector", objectToAdd.MovieDirector, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieCast", objectToAdd.MovieCast, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieLanguage", objectToAdd.MovieLanguage, 256));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieRating", objectToAdd.MovieRating, 256));
                // Parses the date the same way AddMovie does. A MoviesInfo loaded from a row whose
                // date was DBNull holds string.Empty here, so Convert.ToDateTime throws
                // FormatException and the update never runs.
                objCmd.Parameters.Add(objDB.CreateDateParameter("@dteReleaseDate", Convert.ToDateTime(objectToAdd.dteReleaseDate)));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieQuality", objectToAdd.MovieQuality, 50));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varMovieGene", objectToAdd.MovieGene, 256));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtPosterImage", objectToAdd.PosterImage));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage1", objectToAdd.Image1));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage2", objectToAdd.Image2));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage3", objectToAdd.Image3));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtImage4", objectToAdd.Image4));
                objCmd.Parameters.Add(objDB.CreateNvarCharParameter("@nvarDetails", objectToAdd.Details));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtDownloadLink", objectToAdd.DownloadLink));
                objCmd.Parameters.Add(objDB.CreateTextParameter("@txtTrailerEmbedLink", objectToAdd.TrailerLink));
                // A scalar that is DBNull makes Convert.ToInt32 throw InvalidCastException; a null
                // scalar (no row) gives 0.
                return Convert.ToInt32(objCmd.ExecuteScalar());

            }
            finally
            {
                objCmd.Connection?.Close();
            }
        
        }
        public DataSet GetAllMovies(string strDBConn, string strMovieCat, string strGetType)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            DataSet objDt = new DataSet();
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetAllMovies";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateStringParameter("@Categroy", strMovieCat, 10));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varTYPE", strGetType, 10));
                // Here the adapter is built after the parameters are added. Either order works,
                // because the adapter uses this same command object when Fill runs.
                SqlDataAdapter ObjAdap = new SqlDataAdapter(objCmd);
                ObjAdap.Fill(objDt, "AllMovies");
                return objDt;
            }
            finally
            {
                objCmd.Connection?.Close();
            }

        }
        public DataSet GetSearchMovieList(string strDBConn, string strMovieCat, string strGetType, string strSearchCriteria)
        {

            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            DataSet objDt = new DataSet();
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spGetAllMovies";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateStringParameter("@Categroy", strMovieCat, 10));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varTYPE", strGetType, 10));
                objCmd.Parameters.Add(objDB.CreateStringParameter("@varSearchCriteria", strSearchCriteria, 255));
                SqlDataAdapter ObjAdap = new SqlDataAdapter(objCmd);
                // The connection is already open, so Fill leaves it open and the finally block is
                // what closes it.
                ObjAdap.Fill(objDt, "SearchMovies");
                return objDt;
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }

        /// <summary>
        /// Runs spUpdateMovieViews for one movie ID and returns the first column of its first row
        /// as an int, or 0 if no row comes back.
        /// </summary>
        public int UpdateMovieViews(string strDBConn, int intMovieID)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spUpdateMovieViews";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkMovieID", intMovieID));
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            finally
            {
                objCmd.Connection?.Close();
            }
        }

        /// <summary>
        /// Runs spUpdateMovieDownloadCounter for one movie ID and returns its scalar as an int. A
        /// missing row gives 0, and a DBNull cell throws InvalidCastException in Convert.ToInt32.
        /// </summary>
        public int UpdateMovieDownloadCounter(string strDBConn, int intMovieID)
        {
            SqlCommand objCmd = new SqlCommand();
            DatabaseGateway objDB = new DatabaseGateway(strDBConn);
            
            try
            {
                objCmd.Connection = objDB.OpenConnection();
                objCmd.CommandType = CommandType.StoredProcedure;
                objCmd.CommandText = "spUpdateMovieDownloadCounter";
                objCmd.Parameters.Clear();
                objCmd.Parameters.Add(objDB.CreateIntegerParameter("@pkMovieID", intMovieID));
                return Convert.ToInt32(objCmd.ExecuteScalar());
            }
            finally
            {
                objCmd.Connection?.Close();
            }

        }
    }
}
