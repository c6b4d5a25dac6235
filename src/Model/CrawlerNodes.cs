using Nolics.ORMapper.Base;
using Telerik.CrawlerSitemaps.Data.Resources;

namespace Telerik.CrawlerSitemaps.Data.Model
{
    /// <summary>
    /// A collection of crawler nodes.
    /// </summary>
    public class CrawlerNodes : Query<CrawlerNode>
    {
    }
}
