/*
 * Card layout flags where Spread equals OverlapX combined with OverlapY.
 */
using System;

namespace PokerClient.UI.Controls {
	[Flags]
	public enum CardLayoutMode {
		None = 0,
		OverlapX = 1,
		OverlapY = 2,
		Spread = 3
	}
}
