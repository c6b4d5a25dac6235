using System;
using System.Collections;
using System.Configuration.Provider;

namespace Telerik.CrawlerSitemaps
{
    /// <summary>
    /// The base of the providers that keep crawler sitemap nodes and variables.
    /// </summary>
    public abstract class CrawlerSitemapsProviderBase : ProviderBase
    {
        /// <summary>
        /// Gets the name of the application to store and retrieve crawler data for.
        /// </summary>
        public abstract string Application { get; }

        /// <summary>
        /// Creates a crawler node.
        /// </summary>
        public abstract ICrawlerNode CreateNode();

        /// <summary>
        /// Persists the specified node.
        /// </summary>
        public abstract void SaveNode(ICrawlerNode node);

        /// <summary>
        /// Deletes the specified node.
        /// </summary>
        public abstract void DeleteNode(ICrawlerNode node);

        /// <summary>
        /// Deletes the node with the specified id.
        /// </summary>
        public abstract void DeleteNode(Guid id);

        /// <summary>
        /// Deletes the specified nodes.
        /// </summary>
        public abstract void DeleteNodes(IList nodes);

        /// <summary>
        /// Gets the node for the specified location.
        /// </summary>
        public abstract ICrawlerNode GetNode(string location);

        /// <summary>
        /// Gets the node for the specified location, for edit if <paramref name="forEdit"/> is set.
        /// </summary>
        public abstract ICrawlerNode GetNode(string location, bool forEdit);

        /// <summary>
        /// Gets the node with the specified id.
        /// </summary>
        public abstract ICrawlerNode GetNode(Guid id);

        /// <summary>
        /// Gets all nodes.
        /// </summary>
        public abstract IList GetNodes();

        /// <summary>
        /// Gets a paged list of nodes.
        /// </summary>
        public abstract IList GetNodes(int from, int max);

        /// <summary>
        /// Gets all nodes of the item with the specified id.
        /// </summary>
        public abstract IList GetNodes(Guid itemId);

        /// <summary>
        /// Sets the value of a variable of the current application.
        /// </summary>
        public abstract void SetVariable(string name, string value);

        /// <summary>
        /// Sets the value of a variable, global if <paramref name="global"/> is set.
        /// </summary>
        public abstract void SetVariable(string name, string value, bool global);

        /// <summary>
        /// Gets the value of a variable of the current application.
        /// </summary>
        public abstract string GetVariable(string name);

        /// <summary>
        /// Gets the value of a variable, global if <paramref name="global"/> is set.
        /// </summary>
        public abstract string GetVariable(string name, bool global);
    }
}
