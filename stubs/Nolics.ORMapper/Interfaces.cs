// Stand-in for the mapper Nolics.ORMapper.Base: the interfaces a mapped class implements, and its states.
using System;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// The states of a mapped object.
    /// </summary>
    public enum OdbObjectStates
    {
        /// <summary>
        /// Never stored: the state a new object starts with.
        /// </summary>
        Transient = 0,

        /// <summary>
        /// Created in a transaction, inserted at its commit.
        /// </summary>
        New,

        /// <summary>
        /// Loaded from or written to the database.
        /// </summary>
        Stored,

        /// <summary>
        /// Deleted in a transaction, removed at its commit.
        /// </summary>
        Deleted
    }

    /// <summary>
    /// An object loaded from and saved to a table.
    /// </summary>
    public interface IOdbView
    {
        /// <summary>
        /// Gets the provider that the object is connected with, or null.
        /// </summary>
        OdbDataProvider Provider { get; }

        /// <summary>
        /// Gets the cache that the object is connected with.
        /// </summary>
        ObDataCache Cache { get; }

        /// <summary>
        /// Loads the object from a row and returns the object to use.
        /// </summary>
        IOdbView LoadDSData(OdbSerializationLoad serInfo);

        /// <summary>
        /// Called when all the objects of a load are loaded.
        /// </summary>
        void LoadedDSData(GroupLoader loader);

        /// <summary>
        /// Gives each column's current and original value.
        /// </summary>
        void SaveDSData(OdbSerializationSave serInfo);

        /// <summary>
        /// Attaches the object to a provider and a cache.
        /// </summary>
        void Attach(OdbDataProvider provider, ObDataCache cache);
    }

    /// <summary>
    /// An object that is created, changed and deleted in transactions.
    /// </summary>
    public interface IOdbClass : IOdbView
    {
        /// <summary>
        /// Gets the state of the object.
        /// </summary>
        OdbObjectStates CurrentState { get; }

        /// <summary>
        /// Gets the transaction that the object is a part of, or null.
        /// </summary>
        Transaction CurrentTransaction { get; }

        /// <summary>
        /// Gets the primary key of the object.
        /// </summary>
        ObKey GetPrimaryKey();

        /// <summary>
        /// Brings a deleted object back.
        /// </summary>
        void Undelete();

        /// <summary>
        /// Verifies the object before its transaction is committed.
        /// </summary>
        void BeginCommit();

        /// <summary>
        /// Joins the object to a transaction.
        /// </summary>
        void Join(Transaction tran);

        /// <summary>
        /// Leaves the transaction after its commit, or after its undo.
        /// </summary>
        void Leave(Transaction tran, bool undo);

        /// <summary>
        /// Gets the key of a foreign object by index, or null.
        /// </summary>
        ObKey GetForeignKey(int index);

        /// <summary>
        /// Gets the key of a foreign object by type, or null.
        /// </summary>
        ObKey GetForeignKey(Type keyType);

        /// <summary>
        /// Creates the object under a provider, to be inserted at the commit.
        /// </summary>
        void Create(Transaction tran, OdbDataProvider provider, ObDataCache cache);

        /// <summary>
        /// Deletes the object, to be removed at the commit.
        /// </summary>
        void Delete();
    }
}
