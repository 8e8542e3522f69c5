using System;
using System.Collections.Generic;

namespace TORRILOR.Util
{
    /// <summary>
    /// Extension methods for lists.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// Replaces every item of the list with its clone, so a copied list no longer shares its
        /// items with the original. Null items stay null.
        /// </summary>
        public static void DeepCloneListItems<T>(this IList<T> list)
            where T : ICloneable
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    list[i] = (T)list[i].Clone();
                }
            }
        }
    }
}
