using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using Nolics.ORMapper.Base;
using Telerik.CrawlerSitemaps.Data.Model;
using Telerik.CrawlerSitemaps.Data.Resources;
using Telerik.DataAccess;

namespace Telerik.CrawlerSitemaps.Data.Providers
{
    /// <summary>
    /// Represents CrawlerSitemaps provider backed by Nolics ORMapper.
    /// </summary>
    public class DefaultProvider : CrawlerSitemapsProviderBase
    {
        #region Fields

        private string app;
        private OdbDataProvider odbProvider;

        #endregion

        /// <summary>
        /// Gets the name of the application to store and retrieve crawler data for.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// The name of the application the current provider uses when storing and retrieving crawler data.
        /// </returns>
        public override string Application
        {
            get { return this.app; }
        }

        /// <summary>
        /// Creates crawler node.
        /// </summary>
        /// <returns>
        /// <see cref="ICrawlerNode"/> implementation.
        /// </returns>
        /// <remarks>Actually <see cref="CrawlerNode"/> is used as default implementation.</remarks>
        public override ICrawlerNode CreateNode()
        {
            CrawlerNode item = new CrawlerNode();
            item.Application = this.Application;
            item.ID = Guid.NewGuid();
            return item;
        }

        /// <summary>
        /// Persists the specified location node.
        /// </summary>
        /// <param name="node">The <see cref="ICrawlerNode"/> instance to persist.</param>
        /// <exception cref="T:System.ArgumentNullException">Invalid node argument.</exception>
        /// <exception cref="T:System.NotSupportedException">Unsupported node type.</exception>
        /// <exception cref="T:System.InvalidOperationException">Node belongs to another provider.</exception>
        public override void SaveNode(ICrawlerNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            // Only objects that implement the mapper interface can be stored; any other
            // ICrawlerNode implementation is rejected before a transaction is touched.
            IOdbClass odbNode = node as IOdbClass;
            if (odbNode == null)
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, node.GetType().Name));

            // A transient node has no provider yet, so the ownership check applies only to nodes
            // already attached; saving a node loaded through another provider would write it to
            // the wrong store.
            if (odbNode.CurrentState != OdbObjectStates.Transient && odbNode.Provider != this.odbProvider)
                throw new InvalidOperationException(Resources.Messages.ItemBelongsToOtherProvider);

            // Dont lose fetiches of perviously joined transaction
            Transaction transaction = odbNode.CurrentTransaction;
            // A node returned by GetNode(Guid) already sits in a transaction it joined on load, so
            // that one is committed as is; a new transaction is started only for detached nodes.
            if (transaction == null)
            {
                transaction = new Transaction();
                // Transient nodes are inserted under this provider, while loaded nodes are joined
                // so their changed fields are written back.
                if (odbNode.CurrentState == OdbObjectStates.Transient)
                    transaction.Create(odbNode, this.odbProvider);
                else
                    transaction.Join(odbNode);
            }

