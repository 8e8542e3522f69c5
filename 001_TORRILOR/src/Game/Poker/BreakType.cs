namespace TORRILOR.Game.Poker
{
	/// <summary>
	/// sbyte allows None to be -1, but default(BreakType) is Rebuy, not None.
	/// </summary>
	public enum BreakType : sbyte
	{
		Unknown   = -2 , // Not given or not understood
		None      = -1 , // Play Now (RNA)
		Rebuy     = 0  , // Waiting for rebuy
		Addon     = 1  , // Waiting for addon
		RebuyAddon= 2  , // Waiting for rebuy or addon
		Sync      = 3  , // Shootout sync
		Regular   = 4  , // Calling clock
	}
}
