/*
 * Wraps a standard binding and makes its target re-read the source on a shared timer. All
 * instances share one dispatcher timer and one static list. ProvideValue adds an entry for each
 * target and starts the timer if it is idle. On each tick, an entry whose counter has reached its
 * threshold is refreshed and reset, and any other entry's counter goes up. Entries whose target is
 * gone are dropped, and the timer stops once the list is empty. Most properties forward straight
 * to the wrapped binding.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace CommonUI.Markup
{
	/// <summary>
	/// Binds with a refresh timer. Good for using with string converters.
	/// </summary>
	public class TimedBindingExtension : MarkupExtension
	{
		#region Constructors
		public TimedBindingExtension()
		{
		}
		#endregion

		#region Properties
		public object AsyncState { get { return m_Binding.AsyncState; } set { m_Binding.AsyncState = value; } }

		public bool BindsDirectlyToSource { get { return m_Binding.BindsDirectlyToSource; } set { m_Binding.BindsDirectlyToSource = value; } }

		public IValueConverter Converter { get { return m_Binding.Converter; } set { m_Binding.Converter = value; } }

		public System.Globalization.CultureInfo ConverterCulture { get { return m_Binding.ConverterCulture; } set { m_Binding.ConverterCulture = value; } }

		public object ConverterParameter { get { return m_Binding.ConverterParameter; } set { m_Binding.ConverterParameter = value; } }

		public string ElementName { get { return m_Binding.ElementName; } set { m_Binding.ElementName = value; } }

		public object FallbackValue { get { return m_Binding.FallbackValue; } set { m_Binding.FallbackValue = value; } }

		public bool IsAsync { get { return m_Binding.IsAsync; } set { m_Binding.IsAsync = value; } }

		public BindingMode Mode { get { return m_Binding.Mode; } set { m_Binding.Mode = value; } }

		public bool NotifyOnSourceUpdated { get { return m_Binding.NotifyOnSourceUpdated; } set { m_Binding.NotifyOnSourceUpdated = value; } }

		public bool NotifyOnTargetUpdated { get { return m_Binding.NotifyOnTargetUpdated; } set { m_Binding.NotifyOnTargetUpdated = value; } }

		public bool NotifyOnValidationError { get { return m_Binding.NotifyOnValidationError; } set { m_Binding.NotifyOnValidationError = value; } }

		public PropertyPath Path { get { return m_Binding.Path; } set { m_Binding.Path = value; } }

		/// <summary>
		/// Given in seconds, like TIMER_INTERVAL, because the tick handler divides it by that
		/// interval to get a tick threshold.
		/// </summary>
		public double RefreshTime
		{
			get
			{
				return m_RefreshTime;
			}
			set
			{
				m_RefreshTime = value;
			}
		}

		public RelativeSource RelativeSource { get { return m_Binding.RelativeSource; } set { m_Binding.RelativeSource = value; } }

		public object Source { get { return m_Binding.Source; } set { m_Binding.Source = value; } }

		/// <summary>
		/// Both targets are held through weak references, so the static list does not keep elements
		/// alive; a collected target reads as null.
		/// </summary>
		protected DependencyObject TargetObject { get { return m_TargetObject == null ? null : m_TargetObject.Target as DependencyObject; } }

		protected DependencyProperty TargetProperty { get { return m_TargetProperty == null ? null : m_TargetProperty.Target as DependencyProperty; } }

		protected double TimeSinceLastRefresh
		{
			get
			{
				return m_TimeSinceLastRefresh;
			}
			private set
			{
				m_TimeSinceLastRefresh = value;
			}
		}

		public UpdateSourceExceptionFilterCallback UpdateSourceExceptionFilter { get { return m_Binding.UpdateSourceExceptionFilter; } set { m_Binding.UpdateSourceExceptionFilter = value; } }

		public UpdateSourceTrigger UpdateSourceTrigger { get { return m_Binding.UpdateSourceTrigger; } set { m_Binding.UpdateSourceTrigger = value; } }

		public bool ValidatesOnDataErrors { get { return m_Binding.ValidatesOnDataErrors; } set { m_Binding.ValidatesOnDataErrors = value; } }

		public bool ValidatesOnExceptions { get { return m_Binding.ValidatesOnExceptions; } set { m_Binding.ValidatesOnExceptions = value; } }

		public Collection<ValidationRule> ValidationRules { get { return m_Binding.ValidationRules; } }

		public string XPath { get { return m_Binding.XPath; } set { m_Binding.XPath = value; } }

		#endregion
		#region Implementation
		private static void OnDispatcherTimerTick( object sender, EventArgs e )
		{
			// Walks backwards so that RemoveAt does not shift entries that are still to be
			// visited.
			for ( int i = m_BindingsToRefresh.Count - 1; i >= 0; i-- )
			{
				TimedBindingExtension binding = m_BindingsToRefresh[i];
				
				// A null entry, or one without a live target object, is removed instead of
				// refreshed.
				if ( binding != null && binding.TargetObject != null )
				{
					// Refresh the target if enough time has elapsed.
					if ( binding.TimeSinceLastRefresh >= binding.RefreshTime / TIMER_INTERVAL )
					{
						// The refresh goes through the binding expression on the stored target and
						// property. If there is no expression, the counter is still reset.
						BindingExpressionBase be = BindingOperations.GetBindingExpressionBase( binding.TargetObject, binding.TargetProperty );
						if ( be != null )
							be.UpdateTarget();

						binding.TimeSinceLastRefresh = 0;
					}
					else
					{
						// The counter rises by one only on ticks that do not refresh. With the
						// default RefreshTime of 30 and a 15-second interval, the threshold is 2:
						// ticks one and two raise the counter to 1 and 2, and tick three
						// refreshes. That gives one refresh every 45 seconds.
						binding.TimeSinceLastRefresh++;
					}
				}
				else
				{
					m_BindingsToRefresh.RemoveAt( i );
				}
			}

			if ( m_BindingsToRefresh.Count == 0 )
			{
				m_Timer.Stop();
			}
		}

		/// <summary>
		/// Registers an entry for each target in the static refresh list and starts the shared timer
		/// if it is idle.
		/// </summary>
		public override object ProvideValue( IServiceProvider serviceProvider )
		{
			DependencyObject targetObject = null;
			DependencyProperty targetProperty = null;
			TimedBindingExtension entry = this;
			IProvideValueTarget valueTarget = serviceProvider.GetService( typeof( IProvideValueTarget ) ) as IProvideValueTarget;
			if ( valueTarget != null )
			{
				// A null target object, or one whose type is the SharedDp placeholder, gets the
				// extension back without being registered.
				if ( valueTarget.TargetObject == null ||
					valueTarget.TargetObject.GetType().FullName == "System.Windows.SharedDp" )
					return this;	// we don't know how to handle this either.

				if ( m_TargetObject != null )
				{
					// Each further target gets its own entry so earlier targets keep refreshing.
					entry = new TimedBindingExtension();
					// The copy shares the same Binding instance, so forwarded property changes on
					// either extension affect both.
					entry.m_Binding = m_Binding;
					entry.m_RefreshTime = m_RefreshTime;
				}
				// If the target is not a dependency object, the stored reference is null, so the
				// tick handler drops this entry on its next pass.
				entry.m_TargetObject = new WeakReference(valueTarget.TargetObject as DependencyObject);
				entry.m_TargetProperty = new WeakReference(valueTarget.TargetProperty as DependencyProperty);
			}

			// The Contains check keeps the same entry from being listed twice when this extension
			// is registered again without a value target.
			if ( !m_BindingsToRefresh.Contains( entry ) )
				m_BindingsToRefresh.Add( entry );
			if ( !m_Timer.IsEnabled )
				m_Timer.Start();
			// We can't return a different binding
			if ( valueTarget != null && valueTarget.TargetObject is Setter )
				return m_Binding;
			else
				return m_Binding.ProvideValue( serviceProvider );

		}
		#endregion

		#region Fields
		private double m_RefreshTime = 30;
		/// <summary>
		/// Created on the current application's dispatcher during type initialization, so
		/// Application.Current must already exist when this type is first used.
		/// </summary>
		private static DispatcherTimer m_Timer = new DispatcherTimer( TimeSpan.FromSeconds( TIMER_INTERVAL ), DispatcherPriority.Normal, OnDispatcherTimerTick, System.Windows.Application.Current.Dispatcher );
		private static Collection<TimedBindingExtension> m_BindingsToRefresh = new Collection<TimedBindingExtension>();
		private Binding m_Binding = new Binding();
		/// <summary>
		/// The number of timer ticks that have elapsed since our last refresh.
		/// </summary>
		private double m_TimeSinceLastRefresh;

		/// <summary>
		/// The target object whose property we will inspect to see if this binding's associated
		/// value has changed.
		/// </summary>
		private WeakReference m_TargetObject;
		/// <summary>
		/// Property to the target object.
		/// </summary>
		private WeakReference m_TargetProperty;
		#endregion

		/// <summary>
		/// Timer interval in seconds. It is also the divisor that turns RefreshTime into a tick
		/// count.
		/// </summary>
		private const double TIMER_INTERVAL = 15;
	}
}
