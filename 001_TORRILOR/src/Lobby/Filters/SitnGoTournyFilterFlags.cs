/*
 * Tournament filter choices with explicit codes zero to five; All is zero, the default value.
 */
namespace TORRILOR.Lobby.Filters {
    using TORRILOR.Lobby.Controllers;
    using TORRILOR.Model;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;

    public enum SitnGoTournyFilterFlags {
        All=0,
        OneTable = 1,
        MultiTable = 2,
        HeadsUp = 3,
        Satellite = 4,
        Gold = 5
    }


}
