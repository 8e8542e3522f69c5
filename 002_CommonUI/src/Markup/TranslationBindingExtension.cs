/*
 * Turns a translation id string from XAML into a one-way binding on a wrapper around that id's
 * runtime translation. The wrapper re-raises its Value whenever the translation changes. When the
 * translation is flagged, it shows a tooltip with the id beneath the nearest UI element. An id
 * that cannot be parsed yields placeholder text, and a style setter gets the binding itself rather
 * than its evaluated value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;
using System.ComponentModel;

using TORRILOR.Localization;
using TORRILOR.Util;
namespace CommonUI.Markup
{
	/// <summary>
	/// Binds to the WPFRuntimeTranslator
	/// </summary>
	public class TranslationBindingExtension : MarkupExtension
	{
		public TranslationBindingExtension()
		{
		}
        public TranslationBindingExtension(string id)
        {
            this.ID = id;
        }
		public string ID
		{
			get;
			set;
		}

		public MultiBinding Parameters
		{
			get;
			set;
		}

		#region Implementation

		public override object ProvideValue( IServiceProvider serviceProvider )
		{
			// Design mode returns fixed text before any service lookup or id parsing.
			if ( DesignMode.IsDesignMode )
				return "[Design Time Translation]";

			// Find the element that this missing translation is a part of, in the event that we need to disable it.
			DependencyObject  targetObject = null;
			DependencyProperty targetProperty = null;
			IProvideValueTarget valueTarget = serviceProvider.GetService( typeof( IProvideValueTarget ) ) as IProvideValueTarget;
			if ( valueTarget != null )
			{
				if ( valueTarget.TargetObject == null ||
					valueTarget.TargetObject.GetType().FullName == "System.Windows.SharedDp" )
					return this;	// we don't know how to handle this either.


				targetObject = valueTarget.TargetObject as DependencyObject;
				targetProperty = valueTarget.TargetProperty as DependencyProperty;
			}

			TranslationId translationId;
			try
			{
				// Enum.Parse here is case-sensitive and throws on a null, empty or unknown id. Any
				// of these returns placeholder text that includes the id.
				translationId = (TranslationId)Enum.Parse( typeof( TranslationId ), ID );
			}
			catch
			{
				return string.Format( "[Missing translation - {0}]", ID );
			}
			if ( DesignMode.IsDesignMode )
				return translationId.ToString();
			if ( valueTarget != null && valueTarget.TargetObject is Setter )
				return CreateBinding( translationId, targetObject );
			else
				return CreateBinding( translationId, targetObject ).ProvideValue( serviceProvider );
		}

		/// <summary>
		/// Builds a one-way binding to the Value of a new wrapper. The target may be null, in which
		/// case no tooltip is ever shown for it.
		/// </summary>
		public static Binding CreateBinding( TranslationId id, DependencyObject targetObject )
		{
			RuntimeTranslation runtimeTranslation = RuntimeTranslator.Get( id );
			DebugUtil.AssertNotNull( runtimeTranslation );
			Binding transBinding = new Binding();
			transBinding.Source = new TranslationWrapper( runtimeTranslation,targetObject );
			transBinding.Path = new PropertyPath( "Value" );
			transBinding.BindsDirectlyToSource = true;
			transBinding.Mode = BindingMode.OneWay;
			return transBinding;
		}

		private class TranslationWrapper : BindableObject
		{
			private RuntimeTranslation m_Translation;
			private object m_Value;
			private WeakReference m_Target;
			private ToolTip m_DebugToolTip;

			public TranslationWrapper( RuntimeTranslation translation, DependencyObject target )
			{
				DebugUtil.AssertNotNull( translation );
				BindingSyncMode = BindingSyncMode.None;

				m_Target = new WeakReference( target );
				m_Translation = translation;

				m_Value = m_Translation;
				// Runs the change handler once so that the value and tooltip state are set before
				// the handler is subscribed to real changes.
				OnTranslationPropertyChanged( null, null );
				m_Translation.PropertyChanged += OnTranslationPropertyChanged;
			}

			private void OnTranslationPropertyChanged( object sender, PropertyChangedEventArgs e )
			{
				// Force an update. Some elements this may be bound to do not 
				// notice that m_Value has changed, so we have to forcefully change it,
				// then fire the event.
				m_Value = string.Empty;
				RaisePropertyChanged( "Value" );

				m_Value = m_Translation;
				RaisePropertyChanged( "Value" );
				
				// A target that has been collected counts as no target, so the else branch closes
				// any tooltip that is open.
				DependencyObject target = m_Target != null ? m_Target.Target as DependencyObject : null;
				if ( target !=null && m_Translation.Flagged )
				{
					// Find the (first) visual to display the tooltip over.
					if ( !(target is UIElement) )
						target = Util.LogicalTreeSearch.SearchForParentType( target, typeof( UIElement ), true ) as DependencyObject;

					// Found an element we can attach to, show a tooltip over it
					if ( target is UIElement )
					{
							
						// One tooltip is reused while the translation stays flagged. It opens only
						// when the element is really visible; otherwise it is configured but left
						// closed.
						if (m_DebugToolTip==null)
							m_DebugToolTip = new ToolTip();

						m_DebugToolTip.PlacementTarget = target as UIElement;
						m_DebugToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
						m_DebugToolTip.StaysOpen = true;
						m_DebugToolTip.Content = m_Translation.ID.ToString();
						if ( Util.VisualTreeSearch.IsReallyVisible( target as UIElement ) )
						{
							m_DebugToolTip.Visibility = Visibility.Visible;
							m_DebugToolTip.IsOpen = true;
						}

					}
				} 
				else
				if ( m_DebugToolTip !=null )
				{
					// Closing and dropping the tooltip means a later flag creates a fresh one.
					m_DebugToolTip.IsOpen = false;
					m_DebugToolTip = null;
				}
			}
			#region Bindings
			/// <summary>
			/// The change handler raises this twice per update, so bindings see an empty string
			/// briefly before the translation object again.
			/// </summary>
			public object Value
			{
				get
				{
					return m_Value;
				}
			}
			#endregion
		}
		#endregion
	}
}
