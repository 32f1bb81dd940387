using Umbraco.Framework.Persistence.Configuration;
using Umbraco.Framework.Persistence.ProviderSupport._Revised;
using Umbraco.Hive.ProviderSupport;

namespace Umbraco.Hive.Providers.IO.Blob
{

    /// <summary>
    /// Dependency helper that carries the settings of the blob provider.
    /// </summary>
    public class DependencyHelper : ProviderDependencyHelper
    {

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="providerMetadata"></param>
        public DependencyHelper(
            Settings settings,
            ProviderMetadata providerMetadata)
            : base(providerMetadata)
        {
            // Kept as given, so every repository built from this helper sees the same Settings
            // instance.
            this.Settings = settings;
        }

        #region Properties

        /// <summary>
        /// Null only if a caller passes null; the repositories read it without a check.
        /// </summary>
        public Settings Settings { get; protected set; }

        #endregion

        #region IDisposable

        /// <summary>
        /// Takes care of disposing any managed resources. This is called by the Dispose method as part of the Disposable pattern.
        /// </summary>
        protected override void DisposeResources()
        {

        }

        #endregion

    }
}
