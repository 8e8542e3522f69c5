/*
 * Sorts RuntimeTranslation rows by the grid's current sort property: ID, IDNumber or Value. Any
 * other property name leaves rows equal. The result is negated for descending sorts.
 */
using System;
using System.ComponentModel;
using CommonUI.Util;
using TORRILOR.Localization;

namespace CommonUI.Debug
{
  public class RuntimeTranslationComparer : DataGridViewCustomComparer<RuntimeTranslation>
  {
    protected override int CompareInternal(RuntimeTranslation x, RuntimeTranslation y, out bool complete)
    {
      int compare = 0;

      complete = false;

      // With no sort column, every pair compares as equal.
      if (this.Column == null)
        return 0;

      // For example, a raw result of -1 becomes 1 when the sort is descending.
      int direction = this.ThreadSafeSortDirection == ListSortDirection.Ascending ? 1 : -1;

      switch (this.ThreadSafeSortPropertyName)
      {
        case "ID":
          compare = x.ID.CompareTo(y.ID);
          break;

        case "IDNumber":
          compare = x.IDNumber.CompareTo(y.IDNumber);
          break;

        case "Value":
          // A null row or null Value sorts before any non-null Value when ascending, and two nulls
          // are equal.
          if (x == null || x.Value == null)
          {
            if (y == null || y.Value == null)
              compare = 0;
            else
              compare = -1;
          }
          else if (y == null || y.Value == null)
            compare = 1;
          else
            compare = x.Value.CompareTo(y.Value);
          break;
      }
      return compare * direction;
    }
  }
}
