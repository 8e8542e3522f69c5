namespace TORRILOR.Model
{
    /// <summary>
    /// The Bonus Types currently recognised
    /// </summary>
    public enum BonusType
    {
        //Un-recognized bonus type
        None,
        //A 'SuperTurbo' type game, usually of shorter duration
        SuperTurbo,
        //A 'Turbo' type game, usually of slightly longer duration that a 'SuperTurbo'
        Turbo,
        // A 'Guaranteed' game.
        Guaranteed
    }
}
