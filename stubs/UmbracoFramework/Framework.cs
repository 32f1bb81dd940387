// Stand-in for the CMS host's framework, which no registry serves at the version the blob
// provider was written for: only the types and members the provider calls. The checks of
// Mandate, the config lookups of DeepConfigManager and the warnings of LogHelper do real work;
// the rest are bare types the provider derives from or passes on.
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Umbraco.Framework
{
    public static class Mandate
    {
        public static void ParameterNotNull(object value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }

        public static void ParameterNotNullOrEmpty(string value, string parameterName)
        {
            ParameterNotNull(value, parameterName);
            if (value.Length == 0)
                throw new ArgumentException("Value cannot be empty.", parameterName);
        }
    }
}

namespace Umbraco.Framework.Configuration
{
    public class DeepConfigManager
    {
        public static DeepConfigManager Default { get; } = new DeepConfigManager();

        // Applies the selector to the first section with this key found in a .config file under
        // the folder (relative to the base directory, "~/" allowed); default when there is none.
        public TResult GetFirstWebSetting<TSection, TResult>(string sectionKey, Func<TSection, TResult> selector, string relativeFolder)
            where TSection : ConfigurationSection
        {
            string folder = Path.Combine(AppContext.BaseDirectory, relativeFolder.TrimStart('~', '/'));
            if (!Directory.Exists(folder))
                return default(TResult);
            foreach (string file in Directory.GetFiles(folder, "*.config", SearchOption.AllDirectories).OrderBy(f => f))
            {
                var map = new ExeConfigurationFileMap { ExeConfigFilename = file };
                var section = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection(sectionKey) as TSection;
                if (section != null && section.ElementInformation.IsPresent)
                    return selector(section);
            }
            return default(TResult);
        }
    }

    // Gives the host's config sections to the provider builders.
    public class ConfigurationResolver
    {
        private readonly System.Configuration.Configuration configuration;

        public ConfigurationResolver(System.Configuration.Configuration configuration)
        {
            this.configuration = configuration;
        }

        public object GetConfigSection(string sectionName)
        {
            return configuration.GetSection(sectionName);
        }
    }
}

namespace Umbraco.Framework.Diagnostics
{
    public static class LogHelper
    {
        public static void Warn<T>(string format, params object[] args)
        {
            Console.Error.WriteLine("WARN " + typeof(T).FullName + ": " + string.Format(format, args));
        }
    }
}

namespace Umbraco.Framework.Context
{
    public interface IFrameworkContext
    {
    }
}

namespace Umbraco.Framework.Security
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DemandsDependenciesAttribute : Attribute
    {
        public DemandsDependenciesAttribute(Type builderType)
        {
            BuilderType = builderType;
        }

        public Type BuilderType { get; private set; }
    }
}

namespace Umbraco.Framework.ProviderSupport
{
    public abstract class AbstractProviderConfigurationSection : ConfigurationSection
    {
    }
}

namespace Umbraco.Framework.Persistence.Model
{
    public class TypedEntity
    {
    }
}
