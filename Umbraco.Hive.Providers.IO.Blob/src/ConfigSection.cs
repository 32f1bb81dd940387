/*
 * Maps a provider configuration element's attributes onto typed string properties, each read and
 * written through the base indexer under its key constant. ProviderDemandBuilder loads this
 * section and copies its values into Settings. The supported extensions and container attributes
 * are marked required, while the others may be left out.
 */
using System.Configuration;
using Umbraco.Framework.ProviderSupport;

namespace Umbraco.Hive.Providers.IO.Blob
{
    public class ConfigSection : AbstractProviderConfigurationSection
    {
        /// <summary>
        /// The connection string key.
        /// </summary>
        private const string StorageConnectionStringKey = "connectionString";
        private const string SupportedExtensionsKey = "supportedExtensions";
        private const string ContainerKey = "container";
        private const string ExcludeExtensionsKey = "excludeProperties";
        private const string RootPublicDomainKey = "rootPublicDomain";

        /// <summary>
        /// Gets/sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        [ConfigurationProperty(StorageConnectionStringKey, IsRequired = false)]
        public string ConnectionString
        {
            // Optional at this level, but Settings passes the value to
            // Mandate.ParameterNotNullOrEmpty, so an absent value is still checked there.
            get { return (string)base[StorageConnectionStringKey]; }
            set { base[StorageConnectionStringKey] = value; }
        }

        [ConfigurationProperty(SupportedExtensionsKey, IsRequired = true)]
        public string SupportedExtensions
        {
            get { return (string)base[SupportedExtensionsKey]; }
            set { base[SupportedExtensionsKey] = value; }
        }

        [ConfigurationProperty(ContainerKey, IsRequired = true)]
        public string Container
        {
            get { return (string)base[ContainerKey]; }
            set { base[ContainerKey] = value; }
        }

        /// <summary>
        /// There is only a getter, so this value can come only from configuration.
        /// </summary>
        [ConfigurationProperty(ExcludeExtensionsKey, IsRequired = false)]
        public string ExcludeExetensions
        {
            get { return (string)base[ExcludeExtensionsKey]; }
           
        }

        /// <summary>
        /// When the attribute is absent, the configuration system returns the default "~/" instead
        /// of null.
        /// </summary>
        [ConfigurationProperty(RootPublicDomainKey, IsRequired = false, DefaultValue = "~/")]
        public string RootPublicDomain
        {
            get { return (string)base[RootPublicDomainKey]; }

        }

    }
}
