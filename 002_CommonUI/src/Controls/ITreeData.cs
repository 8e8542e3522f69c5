/*
 * Lets callers walk a tree of untyped objects one level at a time.
 */
using System.Collections;

namespace CommonUI.Controls
{
    public interface ITreeData
    {
        IEnumerable GetChildren(object parent);
        bool HasChildren(object parent);
    }
}
