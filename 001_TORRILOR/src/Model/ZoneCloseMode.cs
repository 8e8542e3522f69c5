namespace TORRILOR.Model
{
    /// <summary>
    /// Decides when a zone closes by itself. In every mode, an explicit Close() still closes the
    /// zone at once.
    /// </summary>
    public enum ZoneCloseMode
    {
        Explicit,           // close the zone when Close() is called
        LastViewClose,      // close the zone when the last view closes (unless Close() called first)
        PrimaryViewClose,   // close the zone when a primary view closes (unless Close() called first)
    }
}
