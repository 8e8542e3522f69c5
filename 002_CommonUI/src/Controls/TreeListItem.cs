/*
 * Row container for a TreeList that carries its TreeNode and turns keys into tree navigation.
 * Right expands a node or moves to its first child. Left collapses it or moves to its parent. Add
 * and Subtract expand or collapse it. Focus moves to the target node's row container. If that
 * container has not been generated yet, the node is parked in the tree's PendingFocusNode and the
 * tree focuses it once generation finishes.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonUI.Controls
{
public class TreeListItem : ListViewItem, INotifyPropertyChanged
{
    public TreeListItem()
    {
    }

    TreeNode _node;

    public TreeNode Node
    {
        get { return _node; }
        internal set
        {
            _node = value;
            OnPropertyChanged("Node");
        }
    }


    protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
    {
        if (Node != null)
            switch (e.Key)
            {
                case Key.Right:
                    {
                        e.Handled = true;
                        // The first Right only expands the node and keeps focus on it. A second
                        // Right on an expanded node steps into its first child, if there is one.
                        if (!Node.IsExpanded)
                        {
                            Node.IsExpanded = true;
                            ChangeFocus(Node);
                        }
                        else
                        {
                            if (Node.Children.Count > 0)
                                ChangeFocus(Node.Children[0]);
                        }
                
            }
                    break;
                case Key.Left:
                     {
                         e.Handled = true;
                         // Collapses only when the node is both expanded and expandable. Any other
                         // Left moves focus up to the parent.
                         if (Node.IsExpanded && Node.IsExpandable)
                         {
                             Node.IsExpanded = false;
                             ChangeFocus(Node);
                         }
                         else
                         {
                             ChangeFocus(Node.Parent);
                         }
                     }
                     break;
                case Key.Subtract:
                     {
                         e.Handled = true;
                         Node.IsExpanded = false;
                         ChangeFocus(Node);
                     }
                     break;
                case Key.Add:
                     {
                         e.Handled = true;
                         Node.IsExpanded = true;
                         ChangeFocus(Node);
                     }
                     break;
            }

        // Keys not handled above, such as Up and Down, fall through to the ListViewItem handling.
        if (!e.Handled)
            base.OnKeyDown(e);
    }

    void ChangeFocus(TreeNode node)
    {
        
        TreeList tree = node.Tree;
        if (tree != null)
        {
            // Rows inserted by an expand may not have containers yet, in which case this returns
            // null.
            var listviewitem = tree.ItemContainerGenerator.ContainerFromItem(node) as TreeListItem;
            if (listviewitem != null)
            {
                listviewitem.Focus();
            }
            else
            {
                // Deferred focus: the tree focuses this node when its ItemContainerGenerator
                // reports ContainersGenerated.
                tree.PendingFocusNode = node;
            }
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(string name)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(name));
    }
    
}
}
