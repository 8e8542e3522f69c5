using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using TORRILOR.Skinning.Theme;
using System.ComponentModel;

namespace CommonUI.Markup
{
	/// <summary>
	/// Binds to a property in the set theme. Resolved the binding via the current skin.
	/// </summary>
	[MarkupExtensionReturnType( typeof( BindingExpression ) )]
	public class ThemeBinding : MarkupExtension
	{
		
		/// <summary>
		/// Identifies the theme property to bind to; it is wrapped in a ThemePropertyId when
		/// ProvideValue runs.
		/// </summary>
		public string ThemeID
		{
			get
			{
				return m_ThemeID;
			}
			set
			{
				m_ThemeID = value;
			}
		}
		/// <summary>
		/// An optional sub-path below the theme value, e.g. "Color" binds to "Value.Color"; null or
		/// empty binds to the value itself.
		/// </summary>
		public string Path
		{
			get{ return m_Path; }
			set{ m_Path = value;}
		}

		public object FallbackValue
		{
			get
			{
				return m_Fallback;
			}
			set
			{
				m_Fallback = value;
			}
		}
		/// <summary>
		/// Gets or sets a System.Windows.Data.IValueConverter that will be used to format the System.Windows.Data.Binding.
		/// </summary>
		/// <value>A conversion function to be used to format the value. By default, 
		/// no means of conversion will occur.</value>
		[DefaultValue( null)]
		public IValueConverter Converter
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a parameter to pass to a converter.
		/// </summary>
		/// <value>A parameter to pass to a System.Windows.Data.Binding.Converter.</value>
		[DefaultValue( null )]
		public object ConverterParameter
		{
			get;
			set;
		}

		/// <summary>
		/// The binding source is a WPFThemePropertyBinding tied to the target element, so the
		/// nearest theme context for that element decides the value.
		/// </summary>
		public override object ProvideValue( IServiceProvider serviceProvider )
		{
			IXamlTypeResolver resolver = (IXamlTypeResolver)serviceProvider.GetService( typeof( IXamlTypeResolver ) );
			IProvideValueTarget target = (IProvideValueTarget)serviceProvider.GetService( typeof( IProvideValueTarget ) );
			DependencyObject targetObject = null;
			if ( target != null )
			{
				targetObject = target.TargetObject as DependencyObject;
			}

			Binding binding = new Binding();
			binding.Source = new WPFThemePropertyBinding(new ThemePropertyId(ThemeID), targetObject);
			if (!string.IsNullOrEmpty(m_Path))
			{
			    binding.Path = new PropertyPath("Value." + m_Path);
			}    
			else
			{
			    binding.Path = new PropertyPath("Value");
			}
			binding.Mode = BindingMode.OneWay;
			// The fallback is shown when the path cannot be resolved against the current theme
			// value.
			binding.FallbackValue = m_Fallback;
			binding.Converter = Converter;
			binding.ConverterParameter = ConverterParameter;
			// Styles receive the raw binding; template or unresolved targets get the extension
			// back so WPF re-evaluates it per instance.
			if ( target != null && target.TargetObject is Setter )
				return binding;

			if ( target == null || ( targetObject = target.TargetObject as DependencyObject ) == null ) 
				return this;

			if ( (targetObject = target.TargetObject as DependencyObject) == null ) 
				return null;

			
			// Only in the designer is the application's design-time setup run before the binding
			// is evaluated.
			if ( System.ComponentModel.DesignerProperties.GetIsInDesignMode( targetObject ) )
				WPFApplication.InitDesignTime();
			
			return binding.ProvideValue( serviceProvider );
		}
		/// <summary>
		/// The theme property to bind to.
		/// </summary>
		private string m_ThemeID;
		private object m_Fallback;
		private string m_Path;
	}
}
