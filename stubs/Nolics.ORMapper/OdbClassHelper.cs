// Stand-in for the mapper Nolics.ORMapper.Base: the helper that keeps a mapped object's state and links.
using System;
using System.ComponentModel;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// Keeps the state, provider, cache and transaction of mapped objects, through the fields they hand in.
    /// </summary>
    public static class OdbClassHelper
    {
        /// <summary>
        /// Refuses a change to a stored object that is in no transaction; a transient object takes any value.
        /// </summary>
        public static void CheckAssign(IOdbView view, string field, object oldValue, object newValue)
        {
            IOdbClass obj = view as IOdbClass;
            if (obj != null && obj.CurrentState != OdbObjectStates.Transient && obj.CurrentTransaction == null)
                throw new InvalidOperationException(field + " can't be changed: the object is in no transaction.");
        }

        /// <summary>
        /// Checks as <see cref="CheckAssign"/> does, and refuses a change to a key field of a stored object.
        /// </summary>
        public static void CheckCPAssign(IOdbView view, string field, object oldValue, object newValue)
        {
            CheckAssign(view, field, oldValue, newValue);
            IOdbClass obj = view as IOdbClass;
            if (obj != null && obj.CurrentState != OdbObjectStates.Transient && obj.CurrentState != OdbObjectStates.New && !object.Equals(oldValue, newValue))
                throw new InvalidOperationException("The key field " + field + " of a stored object can't be changed.");
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        public static void PropertyChanged(PropertyChangedEventHandler handler, object sender, string propertyName)
        {
            if (handler != null)
                handler(sender, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets up a new object; the object's own fields already start it transient, in no transaction.
        /// </summary>
        public static void ContructClass(IOdbView view)
        {
        }

        /// <summary>
        /// Begins loading an object from a row; the object reads the row itself.
        /// </summary>
        public static void BeginLoadClass(IOdbView view, OdbSerializationLoad serInfo)
        {
        }

        /// <summary>
        /// Ends loading: the object is stored, attached to the load's provider and cache, in no transaction.
        /// </summary>
        public static IOdbView EndLoadClass(IOdbView view, OdbSerializationLoad serInfo, ref OdbObjectStates state, ref Transaction transaction, ref OdbDataProvider provider, ref ObDataCache cache)
        {
            state = OdbObjectStates.Stored;
            transaction = null;
            provider = serInfo.Provider;
            cache = serInfo.Cache;
            return view;
        }

        /// <summary>
        /// Begins saving an object; the object gives its values itself.
        /// </summary>
        public static void SaveClass(IOdbView view, OdbSerializationSave serInfo)
        {
        }

        /// <summary>
        /// Makes the object new under the provider, to be inserted at the commit.
        /// </summary>
        public static void CreateClass(IOdbClass obj, Transaction tran, OdbDataProvider provider, ObDataCache cache, ref OdbObjectStates state, ref OdbDataProvider objProvider, ref ObDataCache objCache)
        {
            state = OdbObjectStates.New;
            objProvider = provider;
            objCache = cache;
        }

        /// <summary>
        /// Brings a deleted object back to stored.
        /// </summary>
        public static void UndeleteClass(IOdbClass obj, ref OdbObjectStates state)
        {
            if (state == OdbObjectStates.Deleted)
                state = OdbObjectStates.Stored;
        }

        /// <summary>
        /// Attaches the object to a provider and a cache.
        /// </summary>
        public static void AttachProvider(IOdbView view, OdbDataProvider provider, ObDataCache cache, ref OdbObjectStates state, ref OdbDataProvider objProvider, ref ObDataCache objCache)
        {
            objProvider = provider;
            objCache = cache;
        }

        /// <summary>
        /// Marks the object deleted, to be removed at the commit.
        /// </summary>
        public static void DeleteClass(IOdbClass obj, ref OdbObjectStates state)
        {
            state = OdbObjectStates.Deleted;
        }

        /// <summary>
        /// Refuses an object that lacks a key value.
        /// </summary>
        public static void VerifyClass(IOdbClass obj)
        {
            if (obj.GetPrimaryKey().IsEmpty)
                throw new InvalidOperationException("The " + obj.GetType().Name + " lacks a key value.");
        }

        /// <summary>
        /// Joins the object to a transaction.
        /// </summary>
        public static void JoinTransaction(IOdbClass obj, Transaction tran, ref Transaction transaction, ref OdbObjectStates state)
        {
            transaction = tran;
        }

        /// <summary>
        /// Leaves the transaction: after a commit a new object is stored and a deleted one gone; after an undo each turns back.
        /// </summary>
        public static void LeaveTransaction(IOdbClass obj, Transaction tran, bool undo, ref Transaction transaction, ref OdbObjectStates state)
        {
            transaction = null;
            if (state == OdbObjectStates.New)
                state = undo ? OdbObjectStates.Transient : OdbObjectStates.Stored;
            else if (state == OdbObjectStates.Deleted)
                state = undo ? OdbObjectStates.Stored : OdbObjectStates.Transient;
        }
    }
}
