/*
 * Exercises DefaultProvider end to end. Start builds and initializes a provider from a connection
 * name and an application name. Add creates a node through that provider, sets its Url and ItemId
 * and saves it. Ids reduces a returned node list to its IDs so that lists can be compared by
 * identity. Tests on the default connection stay apart only by each using an application name of
 * its own, and the isolation test relies on this.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.IO;
using System.Linq;
using Nolics.ORMapper.Base;
using Telerik.CrawlerSitemaps.Data.Providers;
using Xunit;

namespace Telerik.CrawlerSitemaps.Data.Tests
{
    /// <summary>
    /// The jobs of <see cref="DefaultProvider"/>, each test under an application of its own in one SQLite file.
    /// </summary>
    public class DefaultProviderTests
    {
        /// <summary>
        /// Runs once before the first test of the class. File.Delete does nothing when the file is
        /// absent, so a first run does not fail here.
        /// </summary>
        static DefaultProviderTests()
        {
            File.Delete("crawler-tests.db");
        }

        /// <summary>
        /// Every test but the first-start and missing-connection ones uses the default
        /// connectionName. Initialize always gets the fixed name CrawlerSitemaps and the two
        /// settings.
        /// </summary>
        private static DefaultProvider Start(string application, string connectionName = "CrawlerSitemaps")
        {
            DefaultProvider provider = new DefaultProvider();
            NameValueCollection config = new NameValueCollection();
            config["connectionName"] = connectionName;
            config["applicationName"] = application;
            provider.Initialize("CrawlerSitemaps", config);
            return provider;
        }

        /// <summary>
        /// itemId defaults to Guid.Empty. The saved node is returned so that callers can read the
        /// ID it got from the save.
        /// </summary>
        private static ICrawlerNode Add(DefaultProvider provider, string url, Guid itemId = default(Guid))
        {
            ICrawlerNode node = provider.CreateNode();
            node.Url = url;
            node.ItemId = itemId;
            provider.SaveNode(node);
            return node;
        }

        /// <summary>
        /// Casts each element of the non-generic list and keeps the order, so paged results can be
        /// compared with slices of the full list.
        /// </summary>
        private static Guid[] Ids(IList nodes)
        {
            return nodes.Cast<ICrawlerNode>().Select(n => n.ID).ToArray();
        }

        [Fact]
        public void FirstStartCreatesTablesAndRecordsSchemaVersion()
        {
            // Deleting this file first gives the FirstStart connection's start-up an absent file
            // each run, apart from the shared crawler-tests.db.
            File.Delete("first-start.db");
            DefaultProvider provider = Start("first", "FirstStart");
            // The expected schema version is the Build part of the provider assembly's version. It
            // is read with the global flag set, as the variables test shows true selects global
            // scope.
            string build = typeof(DefaultProvider).Assembly.GetName().Version.Build.ToString();
            Assert.Equal(build, provider.GetVariable("SchemaVersion", true));
            Add(provider, "http://first.test/");

            // A second provider on the same connection and application must still find the node
            // the first one saved.
            DefaultProvider again = Start("first", "FirstStart");
            Assert.Equal("http://first.test/", again.GetNode("http://first.test/").Url);
        }

        [Fact]
        public void SavedNodeIsFoundByUrlAndById()
        {
            DefaultProvider provider = Start("save");
            ICrawlerNode node = provider.CreateNode();
            node.Url = "http://save.test/a";
            node.ItemId = Guid.NewGuid();
            node.ItemPageId = Guid.NewGuid();
            node.Priority = 0.7m;
            node.ChangeFrequency = 3;
            node.LastModified = new DateTime(2026, 1, 2, 3, 4, 5);
            provider.SaveNode(node);

            // Both lookups must return every stored field. Application is never set on the node,
            // so it must come from the provider's applicationName.
            foreach (ICrawlerNode found in new[] { provider.GetNode("http://save.test/a"), provider.GetNode(node.ID) })
            {
                Assert.Equal(node.ID, found.ID);
                Assert.Equal("save", found.Application);
                Assert.Equal(node.ItemId, found.ItemId);
                Assert.Equal(node.ItemPageId, found.ItemPageId);
                Assert.Equal(0.7m, found.Priority);
                Assert.Equal(3, found.ChangeFrequency);
                Assert.Equal(node.LastModified, found.LastModified);
            }

            // An unknown URL and the empty Guid both give null rather than an exception.
            Assert.Null(provider.GetNode("http://save.test/none"));
            Assert.Null(provider.GetNode(Guid.Empty));
        }

        [Fact]
        public void EditedNodeIsReadBack()
        {
            DefaultProvider provider = Start("edit");
            Guid id = Add(provider, "http://edit.test/a").ID;

            ICrawlerNode node = provider.GetNode("http://edit.test/a", true);
            node.Priority = 0.9m;
            provider.SaveNode(node);
            Assert.Equal(0.9m, provider.GetNode(id).Priority);

            // The node is fetched again by ID before its URL changes. Afterwards the old URL must
            // find nothing, and the new one must keep the priority saved earlier.
            node = provider.GetNode(id);
            node.Url = "http://edit.test/b";
            provider.SaveNode(node);
            Assert.Null(provider.GetNode("http://edit.test/a"));
            Assert.Equal(0.9m, provider.GetNode("http://edit.test/b").Priority);
        }

        [Fact]
        public void NodesAreListedAndPaged()
        {
            DefaultProvider provider = Start("list");
            for (int i = 0; i < 5; i++)
                Add(provider, "http://list.test/" + i);

            Guid[] all = Ids(provider.GetNodes());
            Assert.Equal(5, all.Length);
            // GetNodes(start, count) is checked against slices of the full list. (1, 2) gives
            // items 1 and 2; (2, 0) gives everything from item 2 on, so zero means no limit. (4,
            // 3) gives only the last item; (10, 2) gives an empty list.
            Assert.Equal(all.Skip(1).Take(2), Ids(provider.GetNodes(1, 2)));
            Assert.Equal(all.Skip(2), Ids(provider.GetNodes(2, 0)));
            Assert.Equal(all.Skip(4), Ids(provider.GetNodes(4, 3)));
            Assert.Empty(provider.GetNodes(10, 2));
        }

        [Fact]
        public void NodesOfAnItemAreListed()
        {
            DefaultProvider provider = Start("item");
            Guid item = Guid.NewGuid();
            Guid first = Add(provider, "http://item.test/a", item).ID;
            Guid second = Add(provider, "http://item.test/b", item).ID;
            Add(provider, "http://item.test/c", Guid.NewGuid());

            // Both sides are sorted because the order of GetNodes(item) is not asserted. The node
            // under another item must be left out.
            Assert.Equal(new[] { first, second }.OrderBy(g => g), Ids(provider.GetNodes(item)).OrderBy(g => g));
        }

        [Fact]
        public void NodesAreDeleted()
        {
            DefaultProvider provider = Start("delete");
            for (int i = 0; i < 4; i++)
                Add(provider, "http://delete.test/" + i);

            provider.DeleteNode(provider.GetNode("http://delete.test/0"));
            Assert.Null(provider.GetNode("http://delete.test/0"));
            // DeleteNode accepts either a node or an ID; after these two deletions, two of the
            // four nodes remain.
            provider.DeleteNode(provider.GetNode("http://delete.test/1").ID);
            Assert.Equal(2, provider.GetNodes().Count);
            // Deleting an unknown ID or Guid.Empty must not throw and must leave the count at two.
            provider.DeleteNode(Guid.NewGuid());
            provider.DeleteNode(Guid.Empty);
            Assert.Equal(2, provider.GetNodes().Count);
            provider.DeleteNodes(provider.GetNodes());
            Assert.Empty(provider.GetNodes());
        }

        [Fact]
        public void VariablesAreKeptPerApplicationAndGlobally()
        {
            DefaultProvider provider = Start("variables");
            // An unset variable reads as the empty string, not null.
            Assert.Equal(string.Empty, provider.GetVariable("colour"));
            provider.SetVariable("colour", "blue");
            // One name holds separate values in application scope (blue) and global scope (red).
            provider.SetVariable("colour", "red", true);
            Assert.Equal("blue", provider.GetVariable("colour"));
            Assert.Equal("red", provider.GetVariable("colour", true));

            // Setting an existing variable overwrites it, while the global value stays visible to
            // a provider of another application.
            provider.SetVariable("colour", "green");
            Assert.Equal("green", provider.GetVariable("colour"));
            Assert.Equal("red", Start("variables-other").GetVariable("colour", true));
        }

        [Fact]
        public void OtherApplicationSeesNoNodesOrVariables()
        {
            DefaultProvider provider = Start("owner");
            Guid id = Add(provider, "http://owner.test/a").ID;
            provider.SetVariable("secret", "1");

            // A second application on the same connection must see neither the first one's node,
            // by URL or ID, nor its list nor its variable.
            DefaultProvider other = Start("stranger");
            Assert.Null(other.GetNode("http://owner.test/a"));
            Assert.Null(other.GetNode(id));
            Assert.Empty(other.GetNodes());
            Assert.Equal(string.Empty, other.GetVariable("secret"));
        }

        [Fact]
        public void SaveNodeRefusesNullForeignAndOtherProvidersNodes()
        {
            DefaultProvider provider = Start("refuse");
            Guid id = Add(provider, "http://refuse.test/a").ID;

            // A null node gives ArgumentNullException and a node type the provider did not create
            // gives NotSupportedException. A node loaded by one provider object and saved through
            // another, even under the same application, gives InvalidOperationException.
            Assert.Throws<ArgumentNullException>(() => provider.SaveNode(null));
            Assert.Throws<NotSupportedException>(() => provider.SaveNode(new ForeignNode()));
            Assert.Throws<InvalidOperationException>(() => Start("refuse").SaveNode(provider.GetNode(id)));
        }

        [Fact]
        public void TooLongUrlIsRefusedAndNothingIsStored()
        {
            DefaultProvider provider = Start("long");
            // The URL is 257 characters, 17 for the prefix plus 240. The save must raise
            // LengthException and leave no row behind.
            Assert.Throws<LengthException>(() => Add(provider, "http://long.test/" + new string('a', 240)));
            Assert.Empty(provider.GetNodes());
        }

        [Fact]
        public void MissingConnectionNameIsRefused()
        {
            // An unknown connection name makes Initialize, inside Start, throw ProviderException.
            Assert.Throws<ProviderException>(() => Start("missing", "NoSuchConnection"));
        }

        /// <summary>
        /// Plain auto-properties with no tie to any provider, so SaveNode must refuse it.
        /// </summary>
        private class ForeignNode : ICrawlerNode
        {
            public Guid ID { get; set; }
            public string Application { get; set; }
            public Guid ItemPageId { get; set; }
            public Guid ItemId { get; set; }
            public string Url { get; set; }
            public DateTime LastModified { get; set; }
            public int ChangeFrequency { get; set; }
            public decimal Priority { get; set; }
        }
    }
}
