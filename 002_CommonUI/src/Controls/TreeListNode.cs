/*
 * Node of the data tree that TreeList builds from "/"-separated paths. KeyList is the whole split
 * path, Level is this node's index in it, and DisplayName is the element at that index.
 */
using System.Collections.ObjectModel;

namespace CommonUI.Controls
{
internal class TreeListNode
{
    public int Level { get; set; }

    public string[] KeyList { get; set; }

    public string DisplayName { get; set; }

    public object UserData { get; set; }

    /// <summary>
    /// Created once and exposed without a setter, so callers edit the children in place.
    /// </summary>
    private readonly ObservableCollection<TreeListNode> m_children = new ObservableCollection<TreeListNode>();

    public TreeListNode()
    {
    }

    public TreeListNode(int level, string[] keyList, string displayName, object userData)
    {
        Level = level;
        KeyList = keyList;
        DisplayName = displayName;
        UserData = userData;
    }

    public ObservableCollection<TreeListNode> Children
    {
        get { return m_children; }
    }
}
}
