/*
 * Disposable service to which user notifications are added one at a time.
 */
using System;
using TORRILOR.Service;

namespace TORRILOR.Notifications
{
    public interface IUserNotificationService : ICCFService, IDisposable
    {
        void Add(UserNotification note);
    }
}
