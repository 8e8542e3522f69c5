/*
 * Holds the bindable state of one table seat: its content, selection flag, seat number and
 * visibility. Each setter stores a new value and raises PropertyChanged with the property's name
 * only when the value differs, so setting the current value again sends no notification.
 */
using System;
using System.ComponentModel;
using System.Windows;


namespace PokerClient.UI.Dialogs.Content.Options
{
  public class TableSeat : INotifyPropertyChanged
  {
    #region Private fields

    private object m_Content;
    private bool m_IsSelected;
    private int m_SeatNo;
    private Visibility m_Visibility;

    #endregion

    #region Constructors & Destructors

    public TableSeat()
    {
      m_Content = null;
      m_IsSelected = false;
      m_SeatNo = 0;
      m_Visibility = Visibility.Visible;
    }
    /// <summary>
    /// Chains to the parameterless constructor, then overwrites its defaults; fields are set
    /// directly, so construction raises no PropertyChanged.
    /// </summary>
    public TableSeat(object content, bool isSelected, int seatNo, Visibility visibility)
      : this()
    {
      m_Content = content;
      m_IsSelected = isSelected;
      m_SeatNo = seatNo;
      m_Visibility = visibility;
    }

    #endregion

    #region INotifyPropertyChanged Implementation

    public event PropertyChangedEventHandler PropertyChanged;

    private void RaisePropertyChanged(string property)
    {
      // With no subscribers attached the event is null, so this check makes raising a no-op
      // instead of throwing.
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(property));
    }
    #endregion

    #region Public properties

    public object Content
    {
      get
      {
        return m_Content;
      }
      set
      {
        // object.Equals handles null on either side and uses the content's own Equals, so an equal
        // but distinct object is neither stored nor announced.
        if (!object.Equals(value, m_Content))
        {
          m_Content = value;
          RaisePropertyChanged("Content");
        }
      }
    }
    public bool IsSelected
    {
      get
      {
        return m_IsSelected;
      }
      set
      {
        if (value != m_IsSelected)
        {
          m_IsSelected = value;
          RaisePropertyChanged("IsSelected");
        }
      }
    }
    public int SeatNo
    {
      get
      {
        return m_SeatNo;
      }
      set
      {
        if (value != m_SeatNo)
        {
          m_SeatNo = value;
          RaisePropertyChanged("SeatNo");
        }
      }
    }
    public Visibility Visibility 
    {
      get
      {
        return m_Visibility;
      }
      set
      {
        if (value != m_Visibility)
        {
          m_Visibility = value;
          RaisePropertyChanged("Visibility");
        }
      }
    }

    #endregion

  }
}
