using System.Collections.Generic;

namespace TORRILOR.Web
{
    /// <summary>
    /// List of the values that can be passed via the LaunchUrl command.
    /// </summary>
    public enum WebLinkValueNames
    {
        /// <summary>
        /// Unknown is zero, so an unset value reads as Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The skin, by a specific skin id number, to use for the page.
        /// </summary>
        SkinID = 1,
        /// <summary>
        /// Values are explicit; keep each number unchanged because the number identifies the value.
        /// </summary>
        SiteID = 2,
        UserSessionID = 3,
        Language = 4,
        Currency = 5,
        DeploymentApplicationName = 6,
        MachineID = 7,
        RemoteIP = 8,
        GameMode = 9,
        HandID = 10,
        StartHandID = 11,
        LastHandID = 12,

        UserGuid = 13,
        LoginName = 14,
        LoginPassword = 15,

        ExternalUserSessionID = 16,
        UserSecurityToken = 17, // Security Token (for external providers)

        SIAaccountHash = 18,
        ZaltatraAccountHash = 19,
        BrileLiaAccountHash = 20,
    }
}
