/*
 * Declares an inheritable attached theme context property whose default is the theme manager's
 * default context, so an element without its own value takes its parent's. When the value changes
 * on a game view, the view receives both the old and the new context.
 */
using System.Windows;
using System.Dynamic;
using System.Windows.Markup;
using CommonUI.Controls;
using TORRILOR.Skinning.Theme;
using TORRILOR.View;

namespace CommonUI.Markup
{
	public class ThemeAttachment : DependencyObject
	{
		/// <summary>
		/// Theme context property binding.
		/// </summary>
		public static readonly DependencyProperty ContextProperty = DependencyProperty.RegisterAttached(
			"Context", typeof( ThemeContext ), typeof( ThemeAttachment ),
			new FrameworkPropertyMetadata(ThemeManager.DefaultThemeContext, 
				FrameworkPropertyMetadataOptions.Inherits,new PropertyChangedCallback( OnContextChanged ) ) );
		
		public static ThemeContext GetContext(DependencyObject obj)
		{
			return (ThemeContext) obj.GetValue( ContextProperty );
		}

		public static void SetContext( DependencyObject obj, ThemeContext value )
		{
			obj.SetValue( ContextProperty, value );
		}

		public static void ClearContext( DependencyObject obj )
		{
			// Removing the local value lets the element inherit its parent's context again.
			obj.ClearValue( ContextProperty );
		}

		public static void OnContextChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			if ( d is IGameView )
			{
				((IGameView)d).RefreshThemeBinding(e.OldValue as ThemeContext, e.NewValue as ThemeContext);
			}
		}
	}
}
