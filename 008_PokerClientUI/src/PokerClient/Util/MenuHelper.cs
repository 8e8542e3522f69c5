/*
 * Turns skin menu definitions into WPF menu controls and defines an attached icon position
 * property. The collection overload filters items by site feature support and passes each one to
 * the per-item overload, which recurses into child items. Each item's header is resolved through
 * the current skin and translation ids, and then a command is wired: a COM_ link maps to a named
 * command, any other link to the URI command, and a license wraps whatever command is already set.
 * Items with a metric report it on click through a handler that reads the skin item back from Tag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using TORRILOR.Localization;
using TORRILOR.Lobby;
using TORRILOR.Model;
using TORRILOR.Service;
using TORRILOR.Skinning;
using TORRILOR.Util;
using PokerClient.UI;

namespace PokerClient.Util
{
  public static class MenuHelper
  {

	/// <summary>
	/// Set from the skin item only when that item has an icon path.
	/// </summary>
	public static readonly DependencyProperty IconPositionProperty = DependencyProperty.RegisterAttached("IconPosition",
																											typeof (MenuIconPosition),
																											typeof (MenuHelper));

	public static MenuIconPosition GetIconPosition(DependencyObject d)
	  {
		return (MenuIconPosition) d.GetValue(IconPositionProperty);
	  }

	public static void SetIconPosition(DependencyObject d, MenuIconPosition value)
	  {
		d.SetValue(IconPositionProperty, value);
	  }

	public static IEnumerable<Control> BuildMenuItems(SkinMenu menu, object commandTarget, bool createBinding = true)
	{
	  var ret = new List<Control>();
	  // A null menu yields an empty list rather than null.
	  if (menu == null) return ret;

	  foreach (var item in menu.Items)
	  {
		// Unsupported features drop the item together with all its children.
		if (GameLobby.FromService.IsFeatureSupportedForSite(item.Feature))
		{
		  var ctl = BuildMenuItems(item, commandTarget, createBinding);
		  // A null result, from the country filter, is skipped.
		  if (ctl != null) ret.Add(ctl);
		}
	  }

	  return ret;
	}

	public static Control BuildMenuItems(SkinMenuItem item, object commandTarget, bool createBinding = true)
	{
	  if (item is SkinMenuSeperator)
		return new Separator();

	  // Returning null here is what lets the collection overload omit the item.
	  if (!IPLocation.IsValid(item.ExcludeCountries, item.AllowCountries)) return null;

	  var mi = new MenuItem();
	  var header = item.Text;
	  if (Skin.Current != null)
		header = Skin.Current.ResolvePropertyValue(item.Text, null);

	  mi.Header = header;

	  // When the resolved header names a TranslationId member, it becomes a live binding, or a
	  // one-time translated string if createBinding is false.
	  if (TranslationId.IsDefined(typeof(TranslationId), header))
	  {
		if (createBinding)
		{
		  var binding = CommonUI.Markup.TranslationBindingExtension.CreateBinding((TranslationId)TranslationId.Parse(typeof(TranslationId), header), mi);
		  mi.SetBinding(HeaderedItemsControl.HeaderProperty, binding);
		}
		else
		{
		  mi.Header = new TranslatedText((TranslationId)TranslationId.Parse(typeof(TranslationId), header)).ToString();
		}
	  }
	  if (item.Link != null)
	  {
		//check if the link is a named command
		if (item.Link.OriginalString.StartsWith("COM_"))
		{
		    // For example, COM_RewardsExchange parses case-insensitively to RewardsExchange; a
		    // name that fails to parse throws, the exception is swallowed, and the item keeps no
		    // command.
		    try
		    {
				var namedCommand = (SkinCommandPropertyNames)SkinCommandPropertyNames.Parse(typeof(SkinCommandPropertyNames),
					  item.Link.OriginalString.RightOf("COM_", false),
					  true);
				ApplyCommand(mi, commandTarget, namedCommand);
			}
			catch
			{}
		}
		else
		{
		  mi.CommandParameter = item.Link;
		  mi.Command = PokerApplicationCommands.ProcessUri;
		  // The hand cursor appears only for links that pass the validity check.
		  if (TORRILOR.Util.UriUtil.IsValid(item.Link))
			mi.Cursor = Cursors.Hand;

		  if (commandTarget != null)
		  {
			mi.CommandTarget = commandTarget as IInputElement;
		  }
		  else
		  {
			// With no explicit target, the command target is bound to the nearest BaseWindow
			// ancestor.
			var binding = new Binding();
			binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof (CommonUI.Windows.BaseWindow), 1);
			mi.SetBinding(MenuItem.CommandTargetProperty, binding);
		  }
		}
	  }

	  if (item.License != null)
	  {
		// This has to run after the link handling, because it captures that command and parameter
		// into the new parameter array.
		object[] oo = new object[] {item.License, mi.Command, mi.CommandParameter};
		mi.Command = PokerApplicationCommands.ProcessLicense;
		mi.CommandParameter = oo;
	  }

	  if (!string.IsNullOrEmpty(item.IconPath))
	  {
		var img = new CommonUI.Controls.SkinImage();
		img.ImagePath = item.IconPath;
		mi.Icon = img;
		// Sizes apply only alongside an icon and only when positive.
		if (item.Height > 0)
		{
		  mi.Height = item.Height;
		}
		if (item.Width > 0)
		{
		  mi.Width = item.Width;
		}
		MenuHelper.SetIconPosition(mi, item.IconPosition);
	  }

	  if (!string.IsNullOrEmpty(item.Metric))
	  {
		// Tag holds the skin item so that ReportMetric can read its metric.
		mi.Tag = item;
		mi.Click += ReportMetric;
	  }

	  var children = new List<Control>();
	  foreach (var i in item.Items)
		children.Add(BuildMenuItems(i, commandTarget));
	  mi.ItemsSource = children;
	  mi.UpdateLayout();

	  return mi;
	}

	/// <summary>
	/// Only RewardsExchange maps to a command; any other name leaves Command null, but the cursor
	/// and target are still set.
	/// </summary>
	private static void ApplyCommand(MenuItem item, object commandTarget, SkinCommandPropertyNames namedCommand)
	  {
		ICommand command = null;
		object commandParameter = null;
		if (namedCommand == SkinCommandPropertyNames.RewardsExchange)
		{
		  command = PokerApplicationCommands.DisplayRewardsExchange;
		}

		item.Command = command;
		item.CommandParameter = commandParameter;
		item.Cursor = Cursors.Hand;

		if (commandTarget != null)
		{
		  item.CommandTarget = commandTarget as IInputElement;
		}
		else
		{
		  var binding = new Binding();
		  binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(CommonUI.Windows.BaseWindow), 1);
		  item.SetBinding(MenuItem.CommandTargetProperty, binding);
		}
	  }

	private static void ReportMetric(object sender, RoutedEventArgs e)
	  {
		// When Tag is not a skin item, the as cast yields null and nothing is reported.
		var item = ((MenuItem)sender).Tag as SkinMenuItem;
		if (item != null)
		{
		  ServiceLocator.Get<TORRILOR.Metrics.IMetricsManager>().Report(item.Metric);
		}
	  }
  }
}
