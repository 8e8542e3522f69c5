/*
 * Starts, focuses and sends commands to a local poker client program that is found by its process
 * name "PokerClient". OpenGarsaVel either brings a running instance to the front or launches
 * PokerClient.exe from the installation directory, then blocks until the client is ready or a
 * timeout passes. OpenTournamentLobby goes through SendCommand, which opens a WCF named-pipe
 * channel to the client, runs one call on it and closes it. A failed send is logged as a warning
 * rather than thrown.
 */
using System;
using System.Windows;
using System.ServiceModel;
using System.Diagnostics;

using TORRILOR.Api;
using TORRILOR.Util;
using System.Windows.Input;
using System.Windows.Threading;
using System.IO;
using System.Security.Principal;
using TORRILOR.Skinning;
using TORRILOR.Localization;

namespace PokerNotifier.Model
{
    internal class Client2API : IClientAPI
    {
        #region Interop
        [System.Runtime.InteropServices.DllImport( "user32.dll" )]
        private static extern bool SetForegroundWindow( IntPtr hWnd );
        #endregion
        #region Fields (1)

        /// <summary>
        /// 30 * 1000 = 30000 ms is passed to WaitForInputIdle, so the launching thread blocks for
        /// at most 30 seconds.
        /// </summary>
        private const int MAX_CLIENT_STARTUP_TIME_IN_MILLISECONDS = 30 * 1000; // max time the notifier can wait for The client to start

        #endregion Fields

        #region Properties (1)

        public bool IsClientRunning
        {
            get
            {
                // Scans every process on each read. ProcessName has no ".exe", and the comparison
                // ignores case, so "pokerclient" also matches.
                foreach ( var process in Process.GetProcesses() )
                {
                    if ( process.ProcessName.Equals( "PokerClient", StringComparison.InvariantCultureIgnoreCase ) )
                        return true;
                }

                return false;
            }
        }

        #endregion Properties

        #region Methods (3)

        // Public Methods (2) 

        public static void OpenGarsaVel( string commandLine )
        {
            bool garsaVelAlreadyRunning = false;

            // Every instance is returned, but the loop breaks after the first one, so only that
            // instance's main window is brought forward.
            var processes = Process.GetProcessesByName( "PokerClient" );
            foreach ( var process in processes )
            {
                garsaVelAlreadyRunning = true;
                SetForegroundWindow( process.MainWindowHandle );
                break;
            }

            if ( !garsaVelAlreadyRunning )
            {
                // start the client
                string exe = Path.Combine( FileFolderUtil.GetInstallationDirectory(), "PokerClient.exe" );
                // If the executable is missing, the user sees a translated message with the skin's
                // title and nothing is started.
                if ( File.Exists( exe ) == false )
                {
                    MessageBox.Show( new TranslatedText( TranslationId.FileNotFound, Skin.Current.ApplicationTitle ).ToString() );
                    return;
                }

                // A null or empty command line starts the client with no arguments.
                var clientProcess = String.IsNullOrEmpty( commandLine ) ? Process.Start( exe ) : Process.Start( exe, commandLine );
                // Wait for the client to start + some
                if ( clientProcess != null )
                {
                    try
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        // Pumps pending messages so the wait cursor shows before the blocking wait
                        // below.
                        System.Windows.Forms.Application.DoEvents();

                        // Returns once the client's message loop goes idle or 30 s have passed;
                        // the finally block restores the arrow cursor even if this throws.
                        clientProcess.WaitForInputIdle( MAX_CLIENT_STARTUP_TIME_IN_MILLISECONDS );
                    }
                    finally
                    {
                        Mouse.OverrideCursor = Cursors.Arrow;
                    }
                }
            }
        }

        public void OpenTournamentLobby( int tournamentId )
        {
            // Any failure shows up only as a logged warning from SendCommand.
            SendCommand(
                ( RenvaTecClientApi api ) =>
                {
                    api.OpenTournamentLobby( tournamentId );
                } );
        }

        // Private Methods (1) 

        /// <summary>
        /// Sends the command to client.
        /// </summary>
        private static bool SendCommand( Action<RenvaTecClientApi> action)
        {
            try
            {
                // A new channel is made for each command, with a default NetNamedPipeBinding to a
                // fixed local pipe address.
                var api = ChannelFactory<RenvaTecClientApi>.CreateChannel(
                    new NetNamedPipeBinding(),
                    new EndpointAddress( "net.pipe://localhost/PokerClient" ) );

                // If no client is listening, the exception lands in the catch below and false is
                // returned.
                action.Invoke( api );

                ( api as ICommunicationObject ).Close();
                return true;
            }
            catch ( Exception e )
            {
                Log.Warning( "Cannot send message to client: " + e.Message );
            }
            return false;
        }


        #endregion Methods
    }
}
