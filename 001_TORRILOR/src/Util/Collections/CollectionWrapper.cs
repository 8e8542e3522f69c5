using System.Collections;
using System.Collections.Specialized;

namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// A collection that stands in for another one that is set later through ItemsSource, so it
    /// can be declared as a resource (for example in a CompositeCollection) before its items
    /// exist. Setting ItemsSource raises a Reset; changes of a source that notifies them are
    /// passed on.
    /// </summary>
    public class CollectionWrapper : IEnumerable, INotifyCollectionChanged
    {
        private IEnumerable m_ItemsSource;

        /// <summary>
        /// Raised when ItemsSource is replaced or the items of the source change.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// The collection whose items this wrapper shows; null shows nothing.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return m_ItemsSource; }
            set
            {
                if (ReferenceEquals(m_ItemsSource, value))
                {
                    return;
                }

                var oldNotifier = m_ItemsSource as INotifyCollectionChanged;
                if (oldNotifier != null)
                {
                    oldNotifier.CollectionChanged -= OnSourceCollectionChanged;
                }

                m_ItemsSource = value;

                var newNotifier = m_ItemsSource as INotifyCollectionChanged;
                if (newNotifier != null)
                {
                    newNotifier.CollectionChanged += OnSourceCollectionChanged;
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Enumerates the items of ItemsSource.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            IEnumerable source = m_ItemsSource;
            return source != null ? source.GetEnumerator() : new object[0].GetEnumerator();
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionChanged(e);
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
