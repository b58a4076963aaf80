// Stand-in for the framework's System.Data.SqlClient: SQL Server cannot be had here, so these few
// classes, with only the members the program calls, hand its SQL to MariaDB through MySqlConnector.
// MariaDB's errors come out as SqlException so that the DB classes' catch blocks see them.
using System;
using System.Data;
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        internal readonly MySqlConnection connection;

        public SqlConnection(string connectionString)
        {
            connection = new MySqlConnection(connectionString);
        }

        public void Open()
        {
            SqlException.Forward(() => { connection.Open(); return 0; });
        }

        public void Close()
        {
            connection.Close();
        }
    }

    public class SqlCommand
    {
        private readonly MySqlCommand command;

        public SqlCommand(string commandText, SqlConnection connection)
        {
            command = new MySqlCommand(commandText, connection.connection);
        }

        public MySqlParameterCollection Parameters
        {
            get { return command.Parameters; }
        }

        public SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            return SqlException.Forward(() => new SqlDataReader(command.ExecuteReader(behavior)));
        }

        public int ExecuteNonQuery()
        {
            return SqlException.Forward(() => command.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            return SqlException.Forward(() => command.ExecuteScalar());
        }
    }

    public class SqlDataReader
    {
        private readonly MySqlDataReader reader;

        internal SqlDataReader(MySqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }
    }

    public class SqlException : Exception
    {
        internal SqlException(MySqlException exception) : base(exception.Message, exception) { }

        // Runs one MySqlConnector call, turning MariaDB's exception into this one.
        internal static T Forward<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (MySqlException exception)
            {
                throw new SqlException(exception);
            }
        }
    }
}
