using System;

namespace Telerik.CrawlerSitemaps
{
    /// <summary>
    /// A crawler sitemap node: the location of a page, with its item and page, priority, change frequency and last change.
    /// </summary>
    public interface ICrawlerNode
    {
        /// <summary>
        /// Gets the unique identifier of the node.
        /// </summary>
        Guid ID { get; }

        /// <summary>
        /// Gets or sets the name of the application the node belongs to.
        /// </summary>
        string Application { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the page that shows the item.
        /// </summary>
        Guid ItemPageId { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the item.
        /// </summary>
        Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the location of the page.
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// Gets or sets the time of the last change.
        /// </summary>
        DateTime LastModified { get; set; }

        /// <summary>
        /// Gets or sets how often the page changes.
        /// </summary>
        int ChangeFrequency { get; set; }

        /// <summary>
        /// Gets or sets the priority of the page.
        /// </summary>
        decimal Priority { get; set; }
    }
}
