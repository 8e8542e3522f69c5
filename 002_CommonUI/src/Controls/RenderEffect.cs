namespace CommonUI.Controls
{
    /// <summary>
    /// Indicates the mirror or rotation states that a sprite rendering can have.
    /// </summary>
    public enum RenderEffect
    {
        None = 0,
        /// <summary>
        /// These values are bit flags, so they can be tested with a bitwise AND.
        /// </summary>
        MirrorX = 1,
        MirrorY = 2,
        /// <summary>
        /// Combined value 3, because the flags are 1 and 2 and MirrorX | MirrorY sets both bits.
        /// </summary>
        MirrorXAndY = MirrorX | MirrorY
    };
}
