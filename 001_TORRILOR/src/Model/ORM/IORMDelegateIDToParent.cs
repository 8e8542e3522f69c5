namespace TORRILOR.Model.ORM
{
    /// <summary>
    /// Marks an ORM object that has no server id of its own: queries about it use the id of its
    /// nearest parent that has one.
    /// </summary>
    public interface IORMDelegateIDToParent
    {
    }
}
