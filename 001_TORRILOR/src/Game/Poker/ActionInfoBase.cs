using System;
using System.Windows;
using TORRILOR.Game.Common;
using TORRILOR.Threading;
using TORRILOR.Util;

namespace TORRILOR.Game.Poker
{
	public class ActionInfoBase<T> : BindableObject
	{
		public ActionInfoBase(T def)
		{
			this.BindingSyncMode	= BindingSyncMode.Sync;

			m_Action				= def;
			m_Amount				= default(Money);
			m_bActive				= false;
		}

		public T Action
		{
			get 
			{
				return m_Action;
			}
			set
			{
				if (!m_Action.Equals(value))
				{
					m_Action = value;
					RaisePropertyChanged(s_ActionProperty);
				}
			}
		}
		public Money Amount
		{
			get 
			{
				return m_Amount;
			}
			set
			{
				if (m_Amount != value)
				{
					m_Amount = value;
					RaisePropertyChanged(s_AmountProperty);
				}
			}
		}

		public bool Active
		{
			get
			{
				return m_bActive;
			}
			set
			{
				if (m_bActive != value)
				{
					m_bActive = value;
					RaisePropertyChanged(s_ActiveProperty);
				}
			}
		}

		// members
		private T										m_Action;
		private Money									m_Amount;
		private bool									m_bActive;

		private static readonly BindableObjectProperty s_ActionProperty		= BindableObjectProperty.Create("Action");
		private static readonly BindableObjectProperty s_AmountProperty		= BindableObjectProperty.Create("Amount");
		private static readonly BindableObjectProperty s_ActiveProperty		= BindableObjectProperty.Create("Active");
	}

	public class ActionStateCollection<T, I>
	{
		public delegate bool ActionValidation(T action);

		/// <summary>
		/// count fixes the number of slots for the life of the collection; every slot starts
		/// inactive, with action def and the default Money.
		/// </summary>
		public ActionStateCollection(int count, T def)
		{
			m_List = new ActionInfoBase<T>[count];
			for ( int i = 0; i < count; i++ )
				m_List[i] = new ActionInfoBase<T>(def);
		}

		public int Count
		{
			get
			{
				return m_List.Length;
			}
		}

		public ActionValidation ValidateProc
		{
			get
			{
				return m_ValidateFunc;
			}
			set
			{
				m_ValidateFunc	= value;
			}
		}

		public ActionInfoBase<T> this[int index]
		{
			get
			{
				return m_List[index];
			}
		}

		/// <summary>
		/// Convert.ToInt32 lets an enum or other convertible key map to its slot; a key that
		/// converts outside 0..Count-1 makes the array throw IndexOutOfRangeException.
		/// </summary>
		public ActionInfoBase<T> this[I index]
		{
			get
			{
				return m_List[Convert.ToInt32(index)];
			}
		}

		public bool EnableAndValidate( I index, T action )
		{
			return Enable(index, action, default(Money), true);
		}

		public bool Enable(I index, T action)
		{
			return Enable(index, action, default(Money));
		}

		public bool Enable(I index, T action, Money amount)
		{
			return Enable(index, action, amount, false);
		}

		public bool Enable(I index, T action, Money amount, bool validate)
		{
			// Validation runs only when validate is true and a delegate is set. For example,
			// Enable(i, a, amt, false) always stores, while EnableAndValidate stores only if
			// ValidateProc(a) returns true.
			var				bValid		= !validate || m_ValidateFunc == null || m_ValidateFunc(action);
			if ( bValid )
			{
				int				idx			= Convert.ToInt32(index);
				// Amount is stored before Action, so listeners reacting to the Action change
				// already see the new amount. Active is never changed here.
				m_List[idx].Amount			= amount;
				m_List[idx].Action			= action;
				// Forces an Amount notification even when the setter above skipped it because the
				// new amount equalled the old one.
				m_List[idx].InvalidateProperty
										(		"Amount");
			}
			return bValid;
		}

		// members
		private ActionInfoBase<T>[]						m_List;
		private ActionValidation						m_ValidateFunc;
	}
}
