namespace TORRILOR.Util.Patterns
{
    public interface IResetable
    {
        /// <summary>
        /// Puts the object back to its default state.
        /// </summary>
        void Reset();   // resets the object to its default state
    }
}
