// Stand-in for Enterprise Library Data, which no registry serves: a small working replacement
// with only the members the DAL calls. It hands each call on to the ADO.NET provider that the
// connection string's providerName names (DbProviderFactories).
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly ConnectionStringSettings connectionSettings;
        private readonly DbProviderFactory factory;

        /// <summary>
        /// The provider factory is looked up from the settings' provider name as soon as the object
        /// is built. In Enterprise Library, Database is abstract and its constructor takes a
        /// connection string and a DbProviderFactory instead.
        /// </summary>
        public Database(ConnectionStringSettings connectionSettings)
        {
            this.connectionSettings = connectionSettings;
            factory = DbProviderFactories.GetFactory(connectionSettings.ProviderName);
        }

        /// <summary>
        /// A null or empty name is passed on unchecked, whereas Enterprise Library throws
        /// ArgumentException for it.
        /// </summary>
        public DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            return CreateCommand(storedProcedureName, CommandType.StoredProcedure);
        }

        public DbCommand GetSqlStringCommand(string query)
        {
            return CreateCommand(query, CommandType.Text);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, ParameterDirection.Input, null, DataRowVersion.Default, value);
        }

        public void AddParameter(DbCommand command, string name, DbType dbType, ParameterDirection direction,
            string sourceColumn, DataRowVersion sourceVersion, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Direction = direction;
            parameter.SourceColumn = sourceColumn;
            parameter.SourceVersion = sourceVersion;
            parameter.Value = value ?? System.DBNull.Value;
            command.Parameters.Add(parameter);
        }

        public int ExecuteNonQuery(DbCommand command)
        {
            using (DbConnection connection = OpenConnection(command))
            {
                return command.ExecuteNonQuery();
            }
        }

        // The reader closes its connection when it is closed.
        public IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection connection = OpenConnection(command);
            try
            {
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        private DbCommand CreateCommand(string commandText, CommandType commandType)
        {
            DbCommand command = factory.CreateCommand();
            command.CommandText = commandText;
            command.CommandType = commandType;
            return command;
        }

        private DbConnection OpenConnection(DbCommand command)
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionSettings.ConnectionString;
            connection.Open();
            command.Connection = connection;
            return connection;
        }
    }
}
