using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using TORRILOR.Util;
using TORRILOR.Localization;

namespace TORRILOR.Threading
{
    /// <summary>
    /// Used to show a progress animation form in a given time interval.
    /// </summary>
    public class TimedProgress : SimpleProgress
    {

        #region Constructo
        /// <summary>
        /// Shows progress information in a given time interval.
        /// </summary>
        /// <param name="delay">Time period to show progress</param>
        public TimedProgress(TimeSpan delay, TranslatedText progressInfo)
        {
            // The explicit cast turns the translated text into the string that SimpleProgress
            // shows.
            base.ProgressInformation = (string)progressInfo;
            base.CanCancel = false;
            base.CloseUIOnComplete = true;

            System.Action action = delegate
                                {
                                    IsComplete = true;
                                };
            // Marks the progress complete on the UI side once the delay has passed. Because
            // CloseUIOnComplete is set, the UI closes then, and the user cannot cancel before
            // that.
            EventHelper.DelayedRaiseAsync(new UIAction(action), true, delay);
        }

        #endregion
    }

}
