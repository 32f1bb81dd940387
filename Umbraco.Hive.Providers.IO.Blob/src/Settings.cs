/*
 * Holds immutable blob provider options built from ConfigSection values. The constructor requires
 * a container and connection string and turns null optional values into empty strings.
 * RelationsStoragePath and Private return fixed values rather than configured ones.
 */
using Umbraco.Framework;

namespace Umbraco.Hive.Providers.IO.Blob
{
    public sealed class Settings
    {
        public string SupportedExtensions { get; private set; }
        public string Container { get; private set; }
        public string ExcludedExtensions { get; private set; }
        public string RelationsStoragePath { get { return "relations"; } }
        public string ConnectionString { get; private set; }
        public string RootPublicDomain { get; private set; }
        public bool Private { get { return false; } }


        public Settings(string connectionString,string supportedExtensions,string container, string excludedExtensions, string rootPublicDomain )
        {
            // Both checks run before any assignment, so a failing argument never leaves a
            // half-filled instance.
            Mandate.ParameterNotNullOrEmpty(container, "container");
            Mandate.ParameterNotNullOrEmpty(connectionString, "connectionString");


            Container = container;
            ConnectionString = connectionString;
            // Null becomes an empty string here and in the next two lines, so readers of these
            // properties need not test for null.
            SupportedExtensions = supportedExtensions ?? string.Empty;
            ExcludedExtensions = excludedExtensions ?? string.Empty;
            RootPublicDomain = rootPublicDomain ?? string.Empty;


        }
    }
}
