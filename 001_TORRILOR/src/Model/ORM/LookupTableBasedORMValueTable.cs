/*
 * Builds a read-only value table from message parameters, using a StringLookupTable to turn each
 * key into a slot in a fixed-size array. The constructor fills the slots once; lookups then map
 * the key through the same table and read the slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TORRILOR.Net;
using TORRILOR.Util;
using TORRILOR.Util.Collections;

namespace TORRILOR.Model.ORM
{
    public class LookupTableBasedORMValueTable : ORMValueTable
    {
        #region constructors

        public LookupTableBasedORMValueTable(StringLookupTable table, IMsgParameter[] values)
        {
            DebugUtil.AssertNotNull(table);
            DebugUtil.AssertNotNull(values);  
            
            this.m_Count = 0;
            // One slot per lookup-table entry, so the table's index range bounds every stored
            // value.
            this.m_Values = new object[table.Count];
            this.m_Table = table;
            foreach (var v in values)
            {
                int lk = 0;
                object ov = null;

                if (v is KeyValueMsgParameter)
                {
                    var kv = ((KeyValueMsgParameter)v);
                     
                    // An integer key outside 0..table.Count-1 leaves ov null, so the parameter is
                    // dropped below.
                    if (kv.Key >= 0 && kv.Key < table.Count)
                    {
                        lk = kv.Key;
                        ov = kv.Value.RawValue;
                    }
                }
                else if (v is StringKeyValueMsgParameter)
                {
                    var kv = ((StringKeyValueMsgParameter)v);

                    // The code treats -1 from LookupAndReturn as "not found".
                    lk = this.m_Table.LookupAndReturn(kv.Key, 0);
                    ov = kv.Value.RawValue;
                }
                else
                {
                    string sKey; string sValue;
                    // Any other parameter kind is reduced to a string key and a string value.
                    v.ToKeyValue_String(out sKey, out sValue);
                    lk = this.m_Table.LookupAndReturn(sKey, 0);
                    ov = sValue;
                }

                // A null value, including one left null by an out-of-range integer key, is
                // skipped. A later parameter with the same slot overwrites the earlier one.
                if (ov == null)
                    continue;
                // Values are stored as strings whatever their raw type.
                this.m_Values[lk] = ov.ToString();

                // Counts each stored parameter, so two parameters for the same slot add two even
                // though one slot holds the value.
                this.m_Count++;
            }
        }
        #endregion constructors

        #region override

        public override int Count
        {
            get { return this.m_Count; }
        }

        /// <summary>
        /// True for any key the lookup table knows, even when no parameter filled that slot.
        /// </summary>
        public override bool ContainsKey(string key)
        {
            return this.m_Table.LookupAndReturn(key, 0) != -1;
        }

        public override bool TryGetValue(string key, out object val)
        {
            int i = this.m_Table.LookupAndReturn(key, 0);

            if (i != -1)
            {
                val = this.m_Values[i];
                // A known key whose slot was never filled yields false with val null.
                return (val != null);
            }

            val = null;
            return false;
        }

        public override object this[string key]
        {
            get
            {
                int i = this.m_Table.LookupAndReturn(key, 0);

                // The range check turns -1 into KeyNotFoundException; an empty slot returns null
                // instead.
                if (i < 0 || i > this.m_Values.Length - 1)
                    throw new KeyNotFoundException();

                return this.m_Values[i];
            }
        }

        public override IEnumerable<string> Keys
        {
            get { return this.m_Table.Keys; }
        }

        #endregion

        #region private/member

        private StringLookupTable m_Table;
        private object[] m_Values;
        private int m_Count;

        #endregion private/member
    }
}
