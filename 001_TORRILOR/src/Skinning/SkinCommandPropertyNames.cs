/*
 * Names skin command properties; RewardsExchange is its single member.
 */
namespace TORRILOR.Skinning
{
  public enum SkinCommandPropertyNames
  {
    RewardsExchange,
  }
}
