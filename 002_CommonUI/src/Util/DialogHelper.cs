/*
 * Extension that finds the dialog service for an element. The nearest logical ancestor
 * implementing IView supplies it; a null element, or no such ancestor, falls back to the default
 * registered service.
 */
namespace CommonUI.Util
{
  using System.Windows;
  using TORRILOR.Service;
  using TORRILOR.View;

  public static class DialogHelper
  {
    public static IDialogServices GetParentDialogService(this FrameworkElement element)
    {
      if (element == null)
      {
        return ServiceLocator.Get<IDefaultDialogServices>();
      }

      var parent = LogicalTreeSearch.SearchForParentType(element, typeof(IView), true) as IView;

      if (parent != null)
      {
        return parent.GetService<IDialogServices>();
      }
      else
      {
        return ServiceLocator.Get<IDefaultDialogServices>();
      }
    }
  }
}
