namespace CommonUI.Interop
{
    internal enum MB : uint
    {
        /// <summary>
        /// All bits set, a value separate from the icon flags.
        /// </summary>
        SimpleBeep = 0xFFFFFFFF,
        IconAsterisk = 0x40,
        IconWarning = 0x30,
        IconError = 0x10,
        IconQuestion = 0x20,
        OK = 0
    }
}
