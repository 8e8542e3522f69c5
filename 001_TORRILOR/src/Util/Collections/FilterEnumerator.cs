using System;
using System.Collections;
using System.Collections.Generic;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// Enumerates the items of a source that the predicate accepts, as TResult.
    /// </summary>
    /// <typeparam name="TResult">The type the accepted items are handed out as.</typeparam>
    /// <typeparam name="TSource">The source's item type.</typeparam>
    public class FilterEnumerator<TResult, TSource> : IEnumerable<TResult> where TResult : TSource
    {
        private readonly IEnumerable<TSource> m_Source;
        private readonly Func<TSource, bool> m_Predicate;

        /// <summary>
        /// Filters source by predicate; an accepted item must be a TResult.
        /// </summary>
        public FilterEnumerator(IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            m_Source = source;
            m_Predicate = predicate;
        }

        /// <summary>
        /// Enumerates the accepted items.
        /// </summary>
        public IEnumerator<TResult> GetEnumerator()
        {
            foreach (TSource item in m_Source)
            {
                if (m_Predicate(item))
                {
                    yield return (TResult)item;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
