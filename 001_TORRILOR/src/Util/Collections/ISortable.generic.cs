/*
 * Adds typed sorting by IComparer<T> or Comparison<T> on top of ISortable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TORRILOR.Util.Collections
{
    public interface ISortable<T> : ISortable
    {
        void Sort( IComparer<T> comparer );
        void Sort( Comparison<T> comparer);
    }
}
