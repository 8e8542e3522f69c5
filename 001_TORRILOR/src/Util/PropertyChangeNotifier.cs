using System;
using System.Windows;
using System.Windows.Data;

namespace TORRILOR.Util
{
    /// <summary>
    /// Reports changes of a dependency property of an object that gives no change event for it.
    /// The source is held weakly; the notifier binds its own Value to the property.
    /// </summary>
    public sealed class PropertyChangeNotifier : DependencyObject, IDisposable
    {
        /// <summary>
        /// The watched property's value.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(PropertyChangeNotifier), new FrameworkPropertyMetadata(null, OnValueChanged));

        private readonly WeakReference m_PropertySource;

        /// <summary>
        /// Starts watching the property of the source.
        /// </summary>
        public PropertyChangeNotifier(DependencyObject propertySource, DependencyProperty property)
        {
            if (propertySource == null)
            {
                throw new ArgumentNullException("propertySource");
            }
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            m_PropertySource = new WeakReference(propertySource);
            Binding binding = new Binding();
            binding.Path = new PropertyPath(property);
            binding.Mode = BindingMode.OneWay;
            binding.Source = propertySource;
            BindingOperations.SetBinding(this, ValueProperty, binding);
        }

        /// <summary>
        /// Raised when the watched property changes.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// The object watched, or null once it has been collected.
        /// </summary>
        public DependencyObject PropertySource
        {
            get { return m_PropertySource.Target as DependencyObject; }
        }

        /// <summary>
        /// The watched property's current value.
        /// </summary>
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Stops watching.
        /// </summary>
        public void Dispose()
        {
            BindingOperations.ClearBinding(this, ValueProperty);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PropertyChangeNotifier notifier = (PropertyChangeNotifier)d;
            EventHandler handler = notifier.ValueChanged;
            if (handler != null)
            {
                handler(notifier.PropertySource, EventArgs.Empty);
            }
        }
    }
}
