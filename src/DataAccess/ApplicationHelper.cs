using System.Collections.Specialized;

namespace Telerik.DataAccess
{
    /// <summary>
    /// Resolves the application a provider keeps its data under.
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// Gets the application named by the configuration's "applicationName", or "/" where it is missing or empty.
        /// </summary>
        /// <param name="config">The provider's configuration.</param>
        /// <returns>The name of the application.</returns>
        public static string GetApplication(NameValueCollection config)
        {
            string application = config["applicationName"];
            return string.IsNullOrEmpty(application) ? "/" : application;
        }
    }
}
