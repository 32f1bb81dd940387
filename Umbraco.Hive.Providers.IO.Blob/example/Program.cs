/*
 * Runs the blob provider's dependency builder once against this program's own config and prints
 * the five settings that reach its repository. Control passes from the builder to Initialise, then
 * to the helper factory and the helper, then to the repository factory and finally the repository.
 * A null helper factory ends the run early with a message.
 */
using System;
using System.Configuration;
using Umbraco.Framework.Configuration;
using Umbraco.Framework.DependencyManagement;
using Umbraco.Framework.DependencyManagement.PerHttpRequest;
using Umbraco.Framework.Persistence.ProviderSupport._Revised;
using Umbraco.Hive.Providers.IO.Blob;

namespace BlobExample
{
    // Plays the CMS host's part for the blob provider: reads the hive section of this program's
    // config, builds the provider's dependencies and prints the settings its repository got.
    public static class Program
    {
        public static void Main()
        {
            const string providerKey = "blob-storage";
            var context = new BuilderContext(new ConfigurationResolver(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None)));
            var builder = new ProviderDemandBuilder { ProviderKey = providerKey };
            builder.Initialise(context);
            var helperFactory = builder.GetProviderDependencyHelperFactory(context);
            if (helperFactory == null)
            {
                Console.WriteLine("The blob provider is not installed.");
                return;
            }

            var metadata = new ProviderMetadata(providerKey);
            // The metadata is registered under the provider key itself. ResolutionContext looks
            // names up in a dictionary, so resolving a name that was never registered throws.
            var helper = helperFactory(new ResolutionContext().Register(providerKey, metadata));
            var factory = new EntityRepositoryFactory(metadata, null, null, null, helper);
            // The cast assumes GetRepository hands back the blob EntityRepository. Any other
            // repository type throws InvalidCastException here.
            var settings = ((EntityRepository)factory.GetRepository()).Settings;
            Console.WriteLine("ConnectionString: " + settings.ConnectionString);
            Console.WriteLine("Container: " + settings.Container);
            Console.WriteLine("SupportedExtensions: " + settings.SupportedExtensions);
            Console.WriteLine("ExcludedExtensions: " + settings.ExcludedExtensions);
            Console.WriteLine("RootPublicDomain: " + settings.RootPublicDomain);
        }
    }
}
