/*
 * Reads, inserts and updates rows of the Installations table. Each method gets a new connection
 * from IrrigationDB.GetConnection, binds every value as a command parameter, opens the connection
 * inside its try block and closes it in finally, so no connection stays open between calls. The
 * update uses a record the caller read earlier as its concurrency check, so callers keep the
 * record as GetInstallation returned it and pass it as the old one.
 */
using System;
using System.Data.SqlClient;

namespace IrrigationCRMApp
{
    public static class InstallationDB
    {
        /// <summary>
        /// Returns the matching row as an Installation, or null when no row has that ID; a
        /// SqlException propagates to the caller after finally closes the connection.
        /// </summary>
        public static Installation GetInstallation(int installID)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string selectStatement = "SELECT InstallID, CustomerID, Date, Zones, Cost, Inspection " +
                                     "FROM Installations WHERE InstallID = @InstallID";
            SqlCommand selectCommand = new SqlCommand(selectStatement, connection);
            selectCommand.Parameters.AddWithValue("@InstallID", installID);

            try
            {
                connection.Open();
                SqlDataReader reader = selectCommand.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    // The direct casts need CustomerID, Date, Zones and Cost to be non-null and of
                    // SQL types int, datetime and decimal, or they throw; Inspection goes through
                    // ToString, so a NULL there comes back as an empty string.
                    Installation install = new Installation
                    {
                        InstallID = (int)reader["InstallID"],
                        CustomerID = (int)reader["CustomerID"],
                        Date = (DateTime)reader["Date"],
                        Zones = (int)reader["Zones"],
                        Cost = (decimal)reader["Cost"],
                        Inspection = reader["Inspection"].ToString()
                    };
                    return install;
                }
                else
                {
                    return null;
                }
            }
            catch (SqlException exception)
            {
                throw exception;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Inserts the row without an InstallID and returns the value read back as its ID; the
        /// Installation passed in is not changed, so the caller must store that return value
        /// itself.
        /// </summary>
        public static int AddInstallation(Installation install)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string insertStatement = "INSERT Installations " +
                                     "(CustomerID, Date, Zones, Cost, Inspection) " +
                                     "VALUES (@CustomerID, @Date, @Zones, @Cost, @Inspection)";
            SqlCommand insertCommand = new SqlCommand(insertStatement, connection);
            insertCommand.Parameters.AddWithValue("@CustomerID", install.CustomerID);
            insertCommand.Parameters.AddWithValue("@Date", install.Date);
            insertCommand.Parameters.AddWithValue("@Zones", install.Zones);
            insertCommand.Parameters.AddWithValue("@Cost", install.Cost);
            insertCommand.Parameters.AddWithValue("@Inspection", install.Inspection);

            try
            {
                connection.Open();
                insertCommand.ExecuteNonQuery();
                // This second command has to run on the same connection while it is still open,
                // after the insert and before finally closes it; its scalar result goes through
                // Convert.ToInt32.
                string selectStatement = "SELECT SCOPE_IDENTITY()";
                SqlCommand selectCommand = new SqlCommand(selectStatement, connection);
                int installID = Convert.ToInt32(selectCommand.ExecuteScalar());
                return installID;
            }
            catch (SqlException exception)
            {
                throw exception;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes newInstall's values over the row and returns whether any row was changed.
        /// </summary>
        public static bool UpdateInstall(Installation oldInstall, Installation newInstall)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            // InstallID picks the row, and the other old-value conditions make the update miss if
            // the row changed since it was read. Example: read with Cost 100.00, someone else
            // saves 120.00, @OldCost then matches nothing, zero rows are affected and the method
            // returns false; a deleted row also gives false. newInstall.InstallID is not used, so
            // the ID never changes.
            string updateStatement = "UPDATE Installations SET CustomerID = @NewCustomerID, Date = @NewDate, Zones = @NewZones, Cost = @NewCost, Inspection = @NewInspection WHERE InstallID = @OldInstallID AND CustomerID = @OldCustomerID AND Date = @OldDate AND Zones = @OldZones AND Cost = @OldCost AND Inspection = @OldInspection";
            SqlCommand updateCommand = new SqlCommand(updateStatement, connection);
            updateCommand.Parameters.AddWithValue("@NewCustomerID", newInstall.CustomerID);
            updateCommand.Parameters.AddWithValue("@NewDate", newInstall.Date);
            updateCommand.Parameters.AddWithValue("@NewZones", newInstall.Zones);
            updateCommand.Parameters.AddWithValue("@NewCost", newInstall.Cost);
            updateCommand.Parameters.AddWithValue("@NewInspection", newInstall.Inspection);
            updateCommand.Parameters.AddWithValue("@OldInstallID", oldInstall.InstallID);
            updateCommand.Parameters.AddWithValue("@OldCustomerID", oldInstall.CustomerID);
            updateCommand.Parameters.AddWithValue("@OldDate", oldInstall.Date);
            updateCommand.Parameters.AddWithValue("@OldZones", oldInstall.Zones);
            updateCommand.Parameters.AddWithValue("@OldCost", oldInstall.Cost);
            updateCommand.Parameters.AddWithValue("@OldInspection", oldInstall.Inspection);

            try
            {
                connection.Open();
                if (updateCommand.ExecuteNonQuery() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (SqlException exception)
            {
                throw exception;
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
