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
            objConn.Open();
            return objConn;
        }

        public SqlParameter CreateStringParameter(string strName, string strValue, int intSize)
        {
            SqlParameter objParam = new SqlParameter(strName, SqlDbType.VarChar, intSize);
            objParam.Value = strValue;
            return objParam;
        }

        public SqlParameter CreateTextParameter(string strName, string strValue)
        {
            SqlParameter objParam = new SqlParameter(strName, SqlDbType.Text);
            objParam.Value = strValue;
            return objParam;
        }

        public SqlParameter CreateNvarCharParameter(string strName, string strValue)
        {
            SqlParameter objParam = new SqlParameter(strName, SqlDbType.NVarChar);
            objParam.Value = strValue;
            return objParam;
        }

        public SqlParameter CreateIntegerParameter(string strName, int intValue)
        {
            SqlParameter objParam = new SqlParameter(strName, SqlDbType.Int);
            objParam.Value = intValue;
            return objParam;
        }

        public SqlParameter CreateDateParameter(string strName, object objValue)
        {
            SqlParameter objParam = new SqlParameter(strName, SqlDbType.DateTime);
            objParam.Value = objValue;
            return objParam;
        }
    }
}
