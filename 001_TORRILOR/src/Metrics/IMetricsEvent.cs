/*
 * Declares a metrics event whose only member is its source string.
 */
namespace TORRILOR.Metrics
{
    public interface IMetricsEvent
    {
        string Source { get; }
    }
}
