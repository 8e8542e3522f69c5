/*
 * A TournamentFilter subtype that adds no behaviour, so it keeps the same inclusion rules and the
 * same fixed tournaments query; only its type differs.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

using TORRILOR;
using TORRILOR.Util;
using TORRILOR.Game;
using TORRILOR.Game.Common;
using TORRILOR.Lobby;
using TORRILOR.Lobby.Filters;
using TORRILOR.Localization;
using TORRILOR.Model;
using TORRILOR.Service;

namespace PokerClient.UI.Filters
{
    [Serializable]
    public class SitnGoTournamentFilter : TournamentFilter
    {
        public SitnGoTournamentFilter(string name, TranslatedText text, Object val)
            : base(name, text, val)
        {
        }
    }
}
