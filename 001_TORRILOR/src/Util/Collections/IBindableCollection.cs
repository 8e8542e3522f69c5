using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// A collection that tells bound views about changes to its items (CollectionChanged) and to
    /// its own properties such as Count (PropertyChanged).
    /// </summary>
    public interface IBindableCollection : IEnumerable, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }
}
