namespace TORRILOR.Game.Common
{
    using System.Windows;
    using System.Windows.Resources;
    using TORRILOR.Service;
    using TORRILOR.Util;

    /// <summary>
    /// Provides a service for resolving avatar indicies into URIs.
    /// </summary>
    public class AvatarManager : BaseTORRILORService<AvatarManager>
    {
        public AvatarManager() :
            base(false)
        {
        }

        /// <summary>
        /// Resolves an avatarID to the path of the appropriate avatar
        /// image.
        /// </summary>
        /// <param name="avatarID">Avatar index.</param>
        /// <returns>Avatar image path.</returns>
        public string Get(int avatarID)
        {
            // Zero or negative IDs get a random avatar in the range 1 to 20, so the same player
            // may show a different image on each call.
            if (avatarID <= 0)
                avatarID = RandomUtil.Next(20) + 1;
            return WebViewUtil.GetPlayerAvatarUrl(avatarID).ResolvedUri.OriginalString;
        }
    }
}
