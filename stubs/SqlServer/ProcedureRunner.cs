/*
 * Unlike SQL Server, no RETURNSTATUS token and no output-parameter values are sent back after the
 * call, so a procedure's return value and output parameters are not reported to the client.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MySqlConnector;

namespace SqlServerStandIn
{
    /// <summary>
    /// Runs one procedure call in MariaDB: on a fresh pooled session (which MySqlConnector resets,
    /// so no variable survives a call) it sets one session variable per parameter, named as the
    /// parameter, with the value bound as a MySqlConnector parameter, leaves a parameter sent as
    /// default unset, then runs CALL name(). MariaDB's errors become TDS errors.
    /// </summary>
    public class ProcedureRunner
    {
        private static readonly Regex _rgxName = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        private readonly string _strMariaDB;

        public ProcedureRunner(string strMariaDB)
        {
            MySqlConnectionStringBuilder objBuilder = new MySqlConnectionStringBuilder(strMariaDB);
            objBuilder.AllowUserVariables = true;
            _strMariaDB = objBuilder.ConnectionString;
        }

        public async Task<byte[]> RunAsync(byte[] bytBody)
        {
            MySqlConnection objConn = new MySqlConnection(_strMariaDB);
            try
            {
                RpcRequest objRequest = RpcRequest.Parse(bytBody);
                MySqlCommand objCmd = objConn.CreateCommand();
                StringBuilder sbSql = new StringBuilder();
                for (int i = 0; i < objRequest.Parameters.Count; i++)
                {
                    RpcParameter objParam = objRequest.Parameters[i];
                    if (objParam.IsDefault)
                    {
                        continue;
                    }
                    sbSql.Append("SET @`").Append(CheckName(objParam.Name.TrimStart('@'))).Append("` = @standin_p").Append(i).Append(";\n");
                    objCmd.Parameters.AddWithValue("@standin_p" + i, objParam.Value ?? DBNull.Value);
                }
                // A schema-qualified procedure name such as dbo.Name fails the name check and
                // comes back as an error, while SQL Server would run it.
                sbSql.Append("CALL `").Append(CheckName(objRequest.ProcedureName)).Append("`()");
                objCmd.CommandText = sbSql.ToString();

                await objConn.OpenAsync();
                TokenWriter objWriter = new TokenWriter();
                using (MySqlDataReader objReader = await objCmd.ExecuteReaderAsync())
                {
                    do
                    {
                        if (objReader.FieldCount > 0)
                        {
                            objWriter.WriteResultSet(objReader);
                        }
                    }
                    while (await objReader.NextResultAsync());
                    objReader.Close();
                    objWriter.WriteProcedureEnd(objReader.RecordsAffected);
                }
                return objWriter.ToArray();
            }
            catch (Exception objEx) when (objEx is MySqlException || objEx is NotSupportedException || objEx is ArgumentException)
            {
                return TokenWriter.ErrorReply(objEx.Message);
            }
            finally
            {
                await objConn.CloseAsync();
            }
        }

        private static string CheckName(string strName)
        {
            if (!_rgxName.IsMatch(strName))
            {
                throw new ArgumentException("unsupported name: " + strName);
            }
            return strName;
        }
    }
}
