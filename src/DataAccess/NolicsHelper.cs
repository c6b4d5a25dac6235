using System.Configuration;
using System.Configuration.Provider;
using Nolics.ORMapper.Base;

namespace Telerik.DataAccess
{
    /// <summary>
    /// Connects providers to their databases.
    /// </summary>
    public static class NolicsHelper
    {
        /// <summary>
        /// Gets a new mapper provider over the connection string that the configuration holds under
        /// <paramref name="connectionName"/>, so that each provider owns its nodes.
        /// </summary>
        /// <param name="connectionName">The name of the connection string.</param>
        /// <param name="providerName">The name of the provider that connects.</param>
        /// <returns>The mapper provider.</returns>
        /// <exception cref="ProviderException">The configuration holds no connection string of that name.</exception>
        public static OdbDataProvider SetConnection(string connectionName, string providerName)
        {
            ConnectionStringSettings settings = connectionName == null ? null : ConfigurationManager.ConnectionStrings[connectionName];
            if (settings == null || string.IsNullOrEmpty(settings.ConnectionString))
                throw new ProviderException(string.Format("The provider {0} names the connection string '{1}', which the configuration lacks.", providerName, connectionName));
            return new OdbDataProvider(settings.ConnectionString);
        }
    }
}
