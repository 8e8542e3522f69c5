using System.Windows;
using System.Windows.Media;
using TORRILOR.Skinning.Theme;
using TORRILOR.Util;

namespace CommonUI.Markup
{
	/// <summary>
	/// A WPF-specific theme property binding (because theme property bindings are not presentation-specific).
	/// </summary>
	public class WPFThemePropertyBinding : ThemePropertyBinding
	{
		/// <summary>
		/// The element is held weakly so a binding source does not keep a closed view alive.
		/// </summary>
		private readonly System.WeakReference m_Element;
		private readonly PropertyChangeNotifier m_ContextChangedNotifier;

		public WPFThemePropertyBinding(ThemePropertyId id, DependencyObject element) : base(id)
		{
			m_Element = new System.WeakReference(element);
			// With no element there is no notifier, so the context is never resolved again on a
			// change to ThemeAttachment.Context.
			if (element != null)
			{
				m_ContextChangedNotifier = new PropertyChangeNotifier(element,ThemeAttachment.ContextProperty);
				m_ContextChangedNotifier.ValueChanged += OnContextChanged;
			}
		}

		private void OnContextChanged(object source, System.EventArgs e)
		{
			RelsoveThemeContext();
		}

		/// <summary>
		/// Walks upward, using the visual parent for Visuals and the logical parent otherwise, and
		/// returns the first non-null attached context, or null at the root.
		/// </summary>
		private ThemeContext FindContext(DependencyObject initial)
		{
			ThemeContext foundContext = null;

			DependencyObject searchTarget = initial;
			while ( searchTarget!=null )
			{
				// Search the visual tree for the nearest attached theme.
				foundContext = ThemeAttachment.GetContext(searchTarget);
				if ( foundContext != null )
					break;

				if (searchTarget is Visual )
				{
					searchTarget = VisualTreeHelper.GetParent(searchTarget);
				}
				else 
				{
					searchTarget = LogicalTreeHelper.GetParent( searchTarget );
				}
			}
			
			return foundContext;
		}

		public override object BindingTarget
		{
			get
			{
				return m_Element.Target;
			}
		}

		public override void RelsoveThemeContext()
		{
			ThemeContext foundContext = null;
			foundContext = FindContext(m_Element.Target as DependencyObject);
			// Handlers are detached when the context changes; the same context is detached before
			// being subscribed again below, so repeated calls do not add duplicate handlers.
			if ( m_Context != foundContext )
			{
				// Detach from the previously attached context.
				if ( m_Context != null)
				{
					m_Context.ThemeChanged -= OnContextThemeChanged;
					m_Context.ThemePropertyChanged -= OnContextThemePropertyChanged;
				}
				m_Context = foundContext;
			}

			// Without any context found, the default theme context is used.
			if ( m_Context == null )
			{
				m_Context = ThemeManager.DefaultThemeContext;
			}
			if (m_Context != null)
			{
				m_Context.ThemeChanged -= OnContextThemeChanged;
				m_Context.ThemePropertyChanged -= OnContextThemePropertyChanged;
				m_Context.ThemeChanged += OnContextThemeChanged;
				m_Context.ThemePropertyChanged += OnContextThemePropertyChanged;
			}
			// The theme or property value underneath us has changed, force a re-request
			RaisePropertyChanged("Value");
		}
	}
}
