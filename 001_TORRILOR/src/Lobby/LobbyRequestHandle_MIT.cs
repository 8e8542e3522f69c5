/*
 * Supplies a request handle that is already finished with no error, plus an extension that runs an
 * action when a handle completes. The wait event is created signaled, so waits on Completed return
 * at once, and Dispose or the finalizer closes it.
 */
using System;
using System.Threading;
using TORRILOR.Util;
using TORRILOR.Service;

namespace TORRILOR.Lobby
{
    public sealed class NullLobbyRequestHandle : LobbyRequestHandle, IDisposable
    {
        /// <summary>
        /// A single shared instance; after Dispose, Completed returns null for every holder.
        /// </summary>
        public static readonly NullLobbyRequestHandle Instance = new NullLobbyRequestHandle();

        private System.Threading.ManualResetEvent _waitEvent;

        public NullLobbyRequestHandle()
        {
            this._waitEvent = new System.Threading.ManualResetEvent(true);
        }

        ~NullLobbyRequestHandle()
        {
            if (this._waitEvent != null)
            {
                this._waitEvent.Close();
                this._waitEvent = null;
            }
        }

        public bool IsCompleted { get { return true; } }
        public bool IsError { get { return false; } }
        public bool IsCanceled { get { return false; } }
        public System.Threading.WaitHandle Completed { get { return this._waitEvent; } }

        public bool IsSslCertificateValidationError { get { return false; } }
         
        public LobbyErrorCode LastErrorCode { get { return LobbyErrorCode.Ok; } }
        public string LastErrorDetails { get { return string.Empty; } }

        public void Cancel()
        {

        }

        private bool _disposed;
        /// <summary>
        /// Repeat calls return early, and finalization is suppressed because the event is already
        /// closed.
        /// </summary>
        public void Dispose()
        {
            if (this._disposed) return;
            this._disposed = true;

            if (this._waitEvent != null)
            {
                this._waitEvent.Close();
                this._waitEvent = null;
            }

            GC.SuppressFinalize(this); 
        }

        public Object Tag
        {
            get { return null; }
            // Writes are ignored and reads return null.
            set { }
        }
    }

    public static class StaticExtensions
    {
        /// <summary>
        /// Passes the handle's Completed wait handle, the action and the handle itself to
        /// EventHelper.RaiseAsync.
        /// </summary>
        public static void DoWhenCompleted(this LobbyRequestHandle requestHandle, Action<LobbyRequestHandle> action)
        {
            EventHelper.RaiseAsync(requestHandle.Completed, action, requestHandle);
        } 
    }

}
