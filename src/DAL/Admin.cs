/*
 * Checks a user name and password against the database by running the spValidateLogin stored
 * procedure and returning the integer it yields. The connection comes from DatabaseGateway and is
 * closed in the finally block whether the query succeeds or throws.
 */
using System.Data.SqlClient;
using FreePlaySystem.Data;

namespace FreePlaySystem.DAL
{
    class Admin
    {
        public int ValidateLogin(string strDBConn, AdminInfo ObjectToValidate)
        {
            SqlCommand objCommand = new SqlCommand();
            DatabaseGateway objGateway = new DatabaseGateway(strDBConn);
            SqlDataReader drCurrentRow;
            // Stays 0 when the procedure returns no rows, so that case yields 0 instead of an
            // exception.
            int intResult = 0;

            try
            {
                objCommand.Connection = objGateway.OpenConnection();
                objCommand.CommandType = System.Data.CommandType.StoredProcedure;
                objCommand.CommandText = "spValidateLogin";
                objCommand.Parameters.Clear();
                objCommand.Parameters.Add(objGateway.CreateStringParameter("@varUserName", ObjectToValidate.UserName, 50));
                objCommand.Parameters.Add(objGateway.CreateStringParameter("@varPassword", ObjectToValidate.Password, 50));
                drCurrentRow = objCommand.ExecuteReader();
                if (drCurrentRow.HasRows)
                {
                    drCurrentRow.Read();
                    // Only column 0 of the first row is read; a NULL or non-integer value there
                    // makes GetInt32 throw.
                    intResult = drCurrentRow.GetInt32(0);
                }
                drCurrentRow.Close();
                return intResult;
            }
            finally
            {
                // The null-conditional covers the case where OpenConnection threw before
                // Connection was assigned.
                objCommand.Connection?.Close();
            }
        }
    }
}
