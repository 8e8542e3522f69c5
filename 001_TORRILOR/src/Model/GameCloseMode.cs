namespace TORRILOR.Model
{
    /// <summary>
    /// Decides when a game closes by itself. In every mode, an explicit Close() still closes the
    /// game at once.
    /// </summary>
    public enum GameCloseMode
    {
        Explicit,           // close the game when Close() is called
        LastZoneClose,      // close the game when the last primary zone closes (unless Close() called first)
        PrimaryZoneClose,   // close the game any time a primary zone closes (unless Close() called first)
    }
}
