/*
 * Exposes an existing Dictionary<string, object> through the read-only ORMValueTable interface.
 * Every member forwards to that dictionary, so key matching follows the dictionary's own comparer.
 */
using System.Collections.Generic;
using TORRILOR.Util;

namespace TORRILOR.Model.ORM
{
    public class DictionaryBasedORMValueTable : ORMValueTable
    {
        private readonly Dictionary<string, object> _dictionary;

        public DictionaryBasedORMValueTable(Dictionary<string, object> values)
        {
            DebugUtil.AssertNotNull(values);
             // The reference is kept, not copied, so later changes to the passed dictionary show
             // through this table.
             _dictionary = values;
            
        }

        public override int Count
        {
            get { return _dictionary.Count; }
        }

        public override bool ContainsKey(string key)
        {
            return _dictionary.ContainsKey(key);
        }

        public override bool TryGetValue(string key, out object val)
        {
            return _dictionary.TryGetValue(key, out val);
        }

        public override object this[string key]
        {
            // A missing key throws KeyNotFoundException, following Dictionary's indexer.
            get { return _dictionary[key]; }
        }

        public override IEnumerable<string> Keys
        {
            get { return _dictionary.Keys; }
        }
    }
}
