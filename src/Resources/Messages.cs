namespace Telerik.CrawlerSitemaps.Data.Resources
{
    /// <summary>
    /// The messages of the provider.
    /// </summary>
    internal static class Messages
    {
        /// <summary>
        /// A node type that can't be stored; {0} is the type's name.
        /// </summary>
        internal const string NotSupportedType = "The node type {0} is not supported by this provider.";

        /// <summary>
        /// A node that belongs to another provider.
        /// </summary>
        internal const string ItemBelongsToOtherProvider = "The node belongs to another provider.";

        /// <summary>
        /// The default description of the provider.
        /// </summary>
        internal const string DefaultProviderDescription = "Keeps crawler sitemap nodes and variables in a database.";
    }
}
