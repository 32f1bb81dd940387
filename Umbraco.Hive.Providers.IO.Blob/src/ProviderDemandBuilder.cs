/*
 * Reads this provider's configuration during Initialise and, when a matching section is found,
 * turns it into a Settings object that later feeds each DependencyHelper. Initialise must run
 * before GetProviderDependencyHelperFactory, because that factory is built only when _settings has
 * been set, and null is returned otherwise. The provider entry is looked up by ProviderKey under
 * umbraco/hive, and its ConfigSection is loaded from App_Plugins deep config or from the
 * provider's local config. Build only checks its arguments and registers nothing, and no
 * bootstrapper factory is offered.
 */
using System;
using System.Configuration;
using Umbraco.Framework;
using Umbraco.Framework.Configuration;
using Umbraco.Hive;
using Umbraco.Framework.Context;
using Umbraco.Framework.Diagnostics;
using Umbraco.Framework.DependencyManagement;
using Umbraco.Framework.DependencyManagement.PerHttpRequest;
using Umbraco.Hive.Configuration;
using Umbraco.Hive.ProviderSupport;

namespace Umbraco.Hive.Providers.IO.Blob
{
    public class ProviderDemandBuilder : AbstractProviderDependencyBuilder
    {
        /// <summary>
        /// Both fields stay null until Initialise finds a config section that has a source.
        /// </summary>
        private ConfigSection _configSection;
        private Settings _settings;

        public override void Build(IContainerBuilder containerBuilder, IBuilderContext context)
        {
            Mandate.ParameterNotNull(containerBuilder, "containerBuilder");
            Mandate.ParameterNotNull(context, "context");
        }

        public override void Initialise(IBuilderContext builderContext)
        {
            //- get the hive config section
            var hiveConfigSection = builderContext.ConfigurationResolver.GetConfigSection("umbraco/hive") as HiveConfigSection;
            if (hiveConfigSection == null)
            {
                throw new ConfigurationErrorsException(string.Format(
                                                           "Configuration section '{0}' not found when building packaging provider '{1}'",
                                                           "umbraco/hive",
                                                           ProviderKey));
            }

            // A read-writer entry with this key wins, and the readers list is consulted only when
            // none exists.
            var defn = hiveConfigSection.Providers.ReadWriters[ProviderKey]
                       ?? hiveConfigSection.Providers.Readers[ProviderKey];
            if (defn == null)
                throw new ConfigurationErrorsException(string.Format("No configuration found for persistence provider '{0}'", ProviderKey));

            var configManager = DeepConfigManager.Default;

            // The ?? operator binds tighter than ?:, so an empty ConfigSectionKey gives null.
            // Otherwise the first matching deep setting under ~/App_Plugins is used, with the
            // local provider config cast to ConfigSection as the fallback.
            _configSection =string.IsNullOrEmpty(defn.ConfigSectionKey)
                                ? null
                                : configManager
                                      .GetFirstWebSetting<ConfigSection, ConfigSection>(
                                          defn.ConfigSectionKey, x => x, "~/App_Plugins")
                                  ?? defn.GetLocalProviderConfig() as ConfigSection;

            // An empty ElementInformation.Source means the element was not read from any
            // configuration file, and that case is handled like a missing section.
            if (_configSection != null && !string.IsNullOrEmpty(_configSection.ElementInformation.Source))
            {
                CanBuild = true;
                
                var connectionString = _configSection.ConnectionString;
                var supportedExtensions = _configSection.SupportedExtensions;

                // Lower-cased before use, so a configured "Media" becomes "media".
                var container = _configSection.Container.ToLower();
                        
               var excludeExtensions = _configSection.ExcludeExetensions;

                var rootPublicDomain = _configSection.RootPublicDomain;

                // Settings checks the container and connection string and replaces null extension
                // lists and domain with empty strings.
                _settings = new Settings(connectionString, supportedExtensions, container, excludeExtensions, rootPublicDomain);
            }
            else
            {
                //- could not locate a Deep Config settings for the blob provider, either because the deep config section failed to register
                //- or it is not installed on this install at all. See the warning below
                LogHelper.Warn<ProviderDemandBuilder>(
                    "Cannot register dependencies for provider {0} because ProviderConfigurationSection was specified with key '{1}' but no matching configSection was found. The provider may not be installed correctly.",
                    ProviderKey,
                    defn.ConfigSectionKey);
            }
        }


        public override Func<IResolutionContext, AbstractProviderBootstrapper> GetProviderBootstrapperFactory(
            IBuilderContext builderContext)
        {
            // No bootstrapper is supplied for this provider.
            return null;
        }

        public override Func<IResolutionContext, ProviderDependencyHelper> GetProviderDependencyHelperFactory(
            IBuilderContext builderContext)
        {
            // The lambda captures the single _settings instance and resolves the ProviderMetadata
            // registered under ProviderKey on each resolution, so every call yields a new
            // DependencyHelper sharing the same Settings.
            return _settings != null
                       ? x => new DependencyHelper(_settings, x.Resolve<Umbraco.Framework.Persistence.ProviderSupport._Revised.ProviderMetadata>(ProviderKey))
                       : null;
        }

    }
}
