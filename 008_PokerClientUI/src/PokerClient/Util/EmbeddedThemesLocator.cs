/*
 * Serves theme headers through the theme locator interface, running a refresh step before
 * returning one static list.
 */
using System.Collections.Generic;
using TORRILOR.Skinning.Theme;
using TORRILOR.Util;

namespace PokerClient.Util
{
  public class EmbeddedThemesLocator : IThemeLocator
  {
    /// <summary>
    /// Static, so every locator instance shares the same list.
    /// </summary>
    private static List<ThemeHeader> m_Lst;

    public List<ThemeHeader> GetAll()
    {
      UpdateList();
      return m_Lst;
    }

	private void UpdateList()
	{
    }
  }
}
