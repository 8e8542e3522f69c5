namespace TORRILOR.IO {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface representing a key-value storage provider.
    /// </summary>
    public interface IKeyValueStorageProvider : IDisposable {
        /// <summary>
        /// The keys currently in the storage provider.
        /// </summary>
        IList<string> Keys { get; }
        /// <summary>
        /// Get the value from the storage provider.
        /// </summary>
        /// <param name="key">The key to retrieve.</param>
        /// <returns>The associated value or null.</returns>
        object Get(string key);
        /// <summary>
        /// Removes the key-value pair if the key exists.
        /// </summary>
        /// <param name="key">The key to remove.</param>
        /// <returns>False if the key does not exist, otherwise true.</returns>
        bool Remove(string key);
        /// <summary>
        /// Removes all the key-value pairs.
        /// </summary>
        void RemoveAll();
        /// <summary>
        /// Set the key with the value given.
        /// </summary>
        /// <param name="key">The key to set.</param>
        /// <param name="val">The value to associate with it.</param>
        void Set(string key, object val);
        /// <summary>
        /// Flush the changes to the underlying storage provider.
        /// </summary>
        void Flush();
        /// <summary>
        /// Copy the key-value pairs to the target.
        /// </summary>
        /// <param name="target">The target to copy to.</param>
        void CopyTo(IKeyValueStorageProvider target);
    }
}
