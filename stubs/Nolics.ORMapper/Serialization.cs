// Stand-in for the mapper Nolics.ORMapper.Base: the row an object is loaded from and the values it saves.
using System;
using System.Collections.Generic;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// A loaded row, handed to <see cref="IOdbView.LoadDSData"/>.
    /// </summary>
    public class OdbSerializationLoad
    {
        private readonly IDictionary<string, object> row;

        internal OdbSerializationLoad(IDictionary<string, object> row, OdbDataProvider provider, ObDataCache cache)
        {
            this.row = row;
            this.Provider = provider;
            this.Cache = cache;
        }

        internal OdbDataProvider Provider { get; private set; }

        internal ObDataCache Cache { get; private set; }

        /// <summary>
        /// Gets the value of a column; a loaded row's original value is its value, and NULL gives null.
        /// </summary>
        public object GetValue(string name, bool original)
        {
            object value = this.row[name];
            return value is DBNull ? null : value;
        }
    }

    /// <summary>
    /// The values an object saves, gathered by <see cref="IOdbView.SaveDSData"/>.
    /// </summary>
    public class OdbSerializationSave
    {
        internal readonly List<string> Names = new List<string>();
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal readonly Dictionary<string, object> Originals = new Dictionary<string, object>();

        /// <summary>
        /// Gathers a column's current and original value.
        /// </summary>
        public void SetValue(string name, object obj, object value, object original, Type type)
        {
            this.Names.Add(name);
            this.Values[name] = value;
            this.Originals[name] = original;
        }
    }

    /// <summary>
    /// The group of objects of one load, handed to <see cref="IOdbView.LoadedDSData"/>.
    /// </summary>
    public class GroupLoader
    {
    }

    /// <summary>
    /// The cache that loaded objects are connected with; this stand-in keeps no objects in it.
    /// </summary>
    public class ObDataCache
    {
        /// <summary>
        /// Gets the cache in use.
        /// </summary>
        public static ObDataCache Current { get; } = new ObDataCache();
    }

    /// <summary>
    /// Thrown when a value is longer than its column allows.
    /// </summary>
    public class LengthException : Exception
    {
        /// <summary>
        /// Creates the exception for a field and its longest length.
        /// </summary>
        public LengthException(string field, int length)
            : base(string.Format("The value of {0} is longer than {1} characters.", field, length))
        {
        }
    }
}
