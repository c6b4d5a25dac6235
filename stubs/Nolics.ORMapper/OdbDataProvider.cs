// Stand-in for the mapper Nolics.ORMapper.Base: the provider over a SQLite database, and the mapping it reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// Loads and writes mapped objects in the SQLite database of a connection string.
    /// </summary>
    public class OdbDataProvider
    {
        private static readonly List<Type> classes = new List<Type>();
        private readonly string connectionString;

        /// <summary>
        /// Creates a provider over a connection string.
        /// </summary>
        public OdbDataProvider(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Hands in a mapped class, whose table <see cref="Upgrade"/> creates.
        /// </summary>
        public static void RegisterClass(Type type)
        {
            lock (classes)
            {
                if (!classes.Contains(type))
                    classes.Add(type);
            }
        }

        /// <summary>
        /// Creates each missing table of the mapped classes handed in, and adds the columns an existing table lacks.
        /// </summary>
        public void Upgrade()
        {
            Type[] types;
            lock (classes)
                types = classes.ToArray();
            using (SqliteConnection connection = this.Open())
            {
                foreach (Type type in types)
                {
                    ClassMap map = ClassMap.Get(type);
                    List<string> existing = new List<string>();
                    using (SqliteCommand command = new SqliteCommand("PRAGMA table_info(" + map.Table + ")", connection))
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            existing.Add(reader.GetString(1).ToLowerInvariant());
                    }

                    if (existing.Count == 0)
                    {
                        string columns = string.Join(", ", map.Columns.Select(c => c.Key + " " + c.Value));
                        Execute(connection, "CREATE TABLE " + map.Table + " (" + columns + ", PRIMARY KEY (" + string.Join(", ", map.Keys) + "))", new List<object>());
                    }
                    else
                    {
                        foreach (KeyValuePair<string, string> column in map.Columns.Where(c => !existing.Contains(c.Key.ToLowerInvariant())))
                            Execute(connection, "ALTER TABLE " + map.Table + " ADD COLUMN " + column.Key + " " + column.Value, new List<object>());
                    }
                }
            }
        }

        internal SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(this.connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Loads every row of the type's table whose columns equal the values given.
        /// </summary>
        internal List<IOdbView> Load(Type type, IEnumerable<KeyValuePair<string, object>> conditions, ObDataCache cache)
        {
            ClassMap map = ClassMap.Get(type);
            List<object> values = new List<object>();
            string where = Where(conditions.Select(c => c.Key), conditions.Select(c => c.Value), values);
            List<IOdbView> result = new List<IOdbView>();
            using (SqliteConnection connection = this.Open())
            using (SqliteCommand command = Command(connection, "SELECT * FROM " + map.Table + where, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    IOdbView view = (IOdbView)Activator.CreateInstance(type);
                    result.Add(view.LoadDSData(new OdbSerializationLoad(row, this, cache)));
                }
            }

            GroupLoader loader = new GroupLoader();
            foreach (IOdbView view in result)
                view.LoadedDSData(loader);
            return result;
        }

        /// <summary>
        /// Inserts a new object, deletes a deleted one, or updates a stored one that has changed, found by its original key.
        /// </summary>
        internal void Write(SqliteConnection connection, IOdbClass obj)
        {
            ClassMap map = ClassMap.Get(obj.GetType());
            OdbSerializationSave data = new OdbSerializationSave();
            obj.SaveDSData(data);
            List<object> values = new List<object>();
            if (obj.CurrentState == OdbObjectStates.New)
            {
                values.AddRange(data.Names.Select(n => data.Values[n]));
                Execute(connection, "INSERT INTO " + map.Table + " (" + string.Join(", ", data.Names) + ") VALUES ("
                    + string.Join(", ", data.Names.Select((n, i) => "@p" + i)) + ")", values);
                return;
            }

            string key = Where(map.Keys, map.Keys.Select(k => data.Originals[k]), values);
            if (obj.CurrentState == OdbObjectStates.Deleted)
            {
                Execute(connection, "DELETE FROM " + map.Table + key, values);
                return;
            }

            List<string> changed = data.Names.Where(n => !object.Equals(data.Values[n], data.Originals[n])).ToList();
            if (changed.Count > 0)
            {
                string set = string.Join(", ", changed.Select((n, i) => n + " = @p" + (values.Count + i)));
                values.AddRange(changed.Select(n => data.Values[n]));
                Execute(connection, "UPDATE " + map.Table + " SET " + set + key, values);
            }
        }

        private static string Where(IEnumerable<string> columns, IEnumerable<object> columnValues, List<object> values)
        {
            List<string> terms = new List<string>();
            foreach (var pair in columns.Zip(columnValues, (c, v) => new { c, v }))
            {
                terms.Add(pair.c + " = @p" + values.Count);
                values.Add(pair.v);
            }

            return terms.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", terms);
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, List<object> values)
        {
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; i < values.Count; i++)
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i] ?? DBNull.Value));
            return command;
        }

        private static void Execute(SqliteConnection connection, string sql, List<object> values)
        {
            using (SqliteCommand command = Command(connection, sql, values))
                command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// The mapping of a class: the NObject table, a column for each property with a value attribute, and the
    /// Required properties, in Ordinal order, as the primary key.
    /// </summary>
    internal class ClassMap
    {
        private static readonly Dictionary<Type, ClassMap> maps = new Dictionary<Type, ClassMap>();

        private ClassMap(Type type)
        {
            this.Table = ((NObjectAttribute)Attribute.GetCustomAttribute(type, typeof(NObjectAttribute))).TableName;
            SortedList<int, string> keys = new SortedList<int, string>();
            foreach (PropertyInfo property in type.GetProperties())
            {
                ValueAttribute value = (ValueAttribute)Attribute.GetCustomAttribute(property, typeof(ValueAttribute));
                if (value == null)
                    continue;
                this.Columns.Add(new KeyValuePair<string, string>(property.Name, value.SqlType));
                NControlPropertyAttribute control = (NControlPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(NControlPropertyAttribute));
                if (control != null && (control.Types & NControlPropertyTypes.Required) != 0)
                    keys.Add(control.Ordinal, property.Name);
            }

            this.Keys = keys.Values.ToList();
        }

        public string Table { get; private set; }

        public List<KeyValuePair<string, string>> Columns { get; } = new List<KeyValuePair<string, string>>();

        public List<string> Keys { get; private set; }

        public static ClassMap Get(Type type)
        {
            lock (maps)
            {
                ClassMap map;
                if (!maps.TryGetValue(type, out map))
                    maps.Add(type, map = new ClassMap(type));
                return map;
            }
        }
    }
}
