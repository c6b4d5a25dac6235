// Stand-in for the mapper Nolics.ORMapper.Base: queries and loading by key.
using System.Collections.Generic;
using System.Linq;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// The conditions of a query.
    /// </summary>
    public enum QueryCondition
    {
        /// <summary>
        /// The column equals the value.
        /// </summary>
        Equal
    }

    /// <summary>
    /// A query on the table of <typeparamref name="T"/>, holding the objects it loaded.
    /// </summary>
    public class Query<T> : List<T> where T : IOdbView
    {
        private readonly List<KeyValuePair<string, object>> conditions = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Gets or sets the provider to load from.
        /// </summary>
        public OdbDataProvider Provider { get; set; }

        /// <summary>
        /// Adds a condition that every loaded row meets; <see cref="QueryCondition.Equal"/> is the only one.
        /// </summary>
        public void AndCondition(string column, QueryCondition condition, object value)
        {
            this.conditions.Add(new KeyValuePair<string, object>(column, value));
        }

        /// <summary>
        /// Loads every row that meets all the conditions, attached to <see cref="Provider"/>.
        /// </summary>
        public void LoadAll()
        {
            this.Clear();
            this.AddRange(this.Provider.Load(typeof(T), this.conditions, ObDataCache.Current).Cast<T>());
        }
    }

    /// <summary>
    /// Loads mapped objects by key.
    /// </summary>
    public static class OdbClass
    {
        /// <summary>
        /// Loads the row whose key equals the probe's into a new object of the probe's type; null when there is none.
        /// </summary>
        public static IOdbClass LoadByPrimaryKey(IOdbClass probe, OdbDataProvider provider, ObDataCache cache)
        {
            ObKey key = probe.GetPrimaryKey();
            if (key.IsEmpty)
                return null;
            List<string> columns = ClassMap.Get(probe.GetType()).Keys;
            object[] values = key.Keys();
            List<IOdbView> found = provider.Load(probe.GetType(), columns.Select((c, i) => new KeyValuePair<string, object>(c, values[i])), cache);
            return found.Count == 0 ? null : (IOdbClass)found[0];
        }
    }
}
