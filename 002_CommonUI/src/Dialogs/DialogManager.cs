using System.Threading;

namespace CommonUI.Dialogs
{
    /// <summary>
    /// Counts the application-modal dialogs that are open.
    /// </summary>
    public static class DialogManager
    {
        private static int s_ApplicationModalCount;

        /// <summary>
        /// True while an application-modal dialog is open.
        /// </summary>
        public static bool IsApplicationModalDialogActive
        {
            get { return Volatile.Read(ref s_ApplicationModalCount) > 0; }
        }

        /// <summary>
        /// Called when an application-modal dialog opens.
        /// </summary>
        internal static void EnterApplicationModal()
        {
            Interlocked.Increment(ref s_ApplicationModalCount);
        }

        /// <summary>
        /// Called when an application-modal dialog closes.
        /// </summary>
        internal static void LeaveApplicationModal()
        {
            Interlocked.Decrement(ref s_ApplicationModalCount);
        }
    }
}
