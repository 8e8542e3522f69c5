/*
 * Three basic table kinds; CashGame is zero, the default value.
 */
namespace TORRILOR.Skinning
{
  public enum BasicTableType
  {
    CashGame,
    SitAndGo,
    MTT
  }
}
