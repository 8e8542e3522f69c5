using System;
using System.Runtime.Serialization;

namespace TORRILOR.Notifications
{
    /// <summary>
    /// A message for the user, shown by the notifier; it crosses the notifier's pipe.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TournamentNotification))]
    public class UserNotification
    {
        /// <summary>
        /// A notification showing message.
        /// </summary>
        public UserNotification(string message)
        {
            Message = message;
        }

        /// <summary>
        /// The text shown.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
