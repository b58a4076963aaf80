/*
 * Reads, inserts, updates and deletes rows of the Customers table on SQL Server, mapping each row
 * to and from a Customer object. Every method gets a fresh connection from
 * IrrigationDB.GetConnection, opens it only inside its try block and closes it in finally, so no
 * connection is shared between calls. Update and delete compare every stored column against the
 * caller's copy. They succeed only when the row still holds exactly the values that were read.
 */
using System;
using System.Data.SqlClient;

namespace IrrigationCRMApp
{
    public static class CustomerDB
    {
        /// <summary>
        /// Returns the customer with the given ID, or null when no row matches. SQL errors are
        /// rethrown after the connection has been closed.
        /// </summary>
        public static Customer GetCustomer(int customerID)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string selectStatement = "SELECT CustomerID, FirstName, LastName, " +
                                         "PhoneNumber, Email,StreetAddress, " +
                                         "City, State, ZipCode FROM Customers " +
                                         "WHERE CustomerID = @CustomerID";
            SqlCommand selectCommand = new SqlCommand(selectStatement, connection);
            selectCommand.Parameters.AddWithValue("CustomerID", customerID);

            try
            {
                connection.Open();
                // SingleRow tells the provider that only one row is wanted, which fits a lookup by
                // key; only the first row is read in any case.
                SqlDataReader reader = selectCommand.ExecuteReader(System.Data.CommandBehavior.SingleRow);
                if (reader.Read())
                {
                    // Each text column goes through ToString, so a NULL column arrives as an empty
                    // string rather than null. CustomerID is cast directly and needs an int
                    // column.
                    Customer customer = new Customer
                    {
                        CustomerID = (int)reader["CustomerID"],
                        firstName = reader["FirstName"].ToString(),
                        lastName = reader["LastName"].ToString(),
                        phoneNumber = reader["PhoneNumber"].ToString(),
                        email = reader["Email"].ToString(),
                        streetAddress = reader["StreetAddress"].ToString(),
                        city = reader["City"].ToString(),
                        state = reader["State"].ToString(),
                        zipCode = reader["ZipCode"].ToString()
                    };
                    return customer;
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
                // Runs on both the return path and the rethrow path, and closing the connection
                // also ends the open reader.
                connection.Close();
            }
        }

        /// <summary>
        /// Inserts the customer without an ID, so the database assigns one, and returns that new
        /// ID.
        /// </summary>
        public static int AddCustomer(Customer customer)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string insertStatement = "INSERT Customers " +
                                     "(FirstName, LastName, PhoneNumber, Email, StreetAddress, City, State, ZipCode) " +
                                     "VALUES (@FirstName, @LastName, @PhoneNumber, @Email, @StreetAddress, @City, @State, @ZipCode)";
            SqlCommand insertCommand = new SqlCommand(insertStatement, connection);
            insertCommand.Parameters.AddWithValue("@FirstName", customer.firstName);
            insertCommand.Parameters.AddWithValue("@LastName", customer.lastName);
            insertCommand.Parameters.AddWithValue("@PhoneNumber", customer.phoneNumber);
            insertCommand.Parameters.AddWithValue("@Email", customer.email);
            insertCommand.Parameters.AddWithValue("@StreetAddress", customer.streetAddress);
            insertCommand.Parameters.AddWithValue("@City", customer.city);
            insertCommand.Parameters.AddWithValue("@State", customer.state);
            insertCommand.Parameters.AddWithValue("@ZipCode", customer.zipCode);

