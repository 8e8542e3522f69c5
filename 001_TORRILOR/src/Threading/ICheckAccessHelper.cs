/*
 * Reports a yes-or-no access check against a given target object.
 */
namespace TORRILOR.Threading
{
    public interface ICheckAccessHelper
    {
        bool CheckAccess( object target );
    }
}
