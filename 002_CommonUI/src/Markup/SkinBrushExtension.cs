/*
 * Supplies a skin brush to XAML as a one-way binding to the Brush property of a SkinBrushWrapper,
 * which is given the target object and the asset id. Design mode gets a transparent brush instead.
 * A style setter gets the binding itself. A target that is missing or is not a dependency object
 * gets the extension back. A real dependency-object target gets the value the binding provides.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Data;
using System.ComponentModel;
using CommonUI.Controls;
using TORRILOR.Util;
using TORRILOR.Skinning.Theme;
namespace CommonUI.Markup
{
	public class SkinBrushExtension : MarkupExtension
	{
		public SkinBrushExtension( string assetId ) : this()
		{
			AssetId = assetId;
		}
		public SkinBrushExtension()
		{
		}
		public string AssetId
		{
			get;
			set;
		}
		public override object ProvideValue( IServiceProvider serviceProvider )
		{
			if ( DesignMode.IsDesignMode )
				return new SolidColorBrush( Colors.Transparent );
			
			IXamlTypeResolver resolver = (IXamlTypeResolver)serviceProvider.GetService( typeof( IXamlTypeResolver ) );
			IProvideValueTarget target = (IProvideValueTarget)serviceProvider.GetService( typeof( IProvideValueTarget ) );
			DependencyObject targetObject = null;
			if ( target != null )
			{
				targetObject = target.TargetObject as DependencyObject;
			}

			SkinBrushWrapper wrapper = new SkinBrushWrapper( targetObject );
			Binding binding = new Binding();
			binding.Source = wrapper;
			binding.Path = new PropertyPath( "Brush" );
			binding.Mode = BindingMode.OneWay;
			binding.BindsDirectlyToSource = true;
			// AssetId is copied into the wrapper when ProvideValue runs, so setting it on the
			// extension afterwards does not change an existing wrapper.
			wrapper.AssetId = AssetId;
			if ( target != null && target.TargetObject is Setter )
				return binding;

			if ( target == null || ( targetObject = target.TargetObject as DependencyObject ) == null ) 
				return this;

			if ( (targetObject = target.TargetObject as DependencyObject) == null ) 
				return null;

			
			if ( DesignerProperties.GetIsInDesignMode( targetObject ) )
				WPFApplication.InitDesignTime();
			
			return binding.ProvideValue( serviceProvider );
		}
	}
}
