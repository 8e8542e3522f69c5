using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CommonUI.Controls
{
    /// <summary>
    /// One row of a <see cref="TreeList"/>: the data object (Tag), its place in the tree and its
    /// expansion state.
    /// </summary>
    public class TreeNode : INotifyPropertyChanged
    {
        private readonly TreeList m_Tree;
        private readonly object m_Tag;
        private readonly NodeCollection m_Children;
        private readonly ReadOnlyCollection<TreeNode> m_Nodes;
        private TreeNode m_Parent;
        private bool m_IsExpanded;
        private bool m_HasChildren;
        private INotifyCollectionChanged m_ChildrenSource;

        /// <summary>A node of the tree over the data object.</summary>
        public TreeNode(TreeList tree, object tag)
        {
            m_Tree = tree;
            m_Tag = tag;
            m_Children = new NodeCollection(this);
            m_Nodes = new ReadOnlyCollection<TreeNode>(m_Children);
        }

        /// <summary>Raised when IsExpanded or HasChildren changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The data object shown by the row.</summary>
        public object Tag { get { return m_Tag; } }

        /// <summary>The tree the node belongs to.</summary>
        public TreeList Tree { get { return m_Tree; } }

        /// <summary>The parent node (the hidden root for top-level nodes).</summary>
        public TreeNode Parent { get { return m_Parent; } }

        /// <summary>The child nodes, read-only.</summary>
        public ReadOnlyCollection<TreeNode> Nodes { get { return m_Nodes; } }

        internal Collection<TreeNode> Children { get { return m_Children; } }

        internal bool IsExpandedOnce { get; set; }

        /// <summary>The depth below the top level (0 for top-level nodes).</summary>
        public int Level { get { return m_Parent == null || m_Parent.m_Parent == null ? 0 : m_Parent.Level + 1; } }

        /// <summary>True when the data object has children to show.</summary>
        public bool HasChildren
        {
            get { return m_HasChildren; }
            internal set { m_HasChildren = value; OnPropertyChanged("HasChildren"); OnPropertyChanged("IsExpandable"); }
        }

        /// <summary>True when expanding shows rows (the node has, or may have, children).</summary>
        public bool IsExpandable
        {
            get { return (m_HasChildren && !IsExpandedOnce) || m_Children.Count > 0; }
        }

        /// <summary>Expands or collapses the node, inserting or dropping its rows in the tree.</summary>
        public bool IsExpanded
        {
            get { return m_IsExpanded; }
            set
            {
                if (value != m_IsExpanded)
                {
                    m_Tree.SetIsExpanded(this, value);
                }
            }
        }

        internal void AssignIsExpanded(bool value)
        {
            m_IsExpanded = value;
            OnPropertyChanged("IsExpanded");
            OnPropertyChanged("IsExpandable");
        }

        /// <summary>True when every ancestor up to the root is expanded.</summary>
        internal bool IsVisible
        {
            get
            {
                for (TreeNode node = m_Parent; node != null; node = node.m_Parent)
                {
                    if (!node.m_IsExpanded)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>The rows below this node while it is expanded, in display order.</summary>
        internal IEnumerable<TreeNode> AllVisibleChildren
        {
            get
            {
                if (!m_IsExpanded)
                {
                    yield break;
                }
                foreach (TreeNode child in m_Children)
                {
                    yield return child;
                    foreach (TreeNode grandChild in child.AllVisibleChildren)
                    {
                        yield return grandChild;
                    }
                }
            }
        }

        /// <summary>The number of rows below this node while it is expanded.</summary>
        internal int VisibleChildrenCount
        {
            get
            {
                int count = 0;
                foreach (TreeNode child in AllVisibleChildren)
                {
                    count++;
                }
                return count;
            }
        }

        /// <summary>The data's child collection; its additions and removals update the rows.</summary>
        internal INotifyCollectionChanged ChildrenSource
        {
            get { return m_ChildrenSource; }
            set
            {
                if (m_ChildrenSource != null)
                {
                    m_ChildrenSource.CollectionChanged -= OnChildrenChanged;
                }
                m_ChildrenSource = value;
                if (m_ChildrenSource != null)
                {
                    m_ChildrenSource.CollectionChanged += OnChildrenChanged;
                }
            }
        }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null && m_IsExpanded && IsVisible)
                    {
                        int index = e.NewStartingIndex;
                        int rowIndex = m_Tree.Rows.IndexOf(this);
                        foreach (object tag in e.NewItems)
                        {
                            m_Tree.InsertNewNode(this, tag, rowIndex, index);
                            if (index >= 0)
                            {
                                index++;
                            }
                        }
                    }
                    else if (e.NewItems != null)
                    {
                        IsExpandedOnce = false;
                        m_Children.Clear();
                        HasChildren = true;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                    {
                        foreach (object tag in e.OldItems)
                        {
                            TreeNode child = FindChild(tag);
                            if (child != null)
                            {
                                if (m_IsExpanded && IsVisible)
                                {
                                    m_Tree.DropChildrenRows(child, true);
                                }
                                m_Children.Remove(child);
                            }
                        }
                    }
                    break;
                default:
                    if (m_IsExpanded && IsVisible)
                    {
                        m_Tree.DropChildrenRows(this, false);
                    }
                    m_Children.Clear();
                    IsExpandedOnce = false;
                    if (m_IsExpanded)
                    {
                        m_IsExpanded = false;
                        IsExpanded = true;
                    }
                    break;
            }
        }

        private TreeNode FindChild(object tag)
        {
            foreach (TreeNode child in m_Children)
            {
                if (Equals(child.m_Tag, tag))
                {
                    return child;
                }
            }
            return null;
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The child list; it sets and clears each child's Parent.
        /// </summary>
        private class NodeCollection : Collection<TreeNode>
        {
            private readonly TreeNode m_Owner;

            public NodeCollection(TreeNode owner)
            {
                m_Owner = owner;
            }

            protected override void InsertItem(int index, TreeNode item)
            {
                item.m_Parent = m_Owner;
                base.InsertItem(index, item);
            }

            protected override void RemoveItem(int index)
            {
                this[index].m_Parent = null;
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                foreach (TreeNode item in this)
                {
                    item.m_Parent = null;
                }
                base.ClearItems();
            }
        }
    }
}
