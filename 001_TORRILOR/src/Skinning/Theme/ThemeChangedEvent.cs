/*
 * Theme handlers for context changes with event args, and for property changes raised by a context
 * or a definition.
 */
namespace TORRILOR.Skinning.Theme
{
  public delegate void ThemeChangedEvent( ThemeContext sender, ThemeChangedEventArgs e );
  public delegate void ThemeContextEvent( ThemeContext sender, string propertyName );
  public delegate void ThemePropertyEvent( ThemeDefinition sender, string propertyName );
}
