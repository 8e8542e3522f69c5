/*
 * Defines the read-only key-to-value table that ORM objects read incoming values from. Empty is
 * one shared instance with no entries, backed by an ordinal-keyed dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORRILOR.Model.ORM
{
    public abstract class ORMValueTable
    {
        public abstract int Count { get; }

        public abstract bool ContainsKey(string key);

        public abstract bool TryGetValue(string key, out object val);

        public abstract object this[string key] { get; }

        public abstract IEnumerable<string> Keys { get; }

        #region static

        public static readonly ORMValueTable Empty = new DictionaryBasedORMValueTable(new Dictionary<string, object>(StringComparer.Ordinal));  

        #endregion
    }
}
