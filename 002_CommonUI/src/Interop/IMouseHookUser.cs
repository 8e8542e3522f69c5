/*
 * Lets an object receive each mouse hook callback with the cursor position.
 */
using System.Drawing;

namespace CommonUI.Interop
{
    public interface IMouseHookUser
    {
        bool SystemMouseHookProc(int code, int mainParameter, int additionalParameter, Point point, int extraInfo);
    }
}
