/*
 * Raises a static event when no keyboard or mouse-button input arrives within a skin-configured
 * number of minutes. Start creates a dispatcher timer and hooks the input manager's pre-process
 * stage; each qualifying input restarts the timer. A tick disables the timer and fires the event,
 * and Stop unhooks input and disables the timer.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using TORRILOR.Skinning;
using TORRILOR.Util;

namespace PokerClient.Util
{
  public class UserInactivityHelper
  {
    public static int InactivityTimeoutMin
    {
      get
      {
        // The numeric skin value takes priority; a 0 falls back to parsing the UserTimeout string,
        // and a failed parse leaves 0, which disables the feature.
        var n = Skin.Current.GetValue<int>("UserTimeout", 0);
        if (n == 0) Int32.TryParse(Skin.Current.UserTimeout, out n);

        return n;
      }
    }

    private static bool CheckUserTimeout
    {
      get { return InactivityTimeoutMin > 0; }
    }

    private static DispatcherTimer _activityTimer;

    public delegate void InactivityDelegate();

    public static event InactivityDelegate InactivityEvent;

	public static void Start()
	{
	  if (!CheckUserTimeout) return;

	  _activityTimer = new DispatcherTimer
	  {
		Interval = TimeSpan.FromMinutes(InactivityTimeoutMin),
		IsEnabled = true
	  };
	  _activityTimer.Tick += OnInactivity;

	  InputManager.Current.PreProcessInput += OnActivity;
	}

    private static void OnActivity(object sender, PreProcessInputEventArgs e)
    {
	  try
	  {
		var inputEventArgs = e?.StagingItem?.Input;
	    // Mouse input with every button released, such as plain movement, is ignored; keyboard
	    // input always counts.
	    if (!(inputEventArgs is MouseEventArgs || inputEventArgs is KeyboardEventArgs)) return;
	    if (e.StagingItem.Input is MouseEventArgs mouseArgs)
		  if (mouseArgs.LeftButton == MouseButtonState.Released &&
				mouseArgs.RightButton == MouseButtonState.Released &&
				mouseArgs.MiddleButton == MouseButtonState.Released &&
				mouseArgs.XButton1 == MouseButtonState.Released &&
				mouseArgs.XButton2 == MouseButtonState.Released)
			return;

		// Stopping and then starting restarts the countdown from the full interval.
		_activityTimer.Stop();
		_activityTimer.Start();
	  }
	  catch (Exception ex)
	  {
		_activityTimer.IsEnabled = false;
		Log.Error(ex);
	  }
	}

    private static void OnInactivity(object sender, EventArgs e)
    {
	  // Disabling the timer means one idle period fires the event once, until input restarts the
	  // timer.
	  _activityTimer.IsEnabled = false;
	  InactivityEvent?.Invoke();
	}

    public static void Stop()
    {
      try
      {
        InputManager.Current.PreProcessInput -= OnActivity;
        if (_activityTimer != null) _activityTimer.IsEnabled = false;
      }
      // ReSharper disable once EmptyGeneralCatchClause
      catch { }
    }
  }
}
