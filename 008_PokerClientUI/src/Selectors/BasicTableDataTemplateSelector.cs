/*
 * Picks a WPF template for a lobby table by walking up the visual tree to the hosting control and
 * loading a named resource from it. The choice depends on the table type and on whether the host
 * is a list or a single content presenter. Null comes back when no host is found, when the type is
 * neither cash game nor sit-and-go, or when a list receives a non-table item.
 */
using System.Windows.Controls;
using PokerClient.UI.LobbyViews;
using TORRILOR.Skinning;
using System.Windows;
using TORRILOR.Util;

namespace PokerClient.UI.Selectors
{
  public class BasicTableDataTemplateSelector : DataTemplateSelector
  {
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      DataTemplate template = null;
      // The ItemsControl search runs first, so an item inside a list gets the list templates even
      // if a ContentControl sits nearer in the tree.
      Control parentControl = CommonUI.Util.VisualTreeSearch.FindByParentType(container, typeof(ItemsControl)) as ItemsControl;
      if (parentControl == null)
      {
        parentControl = CommonUI.Util.VisualTreeSearch.FindByParentType(container, typeof(ContentControl)) as ContentControl;
      }
      if (parentControl != null)
      {
        if (item != null && item is BasicTable)
        {
          switch ((item as BasicTable).Type)
          {
            case BasicTableType.CashGame:
              if (parentControl is ItemsControl)
              {
                //ringgames behave to use multiple occurences of the template
                //ringgames give the user the option to join multiple clients
                //hence, this lobby has to use multiple list items
                template = parentControl.FindResource("RingGameItemDataTemplate") as DataTemplate;
              }
              else
              {
                template = parentControl.FindResource("CashGameBasicTableDetailTemplate") as DataTemplate;
              }
              break;
            case BasicTableType.SitAndGo:
              //sitandgo only use one occurence of the template
              //and replace old data with newer datasource
              if (parentControl is ItemsControl)
              {
                template = parentControl.FindResource("SitAndGoItemDataTemplate") as DataTemplate;
              }
              // Still null when the host is a ContentControl, or when the list resource is not a
              // DataTemplate, so sit-and-go falls back to the detail template.
              if (template == null)
              {
                template = parentControl.FindResource("SitAndGoBasicTableDetailTemplate") as DataTemplate;
              }
              break;
            default:
              break;
          }
        }
        else
        {
          if (parentControl is ItemsControl)
          {
            template = null;
          }
          else
          {
            // In design mode the null-table lookup is skipped and null is returned.
            if (!DesignMode.IsDesignMode)
            {
              template = parentControl.FindResource("NullTableDetailTemplate") as DataTemplate;
            }
          }
        }
      }

      return template;
    }
  }
}
