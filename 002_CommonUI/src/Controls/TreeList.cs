using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;


namespace CommonUI.Controls
{
///<summary>
/// Provides a display and editing interface for hierarchical data in a tree format.
///</summary>
///<seealso cref="ListView"/>
public class TreeList : ListView
{
    ///<summary>
    /// Basic type constructor. Constructs an initially empty TreeList.
    ///</summary>
    public TreeList()
    {
        // Rows is the flat list of visible rows. Each expansion splices a node's child rows in
        // directly after the node's own row.
        Rows = new ObservableCollectionAdv<TreeNode>();
        // The hidden root has a null Tag, so GetChildren(object) maps it to DataRoot. It is never
        // placed in Rows, so Rows.IndexOf(_root) is -1 and its children insert at row 0.
        _root = new TreeNode(this, null);
        _root.IsExpanded = true;
        ItemsSource = Rows;

        // Focus requested for a row whose container does not exist yet is applied here, once
        // generation finishes.
        ItemContainerGenerator.StatusChanged += ItemContainerGeneratorStatusChanged;
        
        DataRoot = new TreeListNode();
    }

    /// <summary>
    /// While false, GetChildren(TreeNode) returns null, so expanding creates no children. Only
    /// Refresh sets it.
    /// </summary>
    internal bool m_Initialized = false;

    ///<summary>
    /// This is the root of the tree data structure, the object all user-defined
    /// tree data is stored beneath.</summary>
    internal TreeListNode DataRoot { get; private set; }

    /// <summary>
    /// This list represent all rows and their current order as they should appear on screen.
    /// </summary>
    internal ObservableCollectionAdv<TreeNode> Rows { get; private set; }

    #region helpers
    private TreeNode _root;
    #region public properties


    /// <summary>
    /// Contains the root item.
    /// </summary>
    internal TreeNode Root { get { return _root; } }

    /// <summary>
    /// Contains the top-level nodes in the tree.
    /// </summary>
    public ReadOnlyCollection<TreeNode> Nodes { get { return Root.Nodes; } }

    /// <summary>
    /// Set when a focus move targets a row that has no container yet. Cleared after one attempt.
    /// </summary>
    internal TreeNode PendingFocusNode { get; set; }

    /// <summary>
    /// Contains the currently selected nodes in the tree.
    /// </summary>
    public ICollection<TreeNode> SelectedNodes
    {
        get
        {
            // A copy, so later selection changes do not alter the returned collection.
            TreeNode[] selected = new TreeNode[SelectedItems.Count];
            SelectedItems.CopyTo(selected, 0);
            return selected;
        }
    }

    /// <summary>
    /// Contains the first selected item.
    /// </summary>
    public TreeNode SelectedNode
    {
        get
        {
            // Returns null when nothing is selected.
            if (SelectedItems.Count > 0)
            {
                var selected = SelectedItems[0];
                return selected as TreeNode;
            }
            return null;
        }
    }

    #endregion
    #endregion

    //////////////////////////////////////////////////////////////////////////
    // Public API

    ///<summary>
    /// Adds one branch of nested nodes to the tree. If the path already exists,
    /// uses the existing intermediate nodes.
    ///</summary>
    ///<param name="treePath">A string representing the path, identifying the objects,
    /// and displaying them in the tree. It consists of path elements separated by
    /// "/", and each path element becomes the display name of its node.
    /// <para></para>
    /// For example, "ActionGraph/STATES/Ready/Entry". As with all trees, two
    /// branches that have a common root share the intermediate nodes.
    /// </param>
    /// <param name="userData">This is the object that is specific to the path
    /// currently being added to the tree. Only the final element of the path
    /// keeps it as its UserData.</param>
    public void Add(string treePath, object userData)
    {
        // A path element that already exists under its parent is reused, matched by DisplayName. A
        // repeated path therefore adds nothing, and its userData is not stored.
        TreeListNode node = DataRoot;

        // create the asset tree
        // try to find an existing tree
        string[] keyList = treePath.Split('/');

        for (int i = 0; i < keyList.Length; i++)
        {
            // A null from AddChildren stops the rest of the path from being added.
            if (node != null)
            {
                node = AddChildren(node, i, keyList, userData);
            }
        }
    }

    public void Clear()
    {
        // Until Refresh runs again, expanding nodes yields no children.
        m_Initialized = false;
        DataRoot.Children.Clear();
        _root.Children.Clear();
        Rows.Clear();
    }

    public void Refresh()
    {
        // Rebuilds only the top-level rows from DataRoot. Earlier expansion state is discarded.
        m_Initialized = true;
        _root.Children.Clear();
        Rows.Clear();
        CreateChildrenNodes(_root);
    }

    //////////////////////////////////////////////////////////////////////////
    // Internal Helper Functions

    private TreeListNode AddChildren( TreeListNode parent, int level, string[] keyList, object asset)
    {
        // Any exception here is swallowed and reported as null, which ends Add for this path.
        try
        {
            foreach (var child in parent.Children)
            {
                if (child.DisplayName == keyList[level])
                {
                    return child;
                }
            }
            // did not find a matching branch, will add a new one
            TreeListNode newNode = new TreeListNode(level, keyList, keyList[level], asset);
            // A node that gains a child loses its UserData, so only leaves keep it.
            parent.Children.Add(newNode);
            parent.UserData = null;
            return newNode;
        }
        catch { }
        return null;
    }

