using System.Configuration.Provider;

namespace Telerik.DataAccess
{
    /// <summary>
    /// Thrown when the store of a provider needs an upgrade and the code lacks the full trust to make it.
    /// </summary>
    public class ProviderDatabaseUpgradeException : ProviderException
    {
        /// <summary>
        /// Creates the exception for a provider; its type is named, as its Name is not set yet.
        /// </summary>
        /// <param name="provider">The provider whose store needs the upgrade.</param>
        public ProviderDatabaseUpgradeException(ProviderBase provider)
            : base(string.Format("The database of the provider {0} needs an upgrade, which requires full trust.", provider.GetType().FullName))
        {
        }
    }
}
