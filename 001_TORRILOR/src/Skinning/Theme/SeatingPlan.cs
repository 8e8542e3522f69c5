/*
 * Seating plan styles for a theme, with None as the zero default.
 */
namespace TORRILOR.Skinning.Theme
{
  public enum SeatingPlan
  {
    None,
    Simple,
    Classic
  }
}
