using System;
using System.ComponentModel;
using System.Data;
using Nolics.ORMapper.Base;

namespace Telerik.CrawlerSitemaps.Data.Model
{
    /// <summary>
    /// View on the database table CrawlerNode
    /// </summary>
    [Nolics.ORMapper.Base.NObjectAttribute(TableName="sf_crawlerNode")]
    [Nolics.ORMapper.Base.DataSourceAttribute]
    public class CrawlerNode : ICrawlerNode, IOdbClass, IOdbView, INotifyPropertyChanged
    {
		/// <summary>
		/// The mapper's links to provider, cache, transaction and state are not serialized; they
		/// belong to the live session only.
		/// </summary>
		[NonSerialized]
		private OdbDataProvider nn_provider;

		[NonSerialized]
		private ObDataCache nn_cache;

		[NonSerialized]
		private Transaction nn_transaction;

		[NonSerialized]
		private OdbObjectStates nn_state;


		#region IOdbClass fields
		/// <summary>
		/// Each column has a current value (_fld__) and the last committed value (_org__); the pair
		/// lets the mapper find changes and lets a rolled-back transaction restore the old values.
		/// </summary>
		private string	   _fld__Application;
		private string	   _org__Application;
		private Guid	   _fld__ID;
		private Guid	   _org__ID;
		private Guid	   _fld__ItemPageId;
		private Guid	   _org__ItemPageId;
		private Guid	   _fld__ItemId;
		private Guid	   _org__ItemId;
		private string	   _fld__Url;
		private string	   _org__Url;
		private DateTime	_fld__LastModified;
		private DateTime	_org__LastModified;
		private int	_fld__ChangeFrequency;
		private int	_org__ChangeFrequency;
		private decimal	_fld__Priority;
		private decimal	_org__Priority;
		#endregion
		#region Properties

		 #region IOdbView Members

		/// <summary>
		/// Provider that the object is connected with, or null.
		/// </summary>
		OdbDataProvider IOdbView.Provider
		{
			 get{ return nn_provider;}
		}

		/// <summary>
		/// Cache that the object is connected with.
		/// </summary>
		ObDataCache IOdbView.Cache
		{
			 get{ return nn_cache;}
		}

		#endregion

		#region IOdbClass Members

		/// <summary>
		/// The current state of the object.
		/// </summary>
		OdbObjectStates IOdbClass.CurrentState
		{
			 get{ return nn_state;}
		}

		/// <summary>
		/// Transaction that the object is a part of, or null.
		/// </summary>
		Transaction IOdbClass.CurrentTransaction
		{
			 get{ return nn_transaction;}
		}

		#endregion

		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: String
		/// Db table	: sf_crawlerNode
		/// Field Db name: Application
		/// </remarks>
		[Nolics.ORMapper.Base.NControlPropertyAttribute(Nolics.ORMapper.Base.NControlPropertyTypes.Required)]
		[Nolics.ORMapper.Base.StringValueAttribute(Length=50)]
		public virtual string Application
		{
			get	{ return _fld__Application; }
			set
			{
				// Application and ID make up the primary key, so their setters use the key-field
				// assignment check instead of the plain one.
				Nolics.ORMapper.Base.OdbClassHelper.CheckCPAssign(this, "Application", _fld__Application, value);
				_fld__Application = value;
				FirePropertyChanged("Application");
			}
		}
		
