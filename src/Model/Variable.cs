using System;
using System.ComponentModel;
using Nolics.ORMapper.Base;

namespace Telerik.CrawlerSitemaps.Data.Model
{
    /// <summary>
    /// View on the database table Variable: a named value of an application, or a global one under the application "_".
    /// </summary>
    [Nolics.ORMapper.Base.NObjectAttribute(TableName="sf_crawlerVariable")]
    [Nolics.ORMapper.Base.DataSourceAttribute]
    public class Variable : IOdbClass, IOdbView, INotifyPropertyChanged
    {
		[NonSerialized]
		private OdbDataProvider nn_provider;

		[NonSerialized]
		private ObDataCache nn_cache;

		[NonSerialized]
		private Transaction nn_transaction;

		[NonSerialized]
		private OdbObjectStates nn_state;

		#region IOdbClass fields
		private string	   _fld__Application;
		private string	   _org__Application;
		private string	   _fld__Name;
		private string	   _org__Name;
		private string	   _fld__Value;
		private string	   _org__Value;
		#endregion
		#region Properties

		OdbDataProvider IOdbView.Provider
		{
			 get{ return nn_provider;}
		}

		ObDataCache IOdbView.Cache
		{
			 get{ return nn_cache;}
		}

		OdbObjectStates IOdbClass.CurrentState
		{
			 get{ return nn_state;}
		}

		Transaction IOdbClass.CurrentTransaction
		{
			 get{ return nn_transaction;}
		}

		/// <summary>
		/// The application of the variable, the first part of the primary key.
		/// </summary>
		[Nolics.ORMapper.Base.NControlPropertyAttribute(Nolics.ORMapper.Base.NControlPropertyTypes.Required)]
		[Nolics.ORMapper.Base.StringValueAttribute(Length=50)]
		public virtual string Application
		{
			get	{ return _fld__Application; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckCPAssign(this, "Application", _fld__Application, value);
				_fld__Application = value;
				FirePropertyChanged("Application");
			}
		}

		/// <summary>
		/// The name of the variable, the second part of the primary key.
		/// </summary>
		[Nolics.ORMapper.Base.NControlPropertyAttribute(Nolics.ORMapper.Base.NControlPropertyTypes.Required, Ordinal=1)]
		[Nolics.ORMapper.Base.StringValueAttribute(Length=50)]
		public virtual string Name
		{
			get	{ return _fld__Name; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckCPAssign(this, "Name", _fld__Name, value);
				_fld__Name = value;
				FirePropertyChanged("Name");
			}
		}

		/// <summary>
		/// The value of the variable.
		/// </summary>
		[Nolics.ORMapper.Base.StringValueAttribute]
		public virtual string Value
		{
			get	{ return _fld__Value; }
			set
			{
				Nolics.ORMapper.Base.OdbClassHelper.CheckAssign(this, "Value", _fld__Value, value);
				_fld__Value = value;
				FirePropertyChanged("Value");
			}
		}

		#endregion
		#region IOdbNotifyPropertyChanged
		[field: NonSerializedAttribute]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notifies all listeners that a property has changed.
		/// </summary>
		public virtual void FirePropertyChanged(string propertyName)
		{
			Nolics.ORMapper.Base.OdbClassHelper.PropertyChanged(PropertyChanged, this, propertyName);
		}

		#endregion
        #region Constructors

        /// <summary>
        ///  The default constructor
        /// </summary>
        public Variable()
        {
            Nolics.ORMapper.Base.OdbClassHelper.ContructClass(this);
        }
        #endregion
        #region IOdbClass Members
        Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetPrimaryKey()
        {
			if (_fld__Application == null || _fld__Name == null) { return new Variable.PrimaryKey (nn_provider, DBNull.Value); }
			return new Variable.PrimaryKey (nn_provider, _fld__Application, _fld__Name);
        }

        Nolics.ORMapper.Base.IOdbView Nolics.ORMapper.Base.IOdbView.LoadDSData(Nolics.ORMapper.Base.OdbSerializationLoad serInfo)
        {
            Nolics.ORMapper.Base.OdbClassHelper.BeginLoadClass(this, serInfo);
			_fld__Application=(string)serInfo.GetValue("Application", false);
			_org__Application=(string)serInfo.GetValue("Application", true);
			_fld__Name=(string)serInfo.GetValue("Name", false);
			_org__Name=(string)serInfo.GetValue("Name", true);
			_fld__Value=(string)serInfo.GetValue("Value", false);
			_org__Value=(string)serInfo.GetValue("Value", true);
			return Nolics.ORMapper.Base.OdbClassHelper.EndLoadClass(this, serInfo, ref nn_state, ref nn_transaction, ref nn_provider, ref nn_cache);
        }

