/*
 * Runs spGetDefaultPageGameView with a query string and returns its result sets in a DataSet,
 * closing the connection in finally.
 */
namespace FreePlaySystem.DAL
{
	using System.Data;
	using System.Data.SqlClient;

	internal class Default
	{
		public DataSet GetGameSliderPreview(string strDBConn, string strQuery)
		{
			SqlCommand myCommand = new SqlCommand();
			DatabaseGateway myGateway = new DatabaseGateway(strDBConn);
			DataSet dSet = new DataSet();
			try
			{
				myCommand.Connection = myGateway.OpenConnection();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = "spGetDefaultPageGameView";
				myCommand.Parameters.Clear();
				SqlDataAdapter sAdapter = new SqlDataAdapter(myCommand);
				// Adding the parameter after the adapter is built still works, since the adapter
				// keeps the same command object; Fill without a name gives table "Table".
				myCommand.Parameters.Add(myGateway.CreateStringParameter("@varQUERY", strQuery, 150));
				sAdapter.Fill(dSet);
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
