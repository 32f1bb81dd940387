/*
 * Produces the provider's entity repositories and hands each one the blob Settings carried by the
 * dependency helper. The internal constructor wraps raw Settings in a new DependencyHelper, while
 * the public constructor accepts any ProviderDependencyHelper. Read-only and read-write requests
 * both build the same EntityRepository type from ProviderMetadata, Settings and the framework
 * context. The DemandsDependencies attribute names ProviderDemandBuilder, whose
 * GetProviderDependencyHelperFactory creates DependencyHelper instances.
 */
using System;
using Umbraco.Framework;
using Umbraco.Framework.Context;
using Umbraco.Framework.Diagnostics;
using Umbraco.Framework.Persistence.Model;
using Umbraco.Framework.Persistence.ProviderSupport._Revised;
using Umbraco.Framework.Security;
using Umbraco.Hive.ProviderSupport;
using Umbraco.Hive.Providers.IO.Blob;

namespace Umbraco.Hive.Providers.IO.Blob
{
    [DemandsDependencies(typeof(ProviderDemandBuilder))]
    public class EntityRepositoryFactory : AbstractEntityRepositoryFactory
    {
        internal EntityRepositoryFactory(
            ProviderMetadata providerMetadata,
            AbstractRevisionRepositoryFactory<TypedEntity> revisionRepositoryFactory,
            AbstractSchemaRepositoryFactory schemaRepositoryFactory,
            Settings settings,
            IFrameworkContext frameworkContext)
            : base(providerMetadata, revisionRepositoryFactory, schemaRepositoryFactory, frameworkContext, new DependencyHelper(settings, providerMetadata))
        {            
        }

        /// <summary>
        /// Accepts any ProviderDependencyHelper, but IoDependencyHelper and both repository methods
        /// expect it to be a DependencyHelper.
        /// </summary>
        public EntityRepositoryFactory(
            ProviderMetadata providerMetadata,
            AbstractRevisionRepositoryFactory<TypedEntity> revisionRepositoryFactory,
            AbstractSchemaRepositoryFactory schemaRepositoryFactory,
            IFrameworkContext frameworkContext,
            ProviderDependencyHelper dependencyHelper)
            : base(providerMetadata, revisionRepositoryFactory, schemaRepositoryFactory, frameworkContext, dependencyHelper)           
        {

        }

        /// <summary>
        /// Returns a typed IoProviderDependencyHelper
        /// </summary>
        public DependencyHelper IoDependencyHelper
        {
            // The 'as' cast yields null when the stored helper is some other
            // ProviderDependencyHelper type.
            get { return DependencyHelper as DependencyHelper; }
        }

        #region Overrides of AbstractEntityRepositoryFactory

        /// <summary>
        /// Returns a readonly version of <see cref="EntityRepository"/>
        /// </summary>
        /// <returns></returns>
        public override AbstractReadonlyEntityRepository GetReadonlyRepository()
        {

            //- get the settings out of the ProviderDependencyHelper component
            var settings = IoDependencyHelper.Settings;
            
            //- create the 'top level' concrete repository
            return new EntityRepository(
                ProviderMetadata,                
                settings,
                FrameworkContext);
        }

        /// <summary>
        /// Builds a new EntityRepository on every call, exactly as GetReadonlyRepository does, so
        /// one concrete type serves both the read-only and read-write roles.
        /// </summary>
        public override AbstractEntityRepository GetRepository()
        {
            //- get the settings out of the ProviderDependencyHelper component
            var settings = IoDependencyHelper.Settings;
 
            //- create the 'top level' concrete repository
            return new EntityRepository(
                ProviderMetadata,                
                settings,
                FrameworkContext);
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// The factory holds no disposable fields of its own, so nothing is released here.
        /// </summary>
        protected override void DisposeResources()
        {

        }

        #endregion
    }
}