        void Nolics.ORMapper.Base.IOdbView.LoadedDSData(GroupLoader loader)
        {
        }

        void Nolics.ORMapper.Base.IOdbView.SaveDSData(Nolics.ORMapper.Base.OdbSerializationSave serInfo)
        {
            Nolics.ORMapper.Base.OdbClassHelper.SaveClass(this, serInfo);
			serInfo.SetValue("Application", this, _fld__Application,  _org__Application, typeof(string));
			serInfo.SetValue("Name", this, _fld__Name,  _org__Name, typeof(string));
			serInfo.SetValue("Value", this, _fld__Value,  _org__Value, typeof(string));
        }

        /// <summary>
        /// Create/Insert the object into the database.
        /// </summary>
        virtual public void Create(Nolics.ORMapper.Base.Transaction tran, OdbDataProvider provider, ObDataCache cache)
        {
			nn_committed();
			Nolics.ORMapper.Base.OdbClassHelper.CreateClass(this, tran, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
		}

		void IOdbClass.Undelete()
		{
			Nolics.ORMapper.Base.OdbClassHelper.UndeleteClass(this, ref nn_state);
		}

		void IOdbView.Attach(OdbDataProvider provider, ObDataCache cache)
		{
			Nolics.ORMapper.Base.OdbClassHelper.AttachProvider(this, provider, cache, ref nn_state, ref nn_provider, ref nn_cache);
		}

        /// <summary>
        /// Delete the data object from database.
        /// </summary>
        virtual public void Delete()
        {
        	Nolics.ORMapper.Base.OdbClassHelper.DeleteClass(this, ref nn_state);
		}

        void Nolics.ORMapper.Base.IOdbClass.BeginCommit()
        {
            Nolics.ORMapper.Base.OdbClassHelper.VerifyClass(this);
			if (Application != null && Application.Length >50) throw new Nolics.ORMapper.Base.LengthException("Application", 50);
			if (Name != null && Name.Length >50) throw new Nolics.ORMapper.Base.LengthException("Name", 50);
        }

		void IOdbClass.Join(Transaction tran)
		{
		    Nolics.ORMapper.Base.OdbClassHelper.JoinTransaction(this, tran, ref nn_transaction, ref nn_state);
		}

		void IOdbClass.Leave(Transaction tran, bool undo)
		{
			Nolics.ORMapper.Base.OdbClassHelper.LeaveTransaction(this, tran, undo, ref nn_transaction, ref nn_state);
			if (undo) { nn_undo();}
			else { nn_committed(); }
		}

		/// <summary>
		/// Restores the last committed values.
		/// </summary>
		protected virtual void nn_undo()
		{
			_fld__Application = _org__Application;
			_fld__Name = _org__Name;
			_fld__Value = _org__Value;
		}

		/// <summary>
		/// Makes the current values the committed ones.
		/// </summary>
		protected virtual void nn_committed()
		{
			_org__Application = _fld__Application;
			_org__Name = _fld__Name;
			_org__Value = _fld__Value;
		}

		Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetForeignKey(int index) { return null; }

		Nolics.ORMapper.Base.ObKey Nolics.ORMapper.Base.IOdbClass.GetForeignKey(System.Type keyType) { return null; }
		#endregion
		#region PrimaryKey
		/// <summary>
		/// The primary key of a variable, made of the application and the name.
		/// </summary>
		public class PrimaryKey : Nolics.ORMapper.Base.ObKey
		{
			private string f__Application;
			private string f__Name;

			/// <summary>
			/// Creates a key from its parts.
			/// </summary>
			public PrimaryKey(OdbDataProvider _provider, string p__Application, string p__Name) : base(_provider)
			{
				f__Application = p__Application;
				f__Name = p__Name;
			}

			/// <summary>
			/// Creates a key from another key.
			/// </summary>
			public PrimaryKey(Nolics.ORMapper.Base.ObKey key) : base(key)
			{
				object[] keys = key.Keys();
				f__Application = (string)keys[0];
				f__Name = (string)keys[1];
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
				Variable.PrimaryKey other = (Variable.PrimaryKey)key;
				return f__Application == other.f__Application && f__Name == other.f__Name;
			}

			/// <summary>
			/// Computes the hash of the key values.
			/// </summary>
			protected override int KeysHash()
			{
				return Nolics.ORMapper.Base.ObKey.AddHash(f__Application.GetHashCode(), f__Name.GetHashCode());
			}

			/// <summary>
			/// Gets the key values.
			/// </summary>
			public override object[] Keys()
			{
				return new object[] { f__Application, f__Name };
			}
		}
		#endregion
	}
}