            try
            {
                connection.Open();
                insertCommand.ExecuteNonQuery();
                // The identity query has to run on the same still-open connection as the insert,
                // before finally closes it. SCOPE_IDENTITY yields a decimal, which Convert.ToInt32
                // turns into the int that is returned.
                string selectStatement = "SELECT SCOPE_IDENTITY()";
                SqlCommand selectCommand = new SqlCommand(selectStatement, connection);
                int customerID = Convert.ToInt32(selectCommand.ExecuteScalar());
                return customerID;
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
        /// Writes newCustomer's values over the row identified by oldCustomer. Returns true when a
        /// row changed and false when none matched.
        /// </summary>
        public static bool UpdateCustomer(Customer oldCustomer, Customer newCustomer)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            // The WHERE clause repeats every old value. If another edit changed the city from
            // Boise to Nampa after oldCustomer was read, no row matches and false is returned
            // instead of that edit being overwritten.
            string updateStatement = "UPDATE Customers SET FirstName = @NewFirstName, LastName = @NewLastName, PhoneNumber = @NewPhoneNumber, Email = @NewEmail, StreetAddress = @NewStreetAddress, City = @NewCity, State = @NewState, ZipCode = @NewZipCode WHERE CustomerID = @oldCustomerID AND FirstName = @OldFirstName AND LastName = @OldLastName AND PhoneNumber = @OldPhoneNumber AND Email = @OldEmail AND StreetAddress = @OldStreetAddress AND City = @OldCity AND State = @OldState AND ZipCode = @OldZipCode";
            SqlCommand updateCommand = new SqlCommand(updateStatement, connection);
            updateCommand.Parameters.AddWithValue("@NewFirstName", newCustomer.firstName);
            updateCommand.Parameters.AddWithValue("@NewLastName", newCustomer.lastName);
            updateCommand.Parameters.AddWithValue("@NewPhoneNumber", newCustomer.phoneNumber);
            updateCommand.Parameters.AddWithValue("@NewEmail", newCustomer.email);
            updateCommand.Parameters.AddWithValue("@NewStreetAddress", newCustomer.streetAddress);
            updateCommand.Parameters.AddWithValue("@NewCity", newCustomer.city);
            updateCommand.Parameters.AddWithValue("@NewState", newCustomer.state);
            updateCommand.Parameters.AddWithValue("@NewZipCode", newCustomer.zipCode);
            // CustomerID comes only from oldCustomer; newCustomer's ID is never read, so the key
            // itself cannot be changed here.
            updateCommand.Parameters.AddWithValue("@OldCustomerID", oldCustomer.CustomerID);
            updateCommand.Parameters.AddWithValue("@OldFirstName", oldCustomer.firstName);
            updateCommand.Parameters.AddWithValue("@OldLastName", oldCustomer.lastName);
            updateCommand.Parameters.AddWithValue("@OldPhoneNumber", oldCustomer.phoneNumber);
            updateCommand.Parameters.AddWithValue("@OldEmail", oldCustomer.email);
            updateCommand.Parameters.AddWithValue("@OldStreetAddress", oldCustomer.streetAddress);
            updateCommand.Parameters.AddWithValue("@OldCity", oldCustomer.city);
            updateCommand.Parameters.AddWithValue("@OldState", oldCustomer.state);
            updateCommand.Parameters.AddWithValue("@OldZipCode", oldCustomer.zipCode);

            try
            {
                connection.Open();
                // ExecuteNonQuery returns the number of affected rows; a count of zero is reported
                // as false, not as an error.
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

        /// <summary>
        /// Deletes the row only if all of its columns still equal the given customer's values, and
        /// returns whether a row was removed. A customer changed by another edit since it was read
        /// is left in place, and false comes back.
        /// </summary>
        public static bool DeleteCustomer(Customer customer)
        {
            SqlConnection connection = IrrigationDB.GetConnection();
            string deleteStatement = "DELETE FROM Customers WHERE CustomerID = @CustomerID AND FirstName = @FirstName AND LastName = @LastName AND PhoneNumber = @PhoneNumber AND Email = @Email AND StreetAddress = @StreetAddress AND City = @City AND State = @State AND ZipCode = @ZipCode";
            SqlCommand deleteCommand = new SqlCommand(deleteStatement, connection);
            deleteCommand.Parameters.AddWithValue("@CustomerID", customer.CustomerID);
            deleteCommand.Parameters.AddWithValue("@FirstName", customer.firstName);
            deleteCommand.Parameters.AddWithValue("@LastName", customer.lastName);
            deleteCommand.Parameters.AddWithValue("@PhoneNumber", customer.phoneNumber);
            deleteCommand.Parameters.AddWithValue("@Email", customer.email);
            deleteCommand.Parameters.AddWithValue("@StreetAddress", customer.streetAddress);
            deleteCommand.Parameters.AddWithValue("@City", customer.city);
            deleteCommand.Parameters.AddWithValue("@State", customer.state);
            deleteCommand.Parameters.AddWithValue("@ZipCode", customer.zipCode);

            try
            {
                connection.Open();
                // Any positive row count counts as success; zero means nothing matched.
                if (deleteCommand.ExecuteNonQuery() > 0)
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
