namespace PokerClient
{
    using System;
    using System.Windows;

    using TORRILOR;
    using TORRILOR.Service;
    using TORRILOR.Util;

    using CommonUI.Util;

    using PokerClient.UI.Windows;

    /// <summary>
    /// Derived from <see cref="System.Windows.Application"/>, 
    /// it is specialized for the case of a poker application.
    /// </summary>
    public partial class PokerClientApp : System.Windows.Application
    {        
        /// <summary>
        /// Created in the constructor, which passes this WPF application to it.
        /// </summary>
        private PokerClientTORRILORApplication m_TORRILORApp;

        /// <summary>
        /// Initializes a new PokerClientApp
        /// </summary>
        public PokerClientApp() : base()
        {
            Log.Info("===================================================================================================", null);
            Log.Info("=================================       Poker Client Started      =================================" , null);

            var wpfApp = new System.Windows.Interop.HwndSource(new System.Windows.Interop.HwndSourceParameters());

            m_TORRILORApp = new PokerClientTORRILORApplication("PokerClient", this);
        }

        /// <summary>
        /// Perform the exit procedure of the application
        /// </summary>
        /// <param name="e">arguments</param>
        protected override void OnExit(ExitEventArgs e)
        {
            // The notifier is registered only in InitSkin, so it can be absent if the app exits
            // before then; hence the null check.
            NotifierService notifierService = ServiceLocator.Get<NotifierService>();

            if (notifierService != null)
            {
                // A failed notification is logged and swallowed so that base.OnExit always runs.
                try
                {
                    notifierService.InformNotifierOfShutdown();
                }
                catch (Exception ex)
                {
                    Log.Warning($"Exception informing notifier of shutdown: {ex}", null);
                }
            }

            base.OnExit(e);
        }
    }
}