    public System.Collections.IEnumerable GetChildren(object parent)
    {
        if (parent == null)
            parent = DataRoot;
        TreeListNode nodeParent = parent as TreeListNode;
        return nodeParent.Children;
    }

    public bool HasChildren(object parent)
    {
        // Decided from the node's Children or the path the node was created with. For "A/B/C", node "B"
        // (level 1) has 3 > 2, so true.
        if ( null == parent) 
            return false;
        TreeListNode node = parent as TreeListNode;
        return node.Children.Count > 0 || node.KeyList.Length > node.Level + 1;
    }

    private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
    {
        if (ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated
            && PendingFocusNode != null)
        {
            var listviewitem = ItemContainerGenerator.ContainerFromItem(PendingFocusNode) as TreeListItem;
            if (listviewitem != null)
                listviewitem.Focus();

            // Cleared even when no container is found, so the focus request is not retried.
            PendingFocusNode = null;
        }
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
        return new TreeListItem();
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        return item is TreeListItem;
    }

    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        var lviElement = element as TreeListItem;
        var itemAsNode = item as TreeNode;

        if (lviElement != null && itemAsNode != null)
        {
            // The content becomes the Tag (the TreeListNode), while Node keeps the row's TreeNode.
            lviElement.Node = item as TreeNode;
            //base method will assign tag to content
            base.PrepareContainerForItemOverride(element, itemAsNode.Tag);
        }
    }

    internal void SetIsExpanded(TreeNode node, bool value)
    {
        if (value)
        {
            // The first expansion builds child TreeNodes. Later ones reuse them and only restore
            // their rows.
            if (!node.IsExpandedOnce)
            {
                node.IsExpandedOnce = true;
                node.AssignIsExpanded(value);
                CreateChildrenNodes(node);
            }
            else
            {
                node.AssignIsExpanded(value);
                CreateChildrenRows(node);
            }
        }
        else
        {
            // Rows are removed before the flag changes, so VisibleChildrenCount is read in the
            // expanded state.
            DropChildrenRows(node, false);
            node.AssignIsExpanded(value);
        }
    }

    internal void CreateChildrenNodes(TreeNode node)
    {
        var children = GetChildren(node);

        if (children != null)
        {
            // For _root this is -1, giving insert position 0.
            int index = Rows.IndexOf(node);
            node.ChildrenSource = children as INotifyCollectionChanged;

            foreach (object tag in children)
            {
                var child = new TreeNode(this, tag);
                child.HasChildren = HasChildren(child);
                node.Children.Add(child);
            }

            var nodesToInsert = new List<TreeNode>(node.Children);
            // Only direct children are inserted. New children start collapsed.
            Rows.InsertRange(index + 1, nodesToInsert.ToArray());           
        }
    }

    private void CreateChildrenRows(TreeNode node)
    {
        var index = Rows.IndexOf(node);
        if (index >= 0 || node == _root)
        {
            // AllVisibleChildren also restores rows of descendants that are still expanded.
            var nodesToInsert = new List<TreeNode>(node.AllVisibleChildren);
            var rowIndex = index + 1;
            TreeNode[] toInsert = nodesToInsert.ToArray();
            Rows.InsertRange(rowIndex, toInsert);
        }
    }

    internal void DropChildrenRows(TreeNode node, bool removeParent)
    {
        var parentIndex = Rows.IndexOf(node);
        if (parentIndex >= 0 || node == _root)
        {
            // children rows are contiguous to parent, always
            int count = node.VisibleChildrenCount;
            // With removeParent the range starts at the node's own row. Otherwise it starts just
            // below it.
            if (removeParent)
                count += 1;
            else
                parentIndex += 1;

            Rows.RemoveRange(parentIndex, count);
        }
    }

    private IEnumerable GetChildren(TreeNode parent)
    {
        if (m_Initialized)
            return GetChildren(parent.Tag);
        return null;
    }

    private bool HasChildren(TreeNode parent)
    {
        // The root always reports children, even before initialization.
        if (parent == Root) return true;
        return m_Initialized && HasChildren(parent.Tag);
    }

    internal void InsertNewNode(TreeNode parent, object tag, int rowIndex, int index)
    {
        TreeNode newNode = new TreeNode(this, tag);
        if (index >= 0 && index < parent.Children.Count)
        {
            parent.Children.Insert(index, newNode);
        }
        else
        {
            index = parent.Children.Count;
            parent.Children.Add(newNode);
        }
        
        // The row follows the previous sibling and its visible descendant rows. No row is added
        // under a collapsed or hidden parent. An out-of-range index appends the node as the last child.
        if (!parent.IsExpanded || (parent != _root && Rows.IndexOf(parent) < 0))
            return;
        int row = rowIndex + 1;
        if (index > 0)
        {
            TreeNode previous = parent.Children[index - 1];
            row = Rows.IndexOf(previous) + 1 + (previous.IsExpanded ? previous.VisibleChildrenCount : 0);
        }
        Rows.Insert(row, newNode);        
    }

}
}
