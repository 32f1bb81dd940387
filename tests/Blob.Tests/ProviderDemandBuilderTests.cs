/*
 * Checks how ProviderDemandBuilder finds a provider's blob settings in configuration that each
 * test writes to disk. Initialise writes a hive config to a temporary file and, unless the blob
 * section is local to that file, a blob.config under App_Plugins/Blob beside the test binaries. It
 * then opens the hive file as mapped exe configuration and initialises the builder through a
 * BuilderContext. Tests then inspect CanBuild, the dependency helper factory and the settings that
 * reach repositories, or expect the exception Initialise throws. App_Plugins is deleted at every
 * call, so each test sees only the files it wrote.
 */
using System;
using System.Configuration;
using System.IO;
using Umbraco.Framework.Configuration;
using Umbraco.Framework.DependencyManagement;
using Umbraco.Framework.DependencyManagement.PerHttpRequest;
using Umbraco.Framework.Persistence.ProviderSupport._Revised;
using Umbraco.Hive.Providers.IO.Blob;
using Xunit;

namespace Blob.Tests
{
    public class ProviderDemandBuilderTests
    {
        /// <summary>
        /// This is the key looked up among the hive providers, and it matches the key in
        /// ReadWriter.
        /// </summary>
        const string Key = "blob";
        /// <summary>
        /// A readWriters entry for the key whose providerConfigSectionKey names the blobSettings
        /// section.
        /// </summary>
        const string ReadWriter = "<readWriters><add key=\"blob\" providerConfigSectionKey=\"blobSettings\" /></readWriters>";
        /// <summary>
        /// The plugin config is written here, beside the test binaries.
        /// </summary>
        static readonly string Plugins = Path.Combine(AppContext.BaseDirectory, "App_Plugins");

        /// <summary>
        /// Declares blobSettings with the blob provider's ConfigSection type, so the element is
        /// read as that section.
        /// </summary>
        const string BlobSection = "<section name=\"blobSettings\" type=\"Umbraco.Hive.Providers.IO.Blob.ConfigSection, Umbraco.Hive.Providers.IO.Blob\" />";

