/*
 * Non-generic sorting contract that takes an untyped IComparer.
 */
using System.Collections;
using System.Collections.Generic;

namespace TORRILOR.Util.Collections
{
    public interface ISortable
    {
        void Sort( IComparer comparer );
    }
}
