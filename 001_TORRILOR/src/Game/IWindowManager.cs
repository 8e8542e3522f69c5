/*
 * Disposable service that closes windows by GameHeader and tracks recently closed ones, clearing
 * them per header or all at once.
 */
using System;
using TORRILOR.Model;
using TORRILOR.Service;

namespace TORRILOR.Game
{
	public interface IWindowManager : ICCFService, IDisposable
	{
		void Close( GameHeader header );
		void ClearAllClosed();
		void ClearClosed( GameHeader header );
		bool IsRecentlyClosed( GameHeader header );
	}
}