        // Initialises the builder over a hive section holding these providers (null: no hive
        // section) and a blob section with these attributes under App_Plugins, or in the hive's
        // own file when local (null: none).
        static ProviderDemandBuilder Initialise(string providers, string blobAttributes, bool local = false)
        {
            // Cleared first so a blob.config left by an earlier call cannot be picked up.
            if (Directory.Exists(Plugins))
                Directory.Delete(Plugins, true);
            // With no attributes, blob is empty and no blobSettings element goes into either file.
            string blob = blobAttributes == null ? "" : "<blobSettings " + blobAttributes + " />";
            if (blobAttributes != null && !local)
            {
                Directory.CreateDirectory(Path.Combine(Plugins, "Blob"));
                File.WriteAllText(Path.Combine(Plugins, "Blob", "blob.config"),
                    "<configuration><configSections>" + BlobSection + "</configSections>" + blob + "</configuration>");
            }
            // Each call gets a new temporary file for the hive config.
            string hive = Path.GetTempFileName();
            // With null providers the file has no hive section at all. Otherwise it declares
            // umbraco/hive and, when local, also declares and holds the blob section.
            File.WriteAllText(hive, providers == null ? "<configuration />" :
                "<configuration><configSections><sectionGroup name=\"umbraco\"><section name=\"hive\" type=\"Umbraco.Hive.Configuration.HiveConfigSection, Umbraco.Framework\" />" +
                "</sectionGroup>" + (local ? BlobSection : "") + "</configSections><umbraco><hive><providers>" + providers + "</providers></hive></umbraco>" +
                (local ? blob : "") + "</configuration>");
            // Opening the file as mapped exe configuration makes its sections, not the test
            // process's own config, what the resolver reads.
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = hive }, ConfigurationUserLevel.None);
            var context = new BuilderContext(new ConfigurationResolver(config));
            var builder = new ProviderDemandBuilder { ProviderKey = Key };
            builder.Initialise(context);
            return builder;
        }

        [Fact]
        public void ConfiguredProviderGivesRepositoriesWithItsSettings()
        {
            var builder = Initialise(ReadWriter, "connectionString=\"UseDevelopmentStorage=true\" supportedExtensions=\"*.jpg\" container=\"Media\"");
            Assert.True(builder.CanBuild);
            var metadata = new ProviderMetadata(Key);
            // The factory returns a function. Calling it with a context that has the metadata
            // registered under the key gives the helper passed to the repository factory.
            var helper = builder.GetProviderDependencyHelperFactory(null)(new ResolutionContext().Register(Key, metadata));
            var factory = new EntityRepositoryFactory(metadata, null, null, null, helper);

            var repository = (EntityRepository)factory.GetRepository();
            var readonlyRepository = (EntityRepository)factory.GetReadonlyRepository();
            // Both repositories share one settings instance and carry the metadata they were built
            // with.
            Assert.Same(repository.Settings, readonlyRepository.Settings);
            Assert.Same(metadata, readonlyRepository.ProviderMetadata);
            Assert.Equal("UseDevelopmentStorage=true", repository.Settings.ConnectionString);
            Assert.Equal("*.jpg", repository.Settings.SupportedExtensions);
            // The container comes back lower-cased, so "Media" becomes "media". RootPublicDomain,
            // which the file never sets, reads "~/".
            Assert.Equal("media", repository.Settings.Container);
            Assert.Equal("~/", repository.Settings.RootPublicDomain);
        }

        [Fact]
        public void MissingHiveSectionOrProviderEntryIsAConfigurationError()
        {
            // A file with no hive section, and a hive section whose only entry has another key,
            // each throw ConfigurationErrorsException.
            Assert.Throws<ConfigurationErrorsException>(() => Initialise(null, null));
            Assert.Throws<ConfigurationErrorsException>(() => Initialise("<readers><add key=\"other\" /></readers>", null));
        }

        [Fact]
        public void ReadWriterIsTakenBeforeReaderOfTheSameKey()
        {
            // The reader names a section that does not exist, so CanBuild being true shows the
            // read-writer's blobSettings was used.
            var builder = Initialise("<readers><add key=\"blob\" providerConfigSectionKey=\"elsewhere\" /></readers>" + ReadWriter,
                "connectionString=\"cs\" supportedExtensions=\"*.png\" container=\"c\"");
            Assert.True(builder.CanBuild);
        }

        [Fact]
        public void LocalProviderConfigServesWithoutAPluginSetting()
        {
            var builder = Initialise(ReadWriter, "connectionString=\"cs\" supportedExtensions=\"*.png\" container=\"C\"", local: true);
            // With the blob section in the hive file and no App_Plugins file, the settings still
            // come through, and container "C" is lowered to "c".
            var helper = (DependencyHelper)builder.GetProviderDependencyHelperFactory(null)(new ResolutionContext().Register(Key, new ProviderMetadata(Key)));
            Assert.Equal("cs", helper.Settings.ConnectionString);
            Assert.Equal("c", helper.Settings.Container);
        }

        [Fact]
        public void WithoutBlobSectionThereAreNoSettingsAndAWarning()
        {
            // Console.Error is swapped for a StringWriter to catch the warning, and is restored in
            // finally even when an assertion fails.
            TextWriter error = Console.Error;
            var warnings = new StringWriter();
            Console.SetError(warnings);
            try
            {
                var builder = Initialise(ReadWriter, null);
                // Without blob settings the builder reports that it cannot build and gives no
                // factory, instead of throwing.
                Assert.False(builder.CanBuild);
                Assert.Null(builder.GetProviderDependencyHelperFactory(null));
            }
            finally
            {
                Console.SetError(error);
            }
            Assert.Contains("Cannot register dependencies for provider blob", warnings.ToString());
        }

        [Fact]
        public void MissingConnectionStringIsRefused()
        {
            // A blob section without connectionString makes Initialise throw ArgumentException.
            Assert.Throws<ArgumentException>(() => Initialise(ReadWriter, "supportedExtensions=\"*.jpg\" container=\"Media\""));
        }
    }
}
