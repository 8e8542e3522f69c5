/*
 * Zone header for a ring-game table, built from a RingGameHeader. It admits anonymous users and
 * titles itself as the game title followed by the localized table word.
 */
using TORRILOR.Model;
using TORRILOR.Model.ORM;
using TORRILOR.Localization;

namespace TORRILOR.Game.Poker.Headers
{
    public class RingGameTableHeader : ZoneHeader, IORMDelegateIDToParent
    {
        public RingGameTableHeader(RingGameHeader details)
            : base(details)
        { }

        public override string Title
        {
            get { return string.Format("{0} {1}", GameHeader.Title, Translations.RingGameHeader_Title_Table); }
        }

        public override bool AllowAnonymousUsers
        {
            get { return true; }
        }
    }
}
