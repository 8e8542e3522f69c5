/*
 * Exposes a debug visibility flag that is always Hidden.
 */
using System.Windows;

namespace PokerClient.Util
{
  public static class DebugHelper
  {
	public static Visibility IsDebug => Visibility.Hidden;
  }
}
