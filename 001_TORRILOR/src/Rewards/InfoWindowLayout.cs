/*
 * Layout choices for an information window: column counts and footer variants.
 */
namespace TORRILOR.Rewards
{
    public enum InfoWindowLayout
    {
        TwoColumn,
        TwoColumnWithFooter,
        OneColumnWithFooter,
        FooterAcceptDecline
    }
}
