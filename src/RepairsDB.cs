/*
 * Reads, inserts and updates rows of the Repairs table. Each method gets a new connection from
 * IrrigationDB.GetConnection, binds every value as a command parameter, opens the connection
 * inside its try block and closes it in finally, so nothing stays open between calls. Profit is
 * stored and read as the caller gives it; nothing here derives it from Cost and Expense. The
 * update compares every column with a record the caller read earlier, so callers keep the record
 * GetRepair returned and pass it as the old one.
 */
using System;
using System.Data.SqlClient;

namespace IrrigationCRMApp
{
    public static class RepairsDB
    {
        /// <summary>
        /// Returns the matching row as a Repair, or null when no row has that ID; a SqlException
        /// propagates to the caller after finally closes the connection.
        /// </summary>
        public static Repair GetRepair(int repairID)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string selectStatement = "SELECT RepairID, CustomerID, Date, Cost, Expense, Profit, FoundUs, Comments " +
                                     "FROM Repairs WHERE RepairID = @RepairID";
            SqlCommand selectCommand = new SqlCommand(selectStatement, connection);
            selectCommand.Parameters.AddWithValue("@RepairID", repairID);

            try
            {
                connection.Open();
                SqlDataReader reader = selectCommand.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    // The casts need CustomerID, Date, Cost, Expense and Profit to be non-null and
                    // of SQL types int, datetime and decimal, or they throw; FoundUs and Comments
                    // go through ToString, so NULL in either comes back as an empty string.
                    Repair repair = new Repair
                    {
                        RepairID = (int)reader["RepairID"],
                        CustomerID = (int)reader["CustomerID"],
                        Date = (DateTime)reader["Date"],
                        Cost = (decimal)reader["Cost"],
                        Expense = (decimal)reader["Expense"],
                        Profit = (decimal)reader["Profit"],
                        FoundUs = reader["FoundUs"].ToString(),
                        Comments = reader["Comments"].ToString()
                    };
                    return repair;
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
                // Runs after either return as well as after an exception, so the connection is
                // closed on every path.
                connection.Close();
            }
        }

        /// <summary>
        /// Inserts the row without a RepairID and returns the value read back as its ID; the Repair
        /// passed in is not changed, so the caller must keep that return value itself.
        /// </summary>
        public static int AddRepair(Repair repair)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string insertStatement = "INSERT Repairs " +
                                     "(CustomerID, Date, Cost, Expense, Profit, FoundUs, Comments) " +
                                     "VALUES (@CustomerID, @Date, @Cost, @Expense, @Profit, @FoundUs, @Comments)";
            SqlCommand insertCommand = new SqlCommand(insertStatement, connection);
            insertCommand.Parameters.AddWithValue("@CustomerID", repair.CustomerID);
            insertCommand.Parameters.AddWithValue("@Date", repair.Date);
            insertCommand.Parameters.AddWithValue("@Cost", repair.Cost);
            insertCommand.Parameters.AddWithValue("@Expense", repair.Expense);
            insertCommand.Parameters.AddWithValue("@Profit", repair.Profit);
            insertCommand.Parameters.AddWithValue("@FoundUs", repair.FoundUs);
            insertCommand.Parameters.AddWithValue("@Comments", repair.Comments);

            try
            {
                connection.Open();
                insertCommand.ExecuteNonQuery();
                // Has to run on the same open connection, after the insert and before finally
                // closes it; its scalar result goes through Convert.ToInt32.
                string selectStatement = "SELECT SCOPE_IDENTITY()";
                SqlCommand selectCommand = new SqlCommand(selectStatement, connection);
                int repairID = Convert.ToInt32(selectCommand.ExecuteScalar());
                return repairID;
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
        /// Writes newRepair's values over the row and returns true only when ExecuteNonQuery
        /// reports at least one affected row.
        /// </summary>
        public static bool UpdateRepair(Repair oldRepair, Repair newRepair)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            // RepairID picks the row, and the other old-value conditions make the update miss if
            // any column changed since the read. Example: read with Expense 40.00, another user
            // saves 55.00, @OldExpense then matches nothing, zero rows are affected and the method
            // returns false; a deleted row also gives false. newRepair.RepairID is not used, so
            // the ID never changes.
            string updateStatement = "UPDATE Repairs SET CustomerID = @NewCustomerID, Date = @NewDate, Cost = @NewCost, Expense = @NewExpense, Profit = @NewProfit, FoundUs = @NewFoundUs, Comments = @NewComments WHERE RepairID = @OldRepairID AND CustomerID = @OldCustomerID AND Date = @OldDate AND Cost = @OldCost AND Expense = @OldExpense AND Profit = @OldProfit AND FoundUs = @OldFoundUs AND Comments = @OldComments";
            SqlCommand updateCommand = new SqlCommand(updateStatement, connection);
            updateCommand.Parameters.AddWithValue("@NewCustomerID", newRepair.CustomerID);
            updateCommand.Parameters.AddWithValue("@NewDate", newRepair.Date);
            updateCommand.Parameters.AddWithValue("@NewCost", newRepair.Cost);
            updateCommand.Parameters.AddWithValue("@NewExpense", newRepair.Expense);
            updateCommand.Parameters.AddWithValue("@NewProfit", newRepair.Profit);
            updateCommand.Parameters.AddWithValue("@NewFoundUs", newRepair.FoundUs);
            updateCommand.Parameters.AddWithValue("@NewComments", newRepair.Comments);
            updateCommand.Parameters.AddWithValue("@OldRepairID", oldRepair.RepairID);
            updateCommand.Parameters.AddWithValue("@OldCustomerID", oldRepair.CustomerID);
            updateCommand.Parameters.AddWithValue("@OldDate", oldRepair.Date);
            updateCommand.Parameters.AddWithValue("@OldCost", oldRepair.Cost);
            updateCommand.Parameters.AddWithValue("@OldExpense", oldRepair.Expense);
            updateCommand.Parameters.AddWithValue("@OldProfit", oldRepair.Profit);
            updateCommand.Parameters.AddWithValue("@OldFoundUs", oldRepair.FoundUs);
            updateCommand.Parameters.AddWithValue("@OldComments", oldRepair.Comments);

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
