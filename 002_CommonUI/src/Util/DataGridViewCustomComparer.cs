namespace CommonUI.Util
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.ComponentModel;
  using System.Windows;
  using CommonUI.Controls;
  using TORRILOR.Util;
  using System.Diagnostics;

  /// <summary>
  /// Custom Comparer for all data grids
  /// </summary>
  /// 
  public abstract class DataGridViewCustomComparer<T> : IComparer<T>, System.Collections.IComparer, IDataGridViewCustomComparer where T : class
  {
    #region Fields
    /// <summary>
    /// The column is read from the UI thread only; comparisons use the copied fields below.
    /// </summary>
    private DataGridViewColumn m_Column;
    private IDataGridViewCustomComparer m_Next;
    // SortDirection and SortPropertyName properties of DataGridViewColumn may get accessed from DP Comparision
    // threads. This is not thread safe. These two variables are for thread safe access
    private string m_ThreadSafeSortPropertyName;
    private ListSortDirection m_ThreadSafeSortDirection;
    #endregion

    #region IDataGridViewCustomComparer implementations
    /// <summary>
    /// A custom comparer's associated column object.
    /// </summary>
    public DataGridViewColumn Column
    {
      get
      {
        return m_Column;
      }
      set
      {
        m_Column = value;
        if (m_Column != null)
        {
          // Values are copied when the column is assigned; only direction is tracked afterwards,
          // so a later change of the property name is not seen.
          m_ThreadSafeSortDirection = m_Column.SortDirection;
          m_ThreadSafeSortPropertyName = m_Column.SortPropertyName;
          // Assigning a column again adds another subscription and leaves the previous column
          // subscribed.
          m_Column.SortDirectionChanged += OnColumn_SortDirectionChanged;
        }
      }
    }

    public ListSortDirection ThreadSafeSortDirection
    {
      get
      {
        return m_ThreadSafeSortDirection;
      }
    }

    public string ThreadSafeSortPropertyName
    {
      get
      {
        return m_ThreadSafeSortPropertyName;
      }
    }

    private void OnColumn_SortDirectionChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // With no column the cached direction falls back to Descending.
      m_ThreadSafeSortDirection = m_Column != null ? m_Column.SortDirection : ListSortDirection.Descending;
    }

    /// <summary>
    /// A custom comparer may have another comparer associated with it, 
    /// to compare more properties, i.e. prefix (default to null).
    /// The starting comparer will loop the comparing process through
    /// all of its succeedings until either the custom compare function returns 0
    /// or until the last linked comparer returns 0
    /// </summary>
    public IDataGridViewCustomComparer Next
    {
      get
      {
        return m_Next;
      }
      set
      {
        m_Next = value;
      }
    }

    /// <summary>
    /// The non-generic entry point; objects that are not T compare as less than everything.
    /// </summary>
    public int Compare(object x, object y)
    {
      T xx = x as T;
      T yy = y as T;

      // Reference equality short-circuits to 0 before any chained compare runs.
      if (x != null && y != null && x == y)
      {
        return 0;
      }

      // return -1 to enforce a stable sort
      if (xx == null || yy == null)
      {
        // Returns -1 whichever side is null, so Compare(a, b) and Compare(b, a) can both be -1.
        return -1;
      }

      IDataGridViewCustomComparer comparer = this;
      bool bComplete = false;
      int compareResult = 0;
      // Each comparer in the chain runs in order until one returns non-zero or sets complete; a
      // result of 0 from the last one means equal.
      while (comparer != null && !bComplete)
      {
        // Comparers of this generic type run CompareInternal directly, so they can stop the chain
        // early through complete.
        if (comparer is DataGridViewCustomComparer<T>)
        {
          compareResult = ((DataGridViewCustomComparer<T>)comparer).CompareInternal(xx, yy, out bComplete);
        }
        else
        {
          compareResult = comparer.Compare(xx, yy);
        }
        if (bComplete || compareResult != 0)
        {
          return compareResult;
        }

        // recursively comparing all the related comparers 
        comparer = comparer.Next;
      }

      return compareResult;
    }

    /// <summary>
    /// Create the Next Comparer of the same type.
    /// </summary>
    public virtual void CreateNext()
    {
      // The next comparer needs a public parameterless constructor; otherwise Activator throws.
      m_Next = Activator.CreateInstance(GetType()) as IDataGridViewCustomComparer;
    }

    /// <summary>
    /// End the build of the comparison chain. 
    /// Immediate implementation can store the chain and conduct a sort if desired.
    /// This will now call the first comparer's EndBuild in the DataGridViewCustomComparerFactory.EndBuild method.
    /// </summary>
    public virtual void EndBuild()
    {
    }
    #endregion

    #region IComparer<T> implementations
    int IComparer<T>.Compare(T x, T y)
    {
      // Unlike the non-generic path, a null here counts as equal and is only traced.
      if (x == null || y == null)
      {
        Trace.Write("either x or y is null in compare(x,y)");
        return 0;
      }

      IDataGridViewCustomComparer comparer = this;
      bool bComplete = false;
      int compareResult = 0;
      while (comparer != null && !bComplete)
      {
        if (comparer is DataGridViewCustomComparer<T>)
        {
          compareResult = ((DataGridViewCustomComparer<T>)comparer).CompareInternal(x, y, out bComplete);
        }
        else
        {
          compareResult = comparer.Compare(x, y);
        }
        if (bComplete || compareResult != 0)
        {
          return compareResult;
        }

        // recursively comparing all the related comparers 
        comparer = comparer.Next;
      }

      return compareResult;
    }
    #endregion

    /// <summary>
    /// Main custom compare logic.
    /// When complete is set to true the comparison chain will set immediate return with the compareResult
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="complete"></param>
    /// <returns></returns>
    protected abstract int CompareInternal(T x, T y, out bool complete);
  }
}