		/// <summary>
		/// Holds the row identifier of each row.
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: Guid
		/// Db table	: sf_crawlerNode
		/// Field Db name: ID
		/// </remarks>
		[Nolics.ORMapper.Base.NControlPropertyAttribute(Nolics.ORMapper.Base.NControlPropertyTypes.Required, Ordinal=1)]
		[Nolics.ORMapper.Base.GuidValueAttribute(AutoGenGUID=true)]
		public virtual Guid ID
		{
			get	{ return _fld__ID; }
			set
			{
				// The ID is part of the primary key together with Application.
				Nolics.ORMapper.Base.OdbClassHelper.CheckCPAssign(this, "ID", _fld__ID, value);
				_fld__ID = value;
				FirePropertyChanged("ID");
			}
		}
		
		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: Guid
		/// Db table	: sf_crawlerNode
		/// Field Db name: ItemPageId
		/// </remarks>
		[Nolics.ORMapper.Base.GuidValueAttribute]
		public virtual Guid ItemPageId
		{
			get	{ return _fld__ItemPageId; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "ItemPageId", _fld__ItemPageId, value);
				_fld__ItemPageId = value;
				FirePropertyChanged("ItemPageId");
			}
		}

		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: Guid
		/// Db table	: sf_crawlerNode
		/// Field Db name: ItemId
		/// </remarks>
		[Nolics.ORMapper.Base.GuidValueAttribute]
		public virtual Guid ItemId
		{
			get	{ return _fld__ItemId; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "ItemId", _fld__ItemId, value);
				_fld__ItemId = value;
				FirePropertyChanged("ItemId");
			}
		}
		
		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: String
		/// Db table	: sf_crawlerNode
		/// Field Db name: Url
		/// </remarks>
		[Nolics.ORMapper.Base.StringValueAttribute(Length=250)]
		public virtual string Url
		{
			get	{ return _fld__Url; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "Url", _fld__Url, value);
				_fld__Url = value;
				FirePropertyChanged("Url");
			}
		}
		
		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: DateTime
		/// Db table	: sf_crawlerNode
		/// Field Db name: LastModified
		/// </remarks>
		[Nolics.ORMapper.Base.DateValueAttribute]
		public virtual DateTime LastModified
		{
			get	{ return _fld__LastModified; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "LastModified", _fld__LastModified, value);
				_fld__LastModified = value;
				FirePropertyChanged("LastModified");
			}
		}
		
		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: Int32
		/// Db table	: sf_crawlerNode
		/// Field Db name: ChangeFrequency
		/// </remarks>
		[Nolics.ORMapper.Base.IntegerValueAttribute]
		public virtual int ChangeFrequency
		{
			get	{ return _fld__ChangeFrequency; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "ChangeFrequency", _fld__ChangeFrequency, value);
				_fld__ChangeFrequency = value;
				FirePropertyChanged("ChangeFrequency");
			}
		}
		
		/// <summary>
		/// This should be mapped to the database column specified by TableName attribute and ColumnName attribute
		/// </summary>
		/// <remarks>
		/// Access type	: Persistent
		/// Field type	: Decimal
		/// Db table	: sf_crawlerNode
		/// Field Db name: Priority
		/// </remarks>
		[Nolics.ORMapper.Base.DecimalValueAttribute(Scale=1, Precision=2)]
		public virtual decimal Priority
		{
			get	{ return _fld__Priority; }
			// Priority is stored with a precision of 2 and a scale of 1, so one digit before the
			// point and one after, e.g. 0.5 or 1.0.
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "Priority", _fld__Priority, value);
				_fld__Priority = value;
				FirePropertyChanged("Priority");
			}
		}
		
		#endregion
		#region IOdbNotifyPropertyChanged
		[field: NonSerializedAttribute]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notifies all listeners that a property has changed.
		/// This function cannot be called from a constructor (if changed members exists)
		/// </summary>
		/// <param name="propertyName"></param>
		public virtual void FirePropertyChanged(string propertyName)
		{
			// Listeners are notified only through the mapper helper, which also keeps its own
			// change tracking up to date.
			Nolics.ORMapper.Base.OdbClassHelper.PropertyChanged(PropertyChanged, this, propertyName);
		}

		#endregion
        #region Constructors

        /// <summary>
        ///  The default cosntructor
        /// </summary>
        public CrawlerNode()
        {
            // The mapper sets up its per-object state here; every instance, even one used only as
            // a lookup key, must pass through this constructor.
            Nolics.ORMapper.Base.OdbClassHelper.ContructClass(this);
        }
        #endregion
        #region IOdbClass Members
        /// <summary>
        /// Retrieve the dataobject key for this object
        /// </summary>
        /// <returns>the current key</returns>
        Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetPrimaryKey()
        {
			// Without both key parts the object has no usable identity, so an empty key is
			// returned instead of a partial one.
			if (_fld__Application == null || _fld__ID == default(Guid)) { return	new CrawlerNode.PrimaryKey (nn_provider, DBNull.Value); }
			return new CrawlerNode.PrimaryKey (nn_provider, _fld__Application, _fld__ID);
			
        }

        /// <summary>
        /// Loads the class from the dataserialization
        /// </summary>
        Nolics.ORMapper.Base.IOdbView Nolics.ORMapper.Base.IOdbView.LoadDSData(Nolics.ORMapper.Base.OdbSerializationLoad serInfo)
        {
			
            Nolics.ORMapper.Base.OdbClassHelper.BeginLoadClass(this, serInfo);
            nn_LoadDSData(serInfo);
 
			// The mapper may return a different instance than this one, such as an object already
			// cached, so callers must use the returned value.
			return Nolics.ORMapper.Base.OdbClassHelper.EndLoadClass(this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache);
        }
		/// <summary>
		/// Load simple data. All types must be registered using setValue
		/// </summary>
		protected virtual void nn_LoadDSData(Nolics.ORMapper.Base.OdbSerializationLoad serInfo)
		{
			 // Every column is read twice: the current value, and the original value flagged by
			 // true.
			 _fld__Application=(string)serInfo.GetValue("Application", false);
			_org__Application=(string)serInfo.GetValue("Application", true);
			 _fld__ID=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID", false));
			_org__ID=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ID", true));
			 _fld__ItemPageId=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ItemPageId", false));
			_org__ItemPageId=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ItemPageId", true));
			 _fld__ItemId=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ItemId", false));
			_org__ItemId=Nolics.ORMapper.Base.GuidValueAttribute.ValueFromDS(serInfo.GetValue("ItemId", true));
			 _fld__Url=(string)serInfo.GetValue("Url", false);
			_org__Url=(string)serInfo.GetValue("Url", true);
			 _fld__LastModified=Nolics.ORMapper.Base.DateValueAttribute.ValueFromDS(serInfo.GetValue("LastModified", false));
			_org__LastModified=Nolics.ORMapper.Base.DateValueAttribute.ValueFromDS(serInfo.GetValue("LastModified", true));
			 _fld__ChangeFrequency=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("ChangeFrequency", false));
			_org__ChangeFrequency=Nolics.ORMapper.Base.IntegerValueAttribute.ValueFromDS(serInfo.GetValue("ChangeFrequency", true));
			 _fld__Priority=Nolics.ORMapper.Base.DecimalValueAttribute.ValueFromDS(serInfo.GetValue("Priority", false));
			_org__Priority=Nolics.ORMapper.Base.DecimalValueAttribute.ValueFromDS(serInfo.GetValue("Priority", true));
		}

        /// <summary>
        /// Loaded dataserialization (can be used to fix corrupted data)
        /// </summary>
        void Nolics.ORMapper.Base.IOdbView.LoadedDSData(GroupLoader loader)
        {
          nn_LoadedDSData(loader);
        }
		/// <summary>
		/// Load simple data. All properties loaded from table
		/// </summary>
		protected virtual void nn_LoadedDSData(GroupLoader loader)
		{
		}

        /// <summary>
        /// Saves the class internals to the dataserialization
        /// </summary>
        void Nolics.ORMapper.Base.IOdbView.SaveDSData(Nolics.ORMapper.Base.OdbSerializationSave serInfo)
        {
            Nolics.ORMapper.Base.OdbClassHelper.SaveClass(this, serInfo);
			nn_SaveDSData(serInfo);
        }

		/// <summary>
		/// Save simple data. All types must be registered using setValue
		/// </summary>
		protected virtual void nn_SaveDSData(Nolics.ORMapper.Base.OdbSerializationSave serInfo)
		{
			 serInfo.SetValue("Application", this, _fld__Application,  _org__Application, typeof(string));
			 serInfo.SetValue("ID", this, Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_fld__ID),  Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_org__ID), typeof(Guid));
			 serInfo.SetValue("ItemPageId", this, Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_fld__ItemPageId),  Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_org__ItemPageId), typeof(Guid));
			 serInfo.SetValue("ItemId", this, Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_fld__ItemId),  Nolics.ORMapper.Base.GuidValueAttribute.ValueToDS(_org__ItemId), typeof(Guid));
			 serInfo.SetValue("Url", this, _fld__Url,  _org__Url, typeof(string));
			 serInfo.SetValue("LastModified", this, Nolics.ORMapper.Base.DateValueAttribute.ValueToDS(_fld__LastModified),  Nolics.ORMapper.Base.DateValueAttribute.ValueToDS(_org__LastModified), typeof(DateTime));
			 serInfo.SetValue("ChangeFrequency", this, Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_fld__ChangeFrequency),  Nolics.ORMapper.Base.IntegerValueAttribute.ValueToDS(_org__ChangeFrequency), typeof(int));
			 serInfo.SetValue("Priority", this, Nolics.ORMapper.Base.DecimalValueAttribute.ValueToDS(_fld__Priority),  Nolics.ORMapper.Base.DecimalValueAttribute.ValueToDS(_org__Priority), typeof(decimal));
		}


        /// <summary>
        /// Create/Insert the object into the database. IsPersisted will be set true.
        /// </summary>
        virtual public void Create(Nolics.ORMapper.Base.Transaction tran, OdbDataProvider provider, ObDataCache cache)
        {
			// An object without an ID gets a new one here, before the committed values are copied.
			if (_fld__ID == default(Guid)) { _fld__ID = Guid.NewGuid(); }
			// Committed values are copied before insert, so the inserted row counts as the
			// original state for later undo.
			nn_committed();
			Nolics.ORMapper.Base.OdbClassHelper.CreateClass(this, tran, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
		}

		/// <summary>
		/// Brings object back from soon to be deleted
		/// </summary>
		void IOdbClass.Undelete()
		{
			Nolics.ORMapper.Base.OdbClassHelper.UndeleteClass(this, ref nn_state);
		}

        /// <summary>
        /// Attach object to a DataProvider and a cache
        /// </summary>
		void IOdbView.Attach(OdbDataProvider provider, ObDataCache cache)
		{
			Nolics.ORMapper.Base.OdbClassHelper.AttachProvider(this, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
		}
        
        /// <summary>
        /// Delete the data object from database - Do not need to call commit but you will have to just load it again!
        /// </summary>
        virtual public void Delete()
        {
        	nn_DeleteObject();
        	// Custom cleanup runs first, while the object still has its data and state.
        	Nolics.ORMapper.Base.OdbClassHelper.DeleteClass(this, ref nn_state);
		}	

		/// <summary>
		/// Can ne used to clean up (delete cutom attached data endc...
		/// </summary>
		protected virtual void nn_DeleteObject()
		{}
			
        /// <summary>
        /// Verify data bedore commimt
        /// </summary>
        void Nolics.ORMapper.Base.IOdbClass.BeginCommit()
        {
            Nolics.ORMapper.Base.OdbClassHelper.VerifyClass(this);
            nn_verifyData();
        }
        /// <summary>
        /// Implementes additional verifycation beofre commit
        /// </summary>
        protected virtual void nn_verifyData(){
			// The lengths repeat the limits in the StringValue attributes, 50 and 250, and both
			// places need updating together.
			if (Application != null && Application.Length >50) throw new Nolics.ORMapper.Base.LengthException("Application", 50);
			if (Url != null && Url.Length >250) throw new Nolics.ORMapper.Base.LengthException("Url", 250);
		}

		/// <summary>
		/// Join the data object and any included objects for transaction participation
		/// </summary>
		void IOdbClass.Join(Transaction tran)
		{
		    Nolics.ORMapper.Base.OdbClassHelper.JoinTransaction(this, tran, ref nn_transaction, ref nn_state);
		}

		/// <summary>
		/// Leave the transaction - outstanding except Delete()
		/// </summary>
		void IOdbClass.Leave(Transaction tran, bool undo)
		{
			Nolics.ORMapper.Base.OdbClassHelper.LeaveTransaction(this, tran, undo, ref nn_transaction, ref nn_state);
			// A rolled-back transaction restores the original values; a committed one makes the
			// current values the new originals.
			if (undo) { nn_undo();}
			else { nn_committed(); }
		}

		/// <summary>
		/// Only give undo atributs...
		/// Should be implemented in generatedf code!
		/// </summary>
		protected virtual void nn_undo()
		{
			_fld__Application = _org__Application;
			_fld__ID = _org__ID;
			_fld__ItemPageId = _org__ItemPageId;
			_fld__ItemId = _org__ItemId;
			_fld__Url = _org__Url;
			_fld__LastModified = _org__LastModified;
			_fld__ChangeFrequency = _org__ChangeFrequency;
			_fld__Priority = _org__Priority;

		}

		/// <summary>
		/// Only give new the new committed atributs (disregard from undodata)
		/// Should be implemented in generatedf code!
		/// </summary>
		protected virtual void nn_committed()
		{
			_org__Application = _fld__Application;
			_org__ID = _fld__ID;
			_org__ItemPageId = _fld__ItemPageId;
			_org__ItemId = _fld__ItemId;
			_org__Url = _fld__Url;
			_org__LastModified = _fld__LastModified;
			_org__ChangeFrequency = _fld__ChangeFrequency;
			_org__Priority = _fld__Priority;

		}
		#endregion
		#region ForeignKey support
		/// <summary>
		/// Retrieve the dataobject key for a foreign object
		/// </summary>
		/// <param name="index">The index</param>
		/// <returns>The object key for requested foreign object or null</returns>
		Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetForeignKey(int index) { return nn_GetForeignKey(index); }
		/// <summary>
		/// Retrieve the dataobject key for a foreign object
		/// </summary>
		/// <param name="keyType">The type of foreign object</param>
		/// <returns>The object key for requested foreign object or null</returns>
		Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetForeignKey(System.Type keyType) { return nn_GetForeignKey(keyType); }
		/// <summary>
		/// Only give foreignKey for additional index (indexToHigh) else implemented in generatedf code!
		/// </summary>
		protected virtual Nolics.ORMapper.Base.ObKey nn_GetForeignKey(int index)
		{ 
			// This table has no foreign keys, so every lookup gives null.
			return null;
		}
		/// <summary>
		/// Only give foreignKey for additional types else (typenotFound) implemented in generatedf code!
		/// </summary>
		protected virtual Nolics.ORMapper.Base.ObKey nn_GetForeignKey(System.Type keyType)
		{
		  return null;
		}
		#endregion
		#region PrimaryKey
		/// <summary>
		/// The primary key of a crawler node, made of the application and the identifier.
		/// </summary>
		public class PrimaryKey : Nolics.ORMapper.Base.ObKey
		{
			private string f__Application;
			private Guid f__ID;

			/// <summary>
			/// Creates a key from its parts.
			/// </summary>
			public PrimaryKey(OdbDataProvider _provider, string p__Application, Guid p__ID) : base(_provider)
			{
				f__Application = p__Application;
				f__ID = p__ID;
			}

			/// <summary>
			/// Creates a key from another key.
			/// </summary>
			public PrimaryKey(Nolics.ORMapper.Base.ObKey key) : base(key)
			{
				// The key parts are read in the order Keys() writes them: application first, then
				// ID.
				object[] keys = key.Keys();
				f__Application = (string)keys[0];
				f__ID = (Guid)keys[1];
			}

			/// <summary>
			/// Creates an empty key.
			/// </summary>
			public PrimaryKey(OdbDataProvider _provider, DBNull _null) : base(_provider, _null)
			{
			}

			/// <summary>
			/// Compares the key values with those of another key.
			/// </summary>
			protected override bool KeysEqual(Nolics.ORMapper.Base.ObKey key)
			{
				// The cast assumes the mapper compares only keys of the same type.
				CrawlerNode.PrimaryKey other = (CrawlerNode.PrimaryKey)key;
				return f__Application == other.f__Application && f__ID == other.f__ID;
			}

			/// <summary>
			/// Computes the hash of the key values.
			/// </summary>
			protected override int KeysHash()
			{
				// The application part must not be null here; the empty key made in GetPrimaryKey
				// is never filled from a null application.
				return Nolics.ORMapper.Base.ObKey.AddHash(f__Application.GetHashCode(), f__ID.GetHashCode());
			}

			/// <summary>
			/// Gets the key values.
			/// </summary>
			public override object[] Keys()
			{
				object[] keys = new object[2];
				keys[0] = f__Application;
				keys[1] = f__ID;
				return keys;
			}
		}
		#endregion
	}
}
