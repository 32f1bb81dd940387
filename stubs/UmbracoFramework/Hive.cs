// Stand-in for the CMS host's provider support (see Framework.cs): the hive config section, the
// dependency-building contracts and the repository bases the blob provider derives from.
using System;
using System.Collections.Generic;
using System.Configuration;
using Umbraco.Framework.Configuration;
using Umbraco.Framework.Context;
using Umbraco.Framework.DependencyManagement;
using Umbraco.Framework.DependencyManagement.PerHttpRequest;
using Umbraco.Framework.Persistence.Configuration;
using Umbraco.Framework.Persistence.Model;
using Umbraco.Framework.Persistence.ProviderSupport._Revised;

namespace Umbraco.Framework.DependencyManagement
{
    public interface IContainerBuilder
    {
    }

    public interface IBuilderContext
    {
        ConfigurationResolver ConfigurationResolver { get; }
    }

    public class BuilderContext : IBuilderContext
    {
        public BuilderContext(ConfigurationResolver configurationResolver)
        {
            ConfigurationResolver = configurationResolver;
        }

        public ConfigurationResolver ConfigurationResolver { get; private set; }
    }
}

namespace Umbraco.Framework.DependencyManagement.PerHttpRequest
{
    public interface IResolutionContext
    {
        T Resolve<T>(string name);
    }

    // Resolves the instances registered under a name.
    public class ResolutionContext : IResolutionContext
    {
        private readonly Dictionary<string, object> instances = new Dictionary<string, object>();

        public ResolutionContext Register(string name, object instance)
        {
            instances[name] = instance;
            return this;
        }

        public T Resolve<T>(string name)
        {
            return (T)instances[name];
        }
    }
}

namespace Umbraco.Framework.Persistence.ProviderSupport._Revised
{
    public class ProviderMetadata
    {
        public ProviderMetadata(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; private set; }
    }

    public abstract class AbstractRevisionRepositoryFactory<T>
    {
    }

    public abstract class AbstractSchemaRepositoryFactory
    {
    }

    public abstract class AbstractReadonlyEntityRepository
    {
        protected AbstractReadonlyEntityRepository(ProviderMetadata providerMetadata, IFrameworkContext frameworkContext)
        {
            ProviderMetadata = providerMetadata;
            FrameworkContext = frameworkContext;
        }

        public ProviderMetadata ProviderMetadata { get; private set; }

        public IFrameworkContext FrameworkContext { get; private set; }
    }

    public abstract class AbstractEntityRepository : AbstractReadonlyEntityRepository
    {
        protected AbstractEntityRepository(ProviderMetadata providerMetadata, IFrameworkContext frameworkContext)
            : base(providerMetadata, frameworkContext)
        {
        }
    }

    public abstract class AbstractEntityRepositoryFactory : IDisposable
    {
        protected AbstractEntityRepositoryFactory(
            ProviderMetadata providerMetadata,
            AbstractRevisionRepositoryFactory<TypedEntity> revisionRepositoryFactory,
            AbstractSchemaRepositoryFactory schemaRepositoryFactory,
            IFrameworkContext frameworkContext,
            Umbraco.Hive.ProviderSupport.ProviderDependencyHelper dependencyHelper)
        {
            ProviderMetadata = providerMetadata;
            FrameworkContext = frameworkContext;
            DependencyHelper = dependencyHelper;
        }

        public ProviderMetadata ProviderMetadata { get; private set; }

        public IFrameworkContext FrameworkContext { get; private set; }

        public Umbraco.Hive.ProviderSupport.ProviderDependencyHelper DependencyHelper { get; private set; }

        public abstract AbstractReadonlyEntityRepository GetReadonlyRepository();

        public abstract AbstractEntityRepository GetRepository();

        public void Dispose()
        {
            DisposeResources();
        }

        protected abstract void DisposeResources();
    }
}

namespace Umbraco.Framework.Persistence.Configuration
{
    // A provider entry of the hive section: its key and the key of its own config section.
    public class ProviderElement : ConfigurationElement
    {
        [ConfigurationProperty("key", IsKey = true, IsRequired = true)]
        public string Key
        {
            get { return (string)this["key"]; }
        }

        [ConfigurationProperty("providerConfigSectionKey")]
        public string ConfigSectionKey
        {
            get { return (string)this["providerConfigSectionKey"]; }
        }

        // The provider's section in the same config file as the hive section, or null.
        public ConfigurationSection GetLocalProviderConfig()
        {
            return string.IsNullOrEmpty(ConfigSectionKey) ? null : CurrentConfiguration.GetSection(ConfigSectionKey);
        }
    }
}

namespace Umbraco.Hive.Configuration
{
    public class HiveConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("providers")]
        public ProvidersElement Providers
        {
            get { return (ProvidersElement)this["providers"]; }
        }
    }

    public class ProvidersElement : ConfigurationElement
    {
        [ConfigurationProperty("readWriters")]
        public ProviderElementCollection ReadWriters
        {
            get { return (ProviderElementCollection)this["readWriters"]; }
        }

        [ConfigurationProperty("readers")]
        public ProviderElementCollection Readers
        {
            get { return (ProviderElementCollection)this["readers"]; }
        }
    }

    public class ProviderElementCollection : ConfigurationElementCollection
    {
        // The entry with this key, or null.
        public new ProviderElement this[string key]
        {
            get { return (ProviderElement)BaseGet(key); }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ProviderElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ProviderElement)element).Key;
        }
    }
}

namespace Umbraco.Hive.ProviderSupport
{
    public abstract class ProviderDependencyHelper : IDisposable
    {
        protected ProviderDependencyHelper(ProviderMetadata providerMetadata)
        {
            ProviderMetadata = providerMetadata;
        }

        public ProviderMetadata ProviderMetadata { get; private set; }

        public void Dispose()
        {
            DisposeResources();
        }

        protected abstract void DisposeResources();
    }

    public abstract class AbstractProviderBootstrapper
    {
    }

    public abstract class AbstractProviderDependencyBuilder
    {
        public string ProviderKey { get; set; }

        public bool CanBuild { get; protected set; }

        public abstract void Build(IContainerBuilder containerBuilder, IBuilderContext context);

        public abstract void Initialise(IBuilderContext builderContext);

        public abstract Func<IResolutionContext, AbstractProviderBootstrapper> GetProviderBootstrapperFactory(IBuilderContext builderContext);

        public abstract Func<IResolutionContext, ProviderDependencyHelper> GetProviderDependencyHelperFactory(IBuilderContext builderContext);
    }
}
