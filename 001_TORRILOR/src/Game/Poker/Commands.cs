/*
 * Defines the command objects that poker code queues on a game zone, each a GameCommand carrying
 * only the data its action needs. Most carry nothing. Bet and raise keep an amount, and the
 * posting commands reuse Poker_BetCmd with MousePosition.Empty. Call, check, all-in, fold, bet and
 * raise record the MousePosition passed to them through WithMouseCommand. Buy-in, rebuy and add-on
 * carry amounts, multiples or GoldCardInfo text, and shorter constructor overloads fill in
 * defaults.
 */
using System;
using TORRILOR.Game.Common;


namespace TORRILOR.Game.Poker
{
	public class Poker_UpdateStateCmd: GameCommand
	{
		public Poker_UpdateStateCmd()
		{
		}
	}
	public class Poker_CancelRequestSeatCmd: GameCommand
	{
		public Poker_CancelRequestSeatCmd()
		{
		}
	}
	public class Poker_CancelBuyInCmd: GameCommand
	{
		public Poker_CancelBuyInCmd()
		{
		}
	}
	public class Poker_CancelRebuyCmd: GameCommand
	{
		public Poker_CancelRebuyCmd()
		{
		}
	}
	public class Poker_DisconnectCmd: GameCommand
	{
		public Poker_DisconnectCmd()
		{
		}
	}
	public class Poker_MuckCardsCmd: GameCommand
	{
		public Poker_MuckCardsCmd()
		{
		}
	}
	public class Poker_ShowCardsCmd: GameCommand
	{
		public Poker_ShowCardsCmd()
		{
		}
	}
	public class Poker_SitOutCmd: GameCommand
	{
		public Poker_SitOutCmd()
		{
		}
	}
	public class Poker_SitInCmd: GameCommand
	{
		public Poker_SitInCmd()
		{
		}
	}
	public class Poker_LeaveTableCmd: GameCommand
	{
		public Poker_LeaveTableCmd()
		{
		}
	}

	/// <summary>
	/// Posting commands inherit Amount from Poker_BetCmd and always pass MousePosition.Empty, since
	/// no position is supplied to their constructors.
	/// </summary>
	public class Poker_PostBBCmd: Poker_BetCmd
	{
		public Poker_PostBBCmd(decimal amount) : base(amount, MousePosition.Empty) { }
	}
	public class Poker_PostSBCmd: Poker_BetCmd
	{
		public Poker_PostSBCmd(decimal amount) : base(amount, MousePosition.Empty) { }
	}
	public class Poker_PostAnteCmd: Poker_BetCmd
	{
		public Poker_PostAnteCmd(decimal amount) : base(amount, MousePosition.Empty) { }
	}
	public class Poker_PostBringInCmd: Poker_BetCmd
	{
		public Poker_PostBringInCmd(decimal amount) : base(amount, MousePosition.Empty) { }
	}
	public class Poker_PostDBCmd: Poker_BetCmd
	{
		public Poker_PostDBCmd(decimal amount) : base(amount, MousePosition.Empty) { }
	}
	
	public class Poker_WaitBBCmd: GameCommand
	{
		public Poker_WaitBBCmd() { }
	}
	
	public class Poker_CallCmd : WithMouseCommand
	{
		public Poker_CallCmd(MousePosition mousePosition)
			: base(mousePosition)
		{
		}
	}
	public class Poker_CheckCmd : WithMouseCommand
	{
		public Poker_CheckCmd(MousePosition mousePosition)
			: base(mousePosition)
		{
		}
	}
	public class Poker_AllInCmd : WithMouseCommand
	{
		public Poker_AllInCmd(MousePosition mousePosition)
			: base(mousePosition)
		{
		}
	}
	public class Poker_FoldCmd : WithMouseCommand
	{
		public Poker_FoldCmd(MousePosition mousePosition)
			: base(mousePosition)
		{
		}
	}

	/// <summary>
	/// Base for commands that keep the MousePosition given at construction; the property stays
	/// settable afterwards.
	/// </summary>
	public class WithMouseCommand : GameCommand
	{
		public MousePosition	MousePosition		{ get; set; }

		public WithMouseCommand(MousePosition mousePosition)
		{
			this.MousePosition	= mousePosition;
		}
	}

	/// <summary>
	/// Amount here is a plain decimal, not the Money type used by ActionInfoBase.
	/// </summary>
	public class Poker_RaiseCmd: WithMouseCommand
	{
		public decimal				Amount				{ get; set; }

		public Poker_RaiseCmd(decimal	amount, MousePosition mousePosition) : base(mousePosition)
		{
			this.Amount			= amount;
		}
	}
	public class Poker_BetCmd: WithMouseCommand
	{
		public decimal				Amount				{ get; set; }

		public Poker_BetCmd(decimal amount, MousePosition mousePosition) : base(mousePosition)
		{
			this.Amount			= amount;
		}
	}

	public class Poker_BuyInCmd: GameCommand
	{
		public BuyInType		BuyInType			{ get; set; }
		public decimal			Amount				{ get; set; }
		/// <summary>
		/// A buy-in created without a type uses BuyInType.Normal.
		/// </summary>
		public Poker_BuyInCmd(decimal amt): this(amt, BuyInType.Normal){}
		public Poker_BuyInCmd(decimal amt, BuyInType t)
		{
			this.BuyInType		= t;
			this.Amount			= amt;
		}
	}

	public class Poker_RebuyCmd: GameCommand
	{
		public int				RebuyMultiple	{ get; set; }
		public string			GoldCardInfo	{ get; set; }

		/// <summary>
		/// The parameterless rebuy is a single multiple with empty GoldCardInfo; new
		/// Poker_RebuyCmd(3) gives RebuyMultiple 3 and empty GoldCardInfo.
		/// </summary>
		public Poker_RebuyCmd() : this(1, string.Empty)
		{
		}
		public Poker_RebuyCmd(int multiple) : this(multiple, string.Empty)
		{
		}
		public Poker_RebuyCmd(int multiple, string goldCards)
		{
			GoldCardInfo		= goldCards;
			RebuyMultiple		= multiple;
		}
	}

   
	public class Poker_AddonCmd: GameCommand
	{
		public string			GoldCardInfo	{ get; set; }

		/// <summary>
		/// The default add-on carries an empty GoldCardInfo string.
		/// </summary>
		public Poker_AddonCmd() : this("")
		{
		}
		public Poker_AddonCmd(string GoldCards)
		{
			GoldCardInfo		= GoldCards;
		}
	}

	public class Poker_RequestSeatCmd : GameCommand
	{
		public int SeatNo { get; set; }
		/// <summary>
		/// WaitListManager.Add queues this command with seat number -1 for a zone whose header is
		/// not a WaitListZoneHeader.
		/// </summary>
		public Poker_RequestSeatCmd(int seatNo)
		{
			this.SeatNo	= seatNo;
		}

		/// <summary>
		/// Equality depends only on SeatNo, so two requests for the same seat compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			// A null argument also returns false, since the is test fails on null.
			if ( !(obj is Poker_RequestSeatCmd) )
				return false;

			return SeatNo.Equals(((Poker_RequestSeatCmd)obj).SeatNo);
		}
	}

	public class Poker_PlayerChatCmd : GameCommand
	{
		public string ChatMessage { get; set; }
		public Poker_PlayerChatCmd(string chatMessage)
		{
			this.ChatMessage = chatMessage;
		}
	}

	public class Poker_SitOutNextHandCmd : GameCommand
	{
		public bool		SitOut { get; set; }
		public Poker_SitOutNextHandCmd(bool sitout)
		{
			SitOut = sitout;
		}
	}
}
