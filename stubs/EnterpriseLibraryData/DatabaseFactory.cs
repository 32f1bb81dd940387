// Stand-in for Enterprise Library Data (see Database.cs): builds the default database that the
// dataConfiguration section names from its connection string.
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase()
        {
            var settings = (DatabaseSettings)ConfigurationManager.GetSection("dataConfiguration");
            if (settings == null)
                throw new ConfigurationErrorsException("The dataConfiguration section is missing.");
            ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings[settings.DefaultDatabase];
            if (connection == null)
                throw new ConfigurationErrorsException("No connection string named " + settings.DefaultDatabase + ".");
            // This always returns a plain Database over the provider's factory. Enterprise Library
            // instead picks a provider-specific subclass, such as SqlDatabase for SqlClient.
            return new Database(connection);
        }
    }

    public class DatabaseSettings : ConfigurationSection
    {
        [ConfigurationProperty("defaultDatabase", IsRequired = true)]
        public string DefaultDatabase
        {
            get { return (string)this["defaultDatabase"]; }
        }
    }
}
