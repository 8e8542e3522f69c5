using System;


namespace TORRILOR.Util {


    /// <summary>
    /// Flag manipulation utility methods.
    /// </summary>
    public static class FlagUtil {


        #region Public Methods

        /// <summary>
        /// Returns true if bit is within val, false otherwise.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="bit"></param>
        /// <returns>True if contained, false otherwise.</returns>
        public static bool Contains(uint val, uint bit) {
            // A bit value of zero always counts as contained. For multi-bit masks, every bit must
            // be set.
            return (val & bit) == bit;
        }

        /// <summary>
        /// Returns true if bit is within val, false otherwise.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="bit"></param>
        /// <returns>True if contained, false otherwise.</returns>
        public static bool Contains<T>(T val, T bit) {
            // Convert.ToUInt32 throws for negative or oversized values, so flag enums with a
            // negative member fail here.
            return (Convert.ToUInt32(val) & Convert.ToUInt32(bit)) == Convert.ToUInt32(bit);
        }

        /// <summary>
        /// Sets bit in val.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="bit"></param>
        public static void Include(ref uint val, uint bit) {
            val = val | bit;
        }

        /// <summary>
        /// Clears bit from val.
        /// </summary>
        /// <param name="val"></param>
        /// <param name="bit"></param>
        public static void Exclude(ref uint val, uint bit) {
            // For example, val 0b1011 with bit 0b0010 gives 0b1001.
            val = val & ~bit;
        }

        #endregion


    }

}
