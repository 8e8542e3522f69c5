using System;
using System.Windows;
using System.Windows.Markup;
using System.Collections.Generic;
using TORRILOR.Service;
using TORRILOR.Util;
using TORRILOR.Metrics;
namespace CommonUI.Markup
{
	/// <summary>
	/// Attached "Report" property that logs a metric id whenever a named routed event fires on the
	/// element it is set on.
	/// </summary>
	public class Metrics
	{
		public static readonly DependencyProperty ReportProperty;

		static Metrics()
		{
			// The change callback does all the wiring, so setting the value is what subscribes the
			// element; clearing it to null unhooks nothing.
			ReportProperty = DependencyProperty.RegisterAttached("Report", typeof(string), typeof(Metrics), new UIPropertyMetadata(null, new PropertyChangedCallback(OnReportChanged)));
			
			m_RegisteredMetrics = new Dictionary<WeakReference, string>();

			// Outside design mode the manager is fetched once here; in design mode it stays null
			// and every report is skipped.
			if ( !DesignMode.IsDesignMode )
				m_MetricsManager = ServiceLocator.Get<IMetricsManager>();
		}

		public static string GetReport(DependencyObject obj)
		{
			return (string)obj.GetValue(ReportProperty);
		}
		public static void SetReport(DependencyObject obj, string value)
		{
			obj.SetValue(ReportProperty, value);
		}
		private static void OnReportChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			if ( e.NewValue != null )
			{
				// The value is pairs of event name and metric id, e.g.
				// "PreviewMouseDown,101,MouseUp,102" gives two registrations.
				string[] metricDescriptions = e.NewValue.ToString().Split(',');

				// An odd count or a single item throws, so a trailing comma or a missing id fails
				// when the markup loads.
				if ( metricDescriptions.Length < 2 || metricDescriptions.Length % 2 == 1 )
					throw new ArgumentException( "Metrics.Report must have a multiple of two, comma-delimited arguments." );

				for ( int i = 0; i < metricDescriptions.Length; i+=2 )
				{
					// Example of this pattern: 
					// 1. PreviewMouseDown = the Name of the routed event.
					// 2. 101 = the Id of the command object in the database.
					string routedEventName = metricDescriptions[i];
					// We will send "101" to the method inside our logging tool 
					string metricCommand = metricDescriptions[i + 1];

					bool validRoutedEventFound = false;
					
					// Only the first routed event whose name matches and whose owner type fits the
					// target is used, with the name compared case-insensitively.
					foreach ( RoutedEvent evt in EventManager.GetRoutedEvents() )
					{
						
						if ( evt!=null && evt.Name!=null && 
							// This event name matches the event specified in the XAML
							evt.Name.Equals( routedEventName, StringComparison.InvariantCultureIgnoreCase ) &&
							// The event is valid for the type we are working with
							( evt.OwnerType.IsAssignableFrom( target.GetType()) || IsEventOwnedBy( evt, target.GetType() ) ) &&
							target is UIElement )
						{

							// Each new WeakReference is a fresh key, so a second pair on the same
							// element adds a second entry instead of replacing the first.
							m_RegisteredMetrics[ new WeakReference( target ) ] = string.Format( "{0},{1}", evt.Name, metricCommand );
							// Register our monitoring method with the element
							((UIElement)target).AddHandler( evt, new RoutedEventHandler( OnRoutedEvent ), true );
							validRoutedEventFound = true;
							break;
						}
					}

					// An unknown event name only logs a warning; the remaining pairs are still
					// processed.
					if ( !validRoutedEventFound )
						Log.Warning( "Metrics: A matching routed event could not be found for: " + routedEventName );
				}
			}
		}
		/// <summary>
		/// Shared handler for every registered element; it looks up the sender's entries and
		/// reports only those whose stored event name matches the event that fired.
		/// </summary>
		private static void OnRoutedEvent( object sender, RoutedEventArgs e )
		{

			if ( sender != null )
			{
				// Because we attached to a base event, make sure our sender is the event we have
				// registered for the sender (not a sub-element's event).
				List<WeakReference> deadRegistrations = null;

				// Dead references are collected first and removed after the loop, because removing
				// during enumeration would throw.
				foreach ( KeyValuePair<WeakReference, string> registration in m_RegisteredMetrics )
				{
					WeakReference metricElementRef = registration.Key;

					// Entries whose element was collected are pruned here, so the dictionary only
					// shrinks when some registered event fires.
					if ( metricElementRef.IsAlive )
					{
						if ( metricElementRef.Target == sender )
						{
							// [0] = The name of the specific event we are hooking up to the specific element (e.g. "PreviewMouseDown")
							// [1] = the Id to be sent to the logging tool (e.g. "101")
							string[] metricDescriptions = registration.Value.Split(',');
							DebugUtil.AssertNotNull( metricDescriptions );

							DebugUtil.Assert( metricDescriptions.Length > 1, string.Empty );

							// Check to ensure that the event desired is the event that fired and not
							// another event
							if ( metricDescriptions[0].Equals( e.RoutedEvent.Name, System.StringComparison.InvariantCultureIgnoreCase ) )
							{
								// Call into our metric-logging library. Despite the
								// fact that we are using a command string and an arguments string, we
								// always report with a problem ID so that the designers only have to 
								// reference metrics from the command logging tool. In this case,
								// it means that we will be sending the "arguments" column data 
								// (e.g. "101") to this Report method.
								if ( !DesignMode.IsDesignMode )
									m_MetricsManager.Report( metricDescriptions[1] );
							}
						}
					}
					else
					{
						// Clean up while we are at it
						deadRegistrations = deadRegistrations ?? new List<WeakReference>();
						deadRegistrations.Add( metricElementRef );
					}
				}
				if ( deadRegistrations != null )
				{
					foreach ( WeakReference deadWeakRef in deadRegistrations )
					{
						m_RegisteredMetrics.Remove( deadWeakRef );
					}
				}
			}
		}
		/// <summary>
		/// True when the type or one of its base types was added as an owner of the event.
		/// </summary>
		private static bool IsEventOwnedBy( RoutedEvent evt, Type type )
		{
			for ( ; type != null; type = type.BaseType )
			{
				RoutedEvent[] ownedEvents = EventManager.GetRoutedEventsForOwner( type );
				if ( ownedEvents != null && Array.IndexOf( ownedEvents, evt ) >= 0 )
					return true;
			}
			return false;
		}
		/// <summary>
		/// All routed events will are given a reference to the element that they were attached to.
		/// </summary>
		private static readonly IDictionary<WeakReference, string> m_RegisteredMetrics;
		private static readonly IMetricsManager m_MetricsManager;
	}
}
