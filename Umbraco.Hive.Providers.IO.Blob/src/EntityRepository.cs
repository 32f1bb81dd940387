using Umbraco.Framework.Context;
using Umbraco.Framework.Persistence.ProviderSupport._Revised;

namespace Umbraco.Hive.Providers.IO.Blob
{
    /// <summary>
    /// The blob provider's repository, built by EntityRepositoryFactory for both its getters.
    /// </summary>
    public class EntityRepository : AbstractEntityRepository
    {
        public EntityRepository(ProviderMetadata providerMetadata, Settings settings, IFrameworkContext frameworkContext)
            : base(providerMetadata, frameworkContext)
        {
            Settings = settings;
        }

        public Settings Settings { get; private set; }
    }
}
