/*
 * Defines what every notification filter provides: a capture test, an applicability test that
 * defaults to true, activation from a chosen notification, a display name and cloning; it is
 * marked [Serializable], as each subclass is, so instances can pass through BinaryFormatter.
 */
using System;
using PokerNotifier.Model;
using TORRILOR.Localization;

namespace PokerNotifier.Filters
{
    [Serializable]
    abstract class Filter
    {
        public abstract string GetHumanReadableName(Notification notification);
        public abstract void Activate(Notification notification);
        public abstract bool IsNotificationCapturedByFilter(Notification notification);
        public abstract Filter Clone();
        public abstract override string ToString();

        public virtual bool IsApplicableToNotification(Notification notification)
        {
            return true;
        }
    }
}
