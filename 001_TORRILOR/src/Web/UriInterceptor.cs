/*
 * Declares the commands a URI interceptor can return, and the disposable service interface whose
 * ProcessUri maps a URI and its UI control to one of them.
 */
using System;

using TORRILOR.Service;

namespace TORRILOR.Web
{
    /// <summary>
    /// URI Commands recognized and returned by the Uri Interceptors.
    /// </summary>
    public enum UriInterceptorCommand
    {
        /// <summary>
        /// None comes first, so it is this enum's zero default value.
        /// </summary>
        None,
        NewWindow,
        Close,
        ShowMessage,
        SelectWelcome,
        SelectRingGames,
        SelectSitNGos,
        SelectCeeloLobby,
        SelectBlackJackLobby,
        SelectJackPotLobby,
        SelectTournaments,
        RedeemTournament,
        OpenTournament,
        OpenNamedUrl,
        WatchTable,

        OpenCasinoGame,

        LoginWithToken,

        LoginWithTokenFail
    }

    public interface IUriInterceptor : ICCFService, IDisposable
    {
        UriInterceptorCommand ProcessUri( Uri uri, object uiControl );
    }
}
