/*
 * Describes a column comparer that links to a Next comparer, forming a chain.
 */
using System.Collections;

using CommonUI.Controls;

namespace CommonUI.Util
{
    public interface IDataGridViewCustomComparer : IComparer
    {
        DataGridViewColumn Column { get; set; }
        IDataGridViewCustomComparer Next { get; set; }

        void CreateNext();
        void EndBuild();
    }
}
