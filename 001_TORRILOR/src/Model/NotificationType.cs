/*
 * Flags for notification kinds; each named value is a distinct power of two, so kinds combine with
 * bitwise OR.
 */
using System;

namespace TORRILOR.Model
{
    [Flags]
    public enum NotificationType
    {
        /// <summary>
        /// Zero means no kind is set, and HasFlag(Unknown) is true for every value.
        /// </summary>
        Unknown = 0,
        System = 2,
        Tournament = 4,
        eBakery = 8,
        ShareCake = 16,
        Promotional = 32,
        GoldCard = 64,
        TournamentBlast = 128,
        PromotionalGraphic = 256,
        TournamentPlayerBlast = 512,
        DrariRo = 1024,
        CampaignNews = 2048,
        CampaignBanner = 4096
    }
}
