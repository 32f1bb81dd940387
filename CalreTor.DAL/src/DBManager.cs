namespace CalreTor.DAL
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;

    /// <summary>
    /// Each call builds a fresh default Database from configuration and a stored procedure or text
    /// command, so nothing is shared between calls and no state is kept here.
    /// </summary>
    public static class DBManager
    {
        #region Methods (3)

        // Public Methods (3) 

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <param name="spname">The spname.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Number of rows affected</returns>
        public static int ExecuteNonQuery(string spname, Hashtable parameters)
        {
            // Any failure in factory creation, parameter building or execution is wrapped with the
            // procedure name so callers can tell which call failed.
            try
            {
                // Get the Enterprise Library Database object
                Database db = DatabaseFactory.CreateDatabase();

                // Get Database Command object to the Enterprise Library database
                DbCommand command = db.GetStoredProcCommand(spname);

                // Associate parameters with the Db command.
                ParameterFactory.CreateParameters(db, command, parameters);

                // Execute the command and return number of rows affected.
                return db.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception; callers catching specific
                // ADO.NET exceptions must look at InnerException.
                throw new Exception("Error while ExecutingNonQuery in DBFacade for " + spname, ex);
            }
        }

        /// <summary>
        /// Executes the data reader.
        /// </summary>
        /// <param name="spname">The spname.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>IDataReader object</returns>
        public static IDataReader ExecuteDataReader(string spname, Hashtable parameters)
        {
            // Get the Enterprise Library Database object
            Database db = DatabaseFactory.CreateDatabase();

            // Get Database Command object to the Enterprise Library database
            DbCommand command = db.GetStoredProcCommand(spname);

            // Associate parameters with the Db command.
            ParameterFactory.CreateParameters(db, command, parameters);

            // Execute the command and return IDataReader object.
            return db.ExecuteReader(command);
        }

        /// <summary>
        /// Executes the data reader.
        /// </summary>
        /// <param name="commandText">The command text.</param>
        /// <returns>IDataReader object</returns>
        public static IDataReader ExecuteDataReader(string commandText)
        {
            // Get the Enterprise Library Database object
            Database db = DatabaseFactory.CreateDatabase();

            // Get Database Command object to the Enterprise Library database for any Sql query operation
            DbCommand command = db.GetSqlStringCommand(commandText);

            // Execute the command and return IDataReader object.
            return db.ExecuteReader(command);
        }

        #endregion Methods
    }
}
