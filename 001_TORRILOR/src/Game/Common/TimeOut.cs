/*
 * Counts down a player's time bank. Value is the full allowance and Remaining is what is left;
 * Update lowers it and Reset restores it. Each change to Remaining is clamped to the range from
 * zero to Value and stores the previous amount in LastRemaining. It then recomputes the Normal,
 * Warning or Critical band from two thresholds in seconds and raises change notifications for the
 * derived properties.
 */
using System;

using TORRILOR.Util;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Manages a time bank for a player
	/// </summary>
	public class TimeOut : BindableObject
	{
		private const int BAND_NORMAL_THRESHOLD_SECS = 20;
		private const int BAND_WARNING_THRESHOLD_SECS = 10;

		private static readonly BindableObjectProperty s_ValueProperty = BindableObjectProperty.Create("Value");
		private static readonly BindableObjectProperty s_RemainingProperty = BindableObjectProperty.Create("Remaining");
		private static readonly BindableObjectProperty s_PercentRemainingProperty = BindableObjectProperty.Create("PercentRemaining");
		private static readonly BindableObjectProperty s_RemainingSecondsProperty = BindableObjectProperty.Create("RemainingSeconds");
		private static readonly BindableObjectProperty s_IsExpiredProperty = BindableObjectProperty.Create("IsExpired");
		private static readonly BindableObjectProperty s_IsActiveProperty = BindableObjectProperty.Create("IsActive");
		private static readonly BindableObjectProperty s_LastRemainingProperty = BindableObjectProperty.Create("LastRemaining");
		private static readonly BindableObjectProperty s_BandProperty = BindableObjectProperty.Create("Band");

		private TimeSpan m_Value;
		private TimeSpan m_Remaining;
		private TimeSpan m_LastRemaining;
		private TimeOutBand m_CurrentBand;

		private int m_NormalTreshold;
		private int m_WarningTreshold;

		public TimeOut()
			: this(TimeSpan.Zero)
		{
			m_NormalTreshold = BAND_NORMAL_THRESHOLD_SECS;
			m_WarningTreshold = BAND_WARNING_THRESHOLD_SECS;

		}

		public TimeOut(TimeSpan span)
		{
			m_Value = span;
			m_Remaining = span;
			m_LastRemaining = span;
			// The band starts as Normal whatever the span and is recomputed only when Remaining
			// changes.
			m_CurrentBand = TimeOutBand.Normal;
			m_NormalTreshold = BAND_NORMAL_THRESHOLD_SECS;
			m_WarningTreshold = BAND_WARNING_THRESHOLD_SECS;
		}

		public TimeOut(TimeSpan span, int normalTreshold, int warningTreshold)
		{
			m_Value = span;
			m_Remaining = span;
			m_LastRemaining = span;
			m_CurrentBand = TimeOutBand.Normal;
			m_NormalTreshold = normalTreshold;
			m_WarningTreshold = warningTreshold;
		}


		public bool IsExpired
		{
			// Remaining is clamped at zero, so this is true exactly when no time is left,
			// including for a TimeOut built with a zero span.
			get { return (Remaining.TotalSeconds <= 0); }
		}

		public bool IsActive
		{
			get { return !IsExpired; }
		}

		public TimeSpan Value
		{
			get
			{
				return m_Value;
			}

			set
			{
				if (m_Value != value)
				{
					// Value is stored before Remaining so that the clamp in Remaining's setter
					// uses the new ceiling; setting Value also refills the bank.
					m_Value = value;
					Remaining = value;

					RaisePropertyChanged(s_ValueProperty);
				}
			}
		}

		public TimeSpan Remaining
		{
			get
			{
				return m_Remaining;
			}

			set
			{
				// The change check uses the unclamped value. Setting -5 s when Remaining is
				// already zero still enters this block, clamps back to zero and records zero as
				// LastRemaining.
				if (m_Remaining != value)
				{
					LastRemaining = m_Remaining;
					m_Remaining = value;
					if (m_Remaining.TotalSeconds < 0) m_Remaining = TimeSpan.Zero;
					if (m_Remaining > m_Value) m_Remaining = m_Value;
					UpdateBand();

					RaisePropertyChanged(s_RemainingProperty);
					RaisePropertyChanged(s_PercentRemainingProperty);
					RaisePropertyChanged(s_RemainingSecondsProperty);
					RaisePropertyChanged(s_IsExpiredProperty);
					RaisePropertyChanged(s_IsActiveProperty);
				}
			}
		}

		public TimeSpan LastRemaining
		{
			get
			{
				return m_LastRemaining;
			}

			private set
			{
				if (m_LastRemaining != value)
				{
					m_LastRemaining = value;
					RaisePropertyChanged(s_LastRemainingProperty);
				}
			}
		}

		public int LastRemainingSeconds
		{
			get { return (int)Math.Round(LastRemaining.TotalSeconds); }

		}

		public int RemainingSeconds
		{
			get { return (int)Math.Round(Remaining.TotalSeconds); }
		}

		public double PercentRemaining
		{
			get
			{
				if (Value == TimeSpan.Zero) return 0;
				// Result is a whole percent rounded down: 7.5 s of 30 s gives 25, and 29.9 s of 30
				// s gives 99. A zero Value returns 0 before the division.
				return Math.Floor((Remaining.TotalMilliseconds / Value.TotalMilliseconds) * 100);
			}
		}

		public TimeOutBand Band
		{
			get { return m_CurrentBand; }
			protected set
			{
				if (m_CurrentBand != value)
				{
					m_CurrentBand = value;

					RaisePropertyChanged(s_BandProperty);
				}
			}
		}

		private void UpdateBand()
		{
			// Bands use rounded seconds, and Math.Round rounds halves to even. With thresholds 20
			// and 10, 20.5 s rounds to 20 and gives Warning, 10.6 s rounds to 11 and stays
			// Warning, and 10.4 s gives Critical.
			if (RemainingSeconds > this.m_NormalTreshold)
			{
				Band = TimeOutBand.Normal;
			}
			else if (RemainingSeconds > this.m_WarningTreshold)
			{
				Band = TimeOutBand.Warning;
			}
			else
			{
				Band = TimeOutBand.Critical;
			}
		}

		public void Update(TimeSpan delta)
		{
			// A negative result is clamped to zero; a negative delta adds time but never past
			// Value.
			Remaining -= delta;
		}

		public void Reset()
		{
			Remaining = Value;
		}

		public override string ToString()
		{
			return "(" + Remaining.ToString() + " of " + Value.ToString() + ")";
		}
	}
}
