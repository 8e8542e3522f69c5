namespace TORRILOR.Model
{
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;
    using TORRILOR.Model.ORM;

    /// <summary>
    /// The zone header class for the registration zone
    /// </summary>
    public sealed class RegistrationZoneHeader : ZoneHeader, IORMDelegateIDToParent
    {
        /// <summary>
        /// Implements IORMDelegateIDToParent - this method will simply return the zone's GameHeader,
        /// as the Zone API References the GameID.. and the ZoneHeaders have no references to their parents.
        /// </summary>
        public ORMBase ResolveIDToParent(System.Data.IDbTransaction tx)
        {
            // Zone headers hold no parent reference of their own, so the owning game header stands
            // in as the ORM parent.
            return this.GameHeader;
        }

        /// <summary>
        /// Ctor - passes the game's header along to the base class
        /// </summary>
        public RegistrationZoneHeader(GameHeader header)
            : base(header)
        {
            
        }

        /// <summary>
        /// Title accessor
        /// </summary>
        public override string Title
        {
            get
            {
                return "Registration Zone - " + GameHeader.Title;
            }
        }

        /// <summary>
        /// AllowAnonymousUsers accessor
        /// </summary>
        public override bool AllowAnonymousUsers
        {
            get
            {
                // Registration always requires a signed-in user.
                return false;
            }
        }
    }
}
