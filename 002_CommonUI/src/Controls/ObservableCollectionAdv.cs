/*
 * Adds bulk insert and remove to ObservableCollection. Each call edits the backing list directly,
 * then raises a single Reset plus Count and indexer changes instead of one event per item, so
 * bound views rebuild once.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;

namespace CommonUI.Controls
{
public class ObservableCollectionAdv<T> : ObservableCollection<T>
{
    public void RemoveRange(int index, int count)
    {
        // Throws if a CollectionChanged handler tries to modify the collection during a
        // notification, before the list is touched.
        CheckReentrancy();
        (Items as List<T>).RemoveRange(index, count);
        OnReset();
    }

    public void InsertRange(int index, IEnumerable<T> collection)
    {
        CheckReentrancy();
        (Items as List<T>).InsertRange(index, collection);
        OnReset();
    }

    private void OnReset()
    {
        OnPropertyChanged("Count");
        OnPropertyChanged("Item[]");
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                NotifyCollectionChangedAction.Reset));
    }

    private void OnPropertyChanged(string propertyName)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }
}
}
