using System.Collections;
using System.Collections.Generic;

namespace TORRILOR.Model.ORM
{
    /// <summary>
    /// This class implements the generic and the non-generic IComparer interface
    /// for any class which derives from IORMEnabled (see: ORMCollectionImpl).
    /// It compares IORMEnabled objects by their ObjectID property.
    /// </summary>
    public class ORMIDComparer<T> : IComparer<T>, IComparer where T: IORMEnabled
    {
        #region IComparer<T> Members

        /// <summary>
        /// Orders by ordinal ObjectID; null is sorted after non-null, but two nulls compare equal
        /// here only if both are null.
        /// </summary>
        public int Compare(T x, T y)
        {
            if (object.ReferenceEquals(x, y))
                return 0;

            if (x == null)
            {
                if (y != null)
                    return 1;

                return 0;
            }

            // Returns -1 here, so non-null sorts before null, as in the non-generic
            // version.
            if (y == null)
                return -1;
            
            return string.CompareOrdinal(x.ObjectID, y.ObjectID);
        }

        #endregion

        #region IComparer Members

        public int Compare(object x, object y)
        {
            if (object.ReferenceEquals(x, y))
                return 0;

            if (x == null)
            {
                if (y != null)
                    return 1;

                return 0;
            }

            if (y == null)
                return -1;

            // Objects that are not IORMEnabled, such as string IDs, compare by ToString.
            string xID = x is IORMEnabled ? ((IORMEnabled)x).ObjectID : x.ToString();
            string yID = y is IORMEnabled ? ((IORMEnabled)y).ObjectID : y.ToString();
            return string.CompareOrdinal(xID, yID);
        }

        #endregion

        #region static

        public static readonly ORMIDComparer<T> Instance = new ORMIDComparer<T>();

        #endregion static
    }
}
