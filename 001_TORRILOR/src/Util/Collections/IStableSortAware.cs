namespace TORRILOR.Util.Collections
{
    /// <summary>
    /// Marks a comparer whose ties must keep the current order of the items: BindableList sorts
    /// with a stable sort when given such a comparer, so equal items do not swap places between
    /// two sorts.
    /// </summary>
    public interface IStableSortAware
    {
    }
}
