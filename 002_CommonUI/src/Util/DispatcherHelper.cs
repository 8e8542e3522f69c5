/*
 * Convenience overloads over Dispatcher.BeginInvoke and Dispatcher.Invoke that default the
 * priority to Normal and funnel into two core methods. Each core method calls the argument-free
 * Dispatcher overload when both arg and args are null. Otherwise it forwards arg plus args.
 */
namespace CommonUI.Util
{
  using System;
  using System.Windows.Threading;
  using TORRILOR.Util;

  /// <summary>
  /// Helper class which provides a wrapper on the WPF Dispatcher methods 
  /// </summary>
  public static class DispatcherHelper
  {
    public static void BeginInvoke(Dispatcher dispatcher, Delegate method)
    {
      BeginInvoke(dispatcher, method, null, null);
    }

    /// <summary>
    /// When only arg is passed, args arrives as an empty array rather than null, so the
    /// argument-carrying overload is used.
    /// </summary>
    public static void BeginInvoke(Dispatcher dispatcher, Delegate method, object arg, params object[] args)
    {
      BeginInvoke(dispatcher, method, DispatcherPriority.Normal, arg, args);
    }

    public static void BeginInvoke(Dispatcher dispatcher, Delegate method, DispatcherPriority priority)
    {
      BeginInvoke(dispatcher, method, priority, null, null);
    }

    public static void BeginInvoke(Dispatcher dispatcher, Delegate method, DispatcherPriority priority, object arg, params object[] args)
    {
      // Both values null is how the shorter overloads ask for a no-argument call. A null arg
      // alone, with args supplied, still takes the other branch.
      if (arg == null && args == null)
      {
        dispatcher.BeginInvoke(priority, method);
      }
      else
      {
        dispatcher.BeginInvoke(priority, method, arg, args);
      }
    }

    public static void Invoke(Dispatcher dispatcher, Delegate method)
    {
      Invoke(dispatcher, method, DispatcherPriority.Normal, null, null);
    }

    public static void Invoke(Dispatcher dispatcher, Delegate method, DispatcherPriority priority, object arg, params object[] args)
    {
      if (arg == null && args == null)
      {
        dispatcher.Invoke(priority, method);
      }
      else
      {
        dispatcher.Invoke(priority, method, arg, args);
      }
    }
  }
}
