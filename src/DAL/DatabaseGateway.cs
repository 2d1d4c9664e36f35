/*
 * Hands data-access code an opened SqlConnection built from the connection string given at
 * construction, and SqlParameter objects of fixed SQL types, each made by one private helper that
 * sets name, type, size and value together.
 */
using System.Data;
using System.Data.SqlClient;

namespace FreePlaySystem.DAL
{
    /// <summary>
    /// Opens the connection and makes the typed parameters that every data-access class hands to
    /// its stored procedure.
    /// </summary>
    internal class DatabaseGateway
    {
        protected string _strDBConn;

        public DatabaseGateway(string strDBConn)
        {
            _strDBConn = strDBConn;
        }

        public SqlConnection OpenConnection()
        {
            SqlConnection objConn = new SqlConnection(_strDBConn);
            // The connection is returned open and is not kept here, so the caller must close or
            // dispose it.
            objConn.Open();
            return objConn;
        }

        public SqlParameter CreateStringParameter(string strName, string strValue, int intSize)
        {
            // For varchar, intSize becomes the parameter's size, and SqlClient cuts a longer input
            // value to that many characters.
            return CreateParameter(strName, SqlDbType.VarChar, intSize, strValue);
        }

        public SqlParameter CreateTextParameter(string strName, string strValue)
        {
            // Size 0 leaves the size unset, so SqlClient takes it from the value.
            return CreateParameter(strName, SqlDbType.Text, 0, strValue);
        }

        public SqlParameter CreateNvarCharParameter(string strName, string strValue)
        {
            return CreateParameter(strName, SqlDbType.NVarChar, 0, strValue);
        }

        public SqlParameter CreateIntegerParameter(string strName, int intValue)
        {
            return CreateParameter(strName, SqlDbType.Int, 0, intValue);
        }

        // Callers hand the date as a string or as a DateTime; SqlClient converts either.
        public SqlParameter CreateDateParameter(string strName, object objValue)
        {
            return CreateParameter(strName, SqlDbType.DateTime, 0, objValue);
        }

        private static SqlParameter CreateParameter(string strName, SqlDbType enmType, int intSize, object objValue)
        {
            SqlParameter objParam = new SqlParameter(strName, enmType, intSize);
            // A null value is sent as a parameter with no value, so the procedure uses its default
            // instead of receiving SQL NULL; SQL NULL needs DBNull.Value.
            objParam.Value = objValue;
            return objParam;
        }
    }
}
