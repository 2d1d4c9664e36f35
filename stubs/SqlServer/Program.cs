/*
 * A stand-in for SQL Server, not SQL Server: a small TDS server, written from the MS-TDS
 * specification, that takes System.Data.SqlClient's connections and hands each stored-procedure
 * call (RPC request) to MariaDB, where db/schema.sql holds the real tables and procedures. It
 * answers PRELOGIN (no encryption), accepts any LOGIN7, runs RPC requests by procedure name, and
 * sends back MariaDB's result sets, affected-row counts and errors. It runs nothing else.
 *
 * Settings (environment):
 *   SQLSERVER_STANDIN_ENDPOINT  address and port to listen on (default 127.0.0.1:1433)
 *   SQLSERVER_STANDIN_MARIADB   MySqlConnector connection string of the MariaDB database
 *                               (default Server=127.0.0.1;Port=3306;User ID=backend;
 *                               Password=backend;Database=backend)
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static async Task Main()
        {
            string strEndpoint = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_ENDPOINT") ?? "127.0.0.1:1433";
            string strMariaDB = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_MARIADB")
                ?? "Server=127.0.0.1;Port=3306;User ID=backend;Password=backend;Database=backend";
            ProcedureRunner objRunner = new ProcedureRunner(strMariaDB);
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            TcpListener objListener = new TcpListener(IPEndPoint.Parse(strEndpoint));
            objListener.Start();
            Console.WriteLine("SQL Server stand-in listening on " + strEndpoint);
            while (true)
            {
                TcpClient objClient = await objListener.AcceptTcpClientAsync();
                _ = Task.Run(() => ServeAsync(objClient, objRunner));
            }
        }

        private static async Task ServeAsync(TcpClient objClient, ProcedureRunner objRunner)
        {
            try
            {
                objClient.NoDelay = true;
                TdsConnection objConn = new TdsConnection(objClient.GetStream());
                while (true)
                {
                    TdsMessage objMessage = await objConn.ReadMessageAsync();
                    if (objMessage == null)
                    {
                        return;
                    }
                    byte[] bytReply;
                    switch (objMessage.Type)
                    {
                        case TdsConnection.PreLogin:
                            bytReply = TokenWriter.PreLoginReply();
                            break;
                        case TdsConnection.Login7:
                            bytReply = TokenWriter.LoginReply();
                            break;
                        case TdsConnection.Rpc:
                            bytReply = await objRunner.RunAsync(objMessage.Body);
                            break;
                        default:
                            bytReply = TokenWriter.ErrorReply("The SQL Server stand-in runs stored-procedure calls only.");
                            break;
                    }
                    await objConn.WriteMessageAsync(bytReply);
                }
            }
            catch (Exception objEx) when (objEx is IOException || objEx is SocketException || objEx is InvalidDataException)
            {
                Console.WriteLine("connection closed: " + objEx.Message);
            }
            finally
            {
                objClient.Close();
            }
        }
    }
}
