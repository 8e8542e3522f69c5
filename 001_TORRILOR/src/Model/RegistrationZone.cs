namespace TORRILOR.Model
{
    using TORRILOR.Game;
    using TORRILOR.Game.Common;
    using TORRILOR.Model.ORM;
    using TORRILOR.Service;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;

    /// <summary>
    /// A special Zone used for registration purposes
    /// </summary>
    public sealed class RegistrationZone : Zone
    {
        /// <summary>
        /// Ctor - Creates a RegistrationZone that is persistent an offline
        /// </summary>
        public RegistrationZone()
            : base(false, true, false)
        {
            // Allow this zone to stay active until it is explicitly deactivated.
            this.CloseMode = ZoneCloseMode.Explicit;
        }

        /// <summary>
        /// Overriden to prevent errant devs from passing anything other than a RegistrationZoneHeader object
        /// into the object
        /// </summary>
        public override void Initialize(ZoneHeader zoneHeader, GameBase game, GameController controller)
        {
            // This asserts the header is a RegistrationZoneHeader before base initialisation uses
            // it.
            DebugUtil.AssertType<RegistrationZoneHeader>(zoneHeader);
            base.Initialize(zoneHeader, game, controller);
        }
    }
}
