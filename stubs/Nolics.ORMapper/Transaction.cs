// Stand-in for the mapper Nolics.ORMapper.Base: a transaction of mapped objects.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// Gathers the objects to create, change and delete, and writes them all at once.
    /// </summary>
    public class Transaction
    {
        private readonly List<IOdbClass> members = new List<IOdbClass>();

        /// <summary>
        /// Creates the object under a provider and joins it.
        /// </summary>
        public void Create(IOdbClass obj, OdbDataProvider provider)
        {
            obj.Create(this, provider, ObDataCache.Current);
            this.Join(obj);
        }

        /// <summary>
        /// Joins the object, so that its changes are written at the commit.
        /// </summary>
        public void Join(IOdbClass obj)
        {
            if (this.members.Contains(obj))
                return;
            this.members.Add(obj);
            obj.Join(this);
        }

        /// <summary>
        /// Joins the object and deletes it.
        /// </summary>
        public void Delete(IOdbClass obj)
        {
            this.Join(obj);
            obj.Delete();
        }

        /// <summary>
        /// Verifies each object, then writes them in one database transaction for each provider. When anything
        /// fails, nothing is written, each object gets its old values back, and the exception goes on.
        /// </summary>
        public void Commit()
        {
            Dictionary<OdbDataProvider, SqliteConnection> connections = new Dictionary<OdbDataProvider, SqliteConnection>();
            List<SqliteTransaction> transactions = new List<SqliteTransaction>();
            bool undo = true;
            try
            {
                foreach (IOdbClass member in this.members)
                    member.BeginCommit();
                foreach (IOdbClass member in this.members)
                {
                    SqliteConnection connection;
                    if (!connections.TryGetValue(member.Provider, out connection))
                    {
                        connections.Add(member.Provider, connection = member.Provider.Open());
                        transactions.Add(connection.BeginTransaction());
                    }

                    member.Provider.Write(connection, member);
                }

                foreach (SqliteTransaction transaction in transactions)
                    transaction.Commit();
                undo = false;
            }
            finally
            {
                // Disposing a database transaction that was not committed rolls it back.
                foreach (SqliteTransaction transaction in transactions)
                    transaction.Dispose();
                foreach (SqliteConnection connection in connections.Values)
                    connection.Dispose();
                foreach (IOdbClass member in this.members)
                    member.Leave(this, undo);
                this.members.Clear();
            }
        }
    }
}
