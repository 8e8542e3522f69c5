/*
 * Sort order, with Ascending as the zero default.
 */
namespace TORRILOR.Util.Collections
{
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
