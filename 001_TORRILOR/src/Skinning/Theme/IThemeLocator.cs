/*
 * Locates themes and returns all their headers in a list.
 */
using System.Collections.Generic;

namespace TORRILOR.Skinning.Theme
{
  public interface IThemeLocator
  {   
    List<ThemeHeader> GetAll();
  }
}
