using System.Data.SqlClient;

namespace IrrigationCRMApp
{
    public static class IrrigationDB
    {
        public static SqlConnection GetConnection()
        {
            // The Irrigation database on this machine, as the user that Irrigation.sql creates.
            string connectionString = "Server=localhost;Database=Irrigation;User ID=irrigation;Password=irrigation";
            SqlConnection connection = new SqlConnection(connectionString);
            return connection;
        }
    }
}
