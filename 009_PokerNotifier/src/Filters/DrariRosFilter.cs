/*
 * Matches any DrariRoNotification, whatever its contents, and keeps no state, so Activate does
 * nothing and Clone returns a new instance; its display name and ToString give the same translated
 * label.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{
    [Serializable]
    class DrariRosFilter : Filter
    {
        public override string GetHumanReadableName(Notification notification)
        {
            return ToString();
        }

        public override void Activate(Notification notification)
        {
        }

        public override Filter Clone()
        {
            return new DrariRosFilter();
        }

        /// <summary>
        /// The base IsApplicableToNotification stays true, so this filter is offered for every
        /// notification.
        /// </summary>
        public override bool IsNotificationCapturedByFilter(Notification notification)
        {
            return (notification != null && notification is DrariRoNotification);
        }

        public override string ToString()
        {
            return new TranslatedText(TranslationId.FF_FilterDrariRos).ToString();
        }
    }
}
