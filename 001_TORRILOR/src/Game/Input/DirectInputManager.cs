/*
 * Declares a service type with no members beyond a constructor that passes false to
 * BaseTORRILORService.
 */
namespace TORRILOR.Game.Input
{
    using TORRILOR.Service;
    using TORRILOR.Util;
    using TORRILOR.Util.Collections;

    public class DirectInputManager : BaseTORRILORService<DirectInputManager>
    {
        public DirectInputManager()
            : base(false)
        {
        }
    }
}
