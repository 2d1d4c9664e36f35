/*
 * Reads and writes slider entries through stored procedures, each call making a new
 * DatabaseGateway, running one stored-procedure command on the connection it opens, and closing
 * that connection in a finally block if one was set. Entries travel in UpcomingInfo objects, whose
 * UpComingID, CategoryName and ImagePath map to @pkID, @varName and @txtImage. Lists come back as
 * DataSets with tables named SliderPreview, Slider and SliderImg, and single entries are mapped by
 * BuildInfoRecord.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;
using FreePlaySystem.Data;

namespace FreePlaySystem.DAL
{
    internal class Slider
    {
        public DataSet GetSliderPreview(string strDBConn, string strQuery)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);
            DataSet record = new DataSet();

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spGetSliderPreview";
                comm.Parameters.Clear();

                // The adapter keeps this command, so the parameter added on the next line is still
                // sent when Fill runs.
                SqlDataAdapter adaptor = new SqlDataAdapter(comm);
                comm.Parameters.Add(dbConn.CreateStringParameter("@varQUERY", strQuery, 150));

                adaptor.Fill(record, "SliderPreview");
                return record;
            }
            catch (Exception)
            {
                // Rethrows the same exception with its original stack trace, and the finally below
                // still closes the connection.
                throw;
            }
            finally
            {
                // Connection stays null when OpenConnection throws, so this check stops Close from
                // raising a second exception.
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }
            }

        }


        /// <summary>
        /// Fills the Slider table and sends no parameters.
        /// </summary>
        public DataSet GetSliderMainList(string strDBConn)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);
            DataSet record = new DataSet();

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spGetSliderMainlist";
                comm.Parameters.Clear();

                SqlDataAdapter adaptor = new SqlDataAdapter(comm);


                adaptor.Fill(record, "Slider");
                return record;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }
            }

        }

        /// <summary>
        /// Adds a slider from CategoryName and ImagePath and returns the procedure's scalar as an
        /// int, or 0 when no row comes back.
        /// </summary>
        public int AddSliderMain(string strDBConn,UpcomingInfo oInfo)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spAddSlider";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateStringParameter("@varName", oInfo.CategoryName, 50));
                comm.Parameters.Add(dbConn.CreateTextParameter("@txtImage", oInfo.ImagePath));

                return Convert.ToInt32(comm.ExecuteScalar());
            }

            finally
            {
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }
            }

        }

        /// <summary>
        /// Updates the entry whose ID is UpComingID; it returns nothing, so the caller cannot tell
        /// whether any row matched.
        /// </summary>
        public void UpdateSliderMain(string strDBConn, UpcomingInfo oInfo)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spUpdateSlider";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateIntegerParameter("@pkID",oInfo.UpComingID));
                comm.Parameters.Add(dbConn.CreateStringParameter("@varName", oInfo.CategoryName, 50));
                comm.Parameters.Add(dbConn.CreateTextParameter("@txtImage", oInfo.ImagePath));

                comm.ExecuteNonQuery();
                
            }

            finally
            {
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }
            }

        }

        /// <summary>
        /// BuildInfoRecord runs before the finally closes the connection, because the reader needs
        /// the connection open.
        /// </summary>
        public UpcomingInfo GetSliderMainData(string strDBConn, int ID)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spGetSliderMainData";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateIntegerParameter("@pkID", ID));

                SqlDataReader dr = comm.ExecuteReader();

                return this.BuildInfoRecord(dr);

            }
            finally
            {
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }

            }
        }

        /// <summary>
        /// Reads only the first row; with no rows it returns a new UpcomingInfo that this method
        /// leaves untouched. NULL columns become 0 or string.Empty, and other values are cast
        /// directly, so a pkID that is not an int throws InvalidCastException.
        /// </summary>
        private UpcomingInfo BuildInfoRecord(SqlDataReader oReader)
        {
            UpcomingInfo oInfo = new UpcomingInfo();

            if (oReader.HasRows)
            {
                oReader.Read();

                oInfo.UpComingID = (oReader["pkID"] != DBNull.Value) ? (int)oReader["pkID"] : 0;
                oInfo.CategoryName = (oReader["varName"] != DBNull.Value) ? (string)oReader["varName"] : string.Empty;
                oInfo.ImagePath = (oReader["txtImage"] != DBNull.Value) ? (string)oReader["txtImage"] : string.Empty;
                
            }

            return oInfo;
        }

        /// <summary>
        /// Sends the whole ID string as one parameter and leaves splitting and checking to
        /// spDeleteSelectedSliderMain.
        /// </summary>
        public void DeleteSelectedSlider(string strDBConn, string strSelectedIDs)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spDeleteSelectedSliderMain";
                comm.Parameters.Clear();

                comm.Parameters.Add(dbConn.CreateStringParameter("@varIDs", strSelectedIDs, -1));

                comm.ExecuteNonQuery();
            }
            finally
            {
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Fills the SliderImg table and sends no parameters.
        /// </summary>
        public DataSet GetSliderMainImages(string strDBConn)
        {
            SqlCommand comm = new SqlCommand();
            DatabaseGateway dbConn = new DatabaseGateway(strDBConn);
            DataSet record = new DataSet();

            try
            {
                comm.Connection = dbConn.OpenConnection();
                comm.CommandType = CommandType.StoredProcedure;
                comm.CommandText = "spGetSliderMainImages";
                comm.Parameters.Clear();

                SqlDataAdapter adaptor = new SqlDataAdapter(comm);


                adaptor.Fill(record, "SliderImg");
                return record;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (comm.Connection != null)
                {
                    comm.Connection.Close();
                }
            }

        }
    }
}
