// Stand-in for the mapper Nolics.ORMapper.Base: the key of a mapped object.
using System;

namespace Nolics.ORMapper.Base
{
    /// <summary>
    /// The key of a mapped object; a derived class holds the key values.
    /// </summary>
    public abstract class ObKey
    {
        /// <summary>
        /// Creates a key of the provider.
        /// </summary>
        protected ObKey(OdbDataProvider provider)
        {
            this.Provider = provider;
        }

        /// <summary>
        /// Creates a key from another key.
        /// </summary>
        protected ObKey(ObKey key)
        {
            this.Provider = key.Provider;
            this.IsEmpty = key.IsEmpty;
        }

        /// <summary>
        /// Creates the empty key, of an object that lacks a key value.
        /// </summary>
        protected ObKey(OdbDataProvider provider, DBNull empty)
        {
            this.Provider = provider;
            this.IsEmpty = true;
        }

        /// <summary>
        /// Gets the provider of the key.
        /// </summary>
        public OdbDataProvider Provider { get; private set; }

        /// <summary>
        /// Gets whether this is the empty key.
        /// </summary>
        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Compares the key values with those of a key of the same type.
        /// </summary>
        protected abstract bool KeysEqual(ObKey key);

        /// <summary>
        /// Computes the hash of the key values.
        /// </summary>
        protected abstract int KeysHash();

        /// <summary>
        /// Gets the key values, in the order of the key's columns.
        /// </summary>
        public abstract object[] Keys();

        /// <summary>
        /// Combines two hashes.
        /// </summary>
        public static int AddHash(int hash1, int hash2)
        {
            return unchecked(hash1 * 31 + hash2);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            ObKey other = obj as ObKey;
            if (other == null || other.GetType() != this.GetType() || other.IsEmpty || this.IsEmpty)
                return ReferenceEquals(this, obj);
            return this.KeysEqual(other);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return this.IsEmpty ? 0 : this.KeysHash();
        }
    }
}