            // Commit runs in both paths, so a node that was already in a transaction is committed
            // here as well.
            transaction.Commit();
        }

        /// <summary>
        /// Deletes the specified crawler node.
        /// </summary>
        /// <param name="node">The crawler location node to delete.</param>
        /// <exception cref="T:System.ArgumentNullException">Invalid node argument.</exception>
        /// <exception cref="T:System.NotSupportedException">Unsupported node type.</exception>
        /// <exception cref="T:System.InvalidOperationException">Node belongs to another provider.</exception>
        public override void DeleteNode(ICrawlerNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            IOdbClass odbNode = node as IOdbClass;
            if (odbNode == null)
                throw new NotSupportedException(string.Format(Messages.NotSupportedType, node.GetType().Name));
            // Unlike SaveNode, this check has no exception for transient nodes: a node never saved
            // has no provider and fails here.
            if (odbNode.Provider != this.odbProvider)
                throw new InvalidOperationException(Resources.Messages.ItemBelongsToOtherProvider);

            // Dont lose fetiches of perviously joined transaction
            Transaction transaction = odbNode.CurrentTransaction;
            // The node's own transaction is reused when present, so changes made to it since
            // loading are committed together with the delete.
            if (transaction == null)
                transaction = new Transaction();
            transaction.Delete(odbNode);
            transaction.Commit();
        }

        /// <summary>
        /// Deletes the node with the specified id.
        /// </summary>
        /// <param name="id">The identifier of the node to delete.</param>
        public override void DeleteNode(Guid id)
        {
            // Get Node then delete it; an id with no stored node leaves nothing to delete.
            ICrawlerNode node = this.GetNode(id);
            if (node != null)
                this.DeleteNode(node);
        }

        /// <summary>
        /// Deletes the specified crawler nodes.
        /// </summary>
        /// <param name="nodes">The list with crawler nodes to delete.</param>
        public override void DeleteNodes(IList nodes)
        {
            // delete the nodes one by one.
            foreach (ICrawlerNode node in nodes)
                this.DeleteNode(node.ID);
        }

        /// <summary>
        /// Gets node for specified location.
        /// </summary>
        /// <param name="location">The location to search node in.</param>
        /// <returns>
        /// Instance of <see cref="ICrawlerNode"/> implementation representing the node for the specified location.
        /// </returns>
        public override ICrawlerNode GetNode(string location)
        {
            // A node fetched this way is not joined to a transaction; pass forEdit to get one that
            // can be changed and saved.
            return this.GetNode(location, false);
        }

        /// <summary>
        /// Gets node for specified location.
        /// </summary>
        /// <param name="location">The location to search node in.</param>
        /// <param name="forEdit">if set to <c>true</c> load node for edit.</param>
        /// <returns>
        /// Instance of <see cref="ICrawlerNode"/> implementation representing the node for the specified location.
        /// </returns>
        public override ICrawlerNode GetNode(string location, bool forEdit)
        {
            // Since the foreach begins a transaction we need an intermediate object
            ICrawlerNode result = null;

            // The query is limited to the current application, so equal URLs stored for other
            // applications never match.
            CrawlerNodes query = new CrawlerNodes();
            query.Provider = this.odbProvider;
            query.AndCondition("Application", QueryCondition.Equal, this.app);
            query.AndCondition("Url", QueryCondition.Equal, location);
            query.LoadAll();

            // When several rows share the URL, only the first loaded is returned; an unknown
            // location gives null.
            if (query.Count > 0)
                result = query[0];

            // The row is reloaded by key so the returned node is joined to a transaction and ready
            // for SaveNode.
            if (forEdit && result != null)
                result = this.GetNode(result.ID);

            return result;
        }

        /// <summary>
        /// Gets node with the specified id.
        /// </summary>
        /// <param name="id">The unique key of the node.</param>
        /// <returns>
        /// Instance of <see cref="ICrawlerNode"/> implementation representing the node with the specified id.
        /// </returns>
        public override ICrawlerNode GetNode(Guid id)
        {
            // An empty identifier never names a stored node, so no lookup is made.
            if (id == Guid.Empty)
                return null;

            // The key is application plus ID, so the probe object carries both; a node stored for
            // another application is not found.
            CrawlerNode node = new CrawlerNode();
            node.ID = id;
            node.Application = this.Application;

            node = (CrawlerNode)OdbClass.LoadByPrimaryKey(node, this.odbProvider, ObDataCache.Current);
            if (node != null)
            {
                IOdbClass odb = node;
                // Every node returned here is in a transaction, which SaveNode and DeleteNode then
                // reuse and commit.
                if (odb.CurrentTransaction == null)
                {
                    Transaction t = new Transaction();
                    t.Join(odb);
                }
            }

            return node;
        }

        /// <summary>
        /// Gets all nodes for current container.
        /// </summary>
        /// <returns>An <see cref="IList"/> list with all nodes for the current container.</returns>
        public override IList GetNodes()
        {
            // Zero for both arguments means no paging, so the whole list comes back.
            return this.GetNodes(0, 0);
        }

        /// <summary>
        /// Gets a paged list with nodes for current view.
        /// </summary>
        /// <param name="from">The 0-based index of the item to begin at.</param>
        /// <param name="max">The maximum number of items to take.</param>
        /// <returns>
        /// A <see cref="IList"/> list, representing the paged set.
        /// </returns>
        public override IList GetNodes(int from, int max)
        {
            // Paging is done in memory after all rows of the application are loaded.
            CrawlerNodes tmp = new CrawlerNodes();
            tmp.Provider = this.odbProvider;
            tmp.AndCondition("Application", QueryCondition.Equal, this.app);
            tmp.LoadAll();

            // Page the result
            if (max > 0 || from > 0)
            {
                CrawlerNodes final = new CrawlerNodes();
                final.Provider = this.odbProvider;
                // A zero max with a positive from means "everything from that index on", e.g. from
                // 5 and max 0 over 12 rows returns rows 5 to 11.
                if (max == 0) max = tmp.Count;
                // The bound on tmp.Count keeps a page past the end from failing; it just comes
                // back short or empty.
                for (int i = from; i < from + max && i < tmp.Count; )
                {
                    final.Add(tmp[i++]);
                }

                tmp = final;
            }

            return tmp;
        }

        /// <summary>
        /// Gets all crawler nodes for the item with the specified id.
        /// </summary>
        /// <param name="itemId">The item identifier.</param>
        /// <returns>
        /// Collection of <see cref="ICrawlerNode"/> implementations, representing all nodes for item with the specified id.
        /// </returns>
        public override IList GetNodes(Guid itemId)
        {
            CrawlerNodes nodes = new CrawlerNodes();
            nodes.Provider = this.odbProvider;
            nodes.AndCondition("Application", QueryCondition.Equal, this.app);
            nodes.AndCondition("ItemId", QueryCondition.Equal, itemId);
            nodes.LoadAll();
            return nodes;
        }

        /// <summary>
        /// Sets value of specified variable for current provider.
        /// </summary>
        /// <param name="name">The variable name.</param>
        /// <param name="value">The variable value.</param>
        public override void SetVariable(string name, string value)
        {
            this.SetVariable(name, value, false);
        }

        /// <summary>
        /// Sets the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="global">if set to <c>true</c> set global variable.</param>
        public override void SetVariable(string name, string value, bool global)
        {
            Transaction transaction = new Transaction();

            Variable v = new Variable();
            // Global variables are stored under the application name "_", so they are shared by
            // every application using the same store.
            v.Application = global ? "_" : this.app;
            v.Name = name;
            Variable v1 = (Variable)OdbClass.LoadByPrimaryKey(v, this.odbProvider, ObDataCache.Current);
            // A missing variable is inserted, an existing one is joined so its value is updated in
            // place.
            if (v1 == null)
                transaction.Create(v1 = v, this.odbProvider);
            else
                transaction.Join(v1);
            // The value is set after Create or Join so the change is part of the transaction being
            // committed.
            v1.Value = value;

            transaction.Commit();
        }

        /// <summary>
        /// Gets value of specified variable for current provider.
        /// </summary>
        /// <param name="name">The variable name.</param>
        /// <returns>The value of the specified variable.</returns>
        public override string GetVariable(string name)
        {
            return this.GetVariable(name, false);
        }

        /// <summary>
        /// Gets the variable.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="global">if set to <c>true</c> get global variable.</param>
        /// <returns>Value of variable.</returns>
        public override string GetVariable(string name, bool global)
        {
            Variable v = new Variable();
            v.Application = global ? "_" : this.app;
            v.Name = name;
            Variable v1 = (Variable)OdbClass.LoadByPrimaryKey(v, this.odbProvider, ObDataCache.Current);
            // A missing variable reads as an empty string, never null.
            if (v1 != null) return v1.Value;
            return string.Empty;
        }

        /// <summary>
        /// Called when provider is initilized.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="config">The config name.</param>
        public override void Initialize(string name, NameValueCollection config)
        {
            // Initialization locks the provider so setting the store, checking the schema version
            // and upgrading happen as one step.
            lock (this)
            {
                //  Assing non-null name to provider
                if (name == null || name.Length == 0)
                    name = "DefaultCrawlerSitemapsProvider";

                //  Assign default description
                if (config["description"] == null || config["description"].Length == 0)
                    config.Add("description", Resources.Messages.DefaultProviderDescription);

                // Resolve application
                this.app = ApplicationHelper.GetApplication(config);
                // Set connection and provider
                Assembly asm = Assembly.GetExecutingAssembly();
                // The connection has to be set before the schema version below can be read.
                DataConnection.Initialize(false, asm);
                this.odbProvider = NolicsHelper.SetConnection(config["connectionName"], name);

                //  Check store schema version
                bool needsUpgrade = false;
                // Any failure to read or parse the stored version, such as a missing table in a
                // new database, is treated as needing an upgrade.
                try
                {
                    string v = this.GetVariable("SchemaVersion", true);
                    // The schema version is the build number of this assembly, so each new build
                    // triggers an upgrade once; e.g. a stored "12" against build 13 upgrades.
                    if (string.IsNullOrEmpty(v) || int.Parse(v) != asm.GetName().Version.Build)
                        needsUpgrade = true;
                }
                catch
                {
                    needsUpgrade = true;
                }
                //  Trigger schema upgrade if there is schema version mismatch
                if (needsUpgrade)
                {
                    // Changing the database layout needs full trust; without it the provider
                    // refuses to start instead of running against an old layout.
                    SecurityPermission perm = new SecurityPermission(PermissionState.Unrestricted);
                    if (!SecurityManager.IsGranted(perm))
                        throw new ProviderDatabaseUpgradeException(this);

                    // Upgrade the database and save current version of schema
                    this.odbProvider.Upgrade();
                    // The version is written only after a successful upgrade, so a failed upgrade
                    // is tried again at the next start.
                    this.SetVariable("SchemaVersion", asm.GetName().Version.Build.ToString(), true);
                }

                // Call the base method, after we initilizd the provider internals.
                base.Initialize(name, config);
            }
        }
    }
}
