using System;
using System.Collections.Generic;
using System.Linq;

namespace TORRILOR.Util
{
    /// <summary>
    /// A shared, thread-safe random source, and the seeded keystream used by the connection
    /// cipher.
    /// </summary>
    public static class RandomUtil
    {
        private static readonly Random s_Random = new Random();
        private static readonly object s_Lock = new object();

        // Multiplier and increment of the linear congruential generator behind CryptData.
        private const uint LCG_MULTIPLIER = 1664525;
        private const uint LCG_INCREMENT = 1013904223;

        /// <summary>
        /// A non-negative random number below int.MaxValue.
        /// </summary>
        public static int Next()
        {
            lock (s_Lock)
            {
                return s_Random.Next();
            }
        }

        /// <summary>
        /// A random number from 0 up to, but not including, <paramref name="maxValue"/>; 0 when
        /// <paramref name="maxValue"/> is 0 or less.
        /// </summary>
        public static int Next(int maxValue)
        {
            if (maxValue <= 0)
                return 0;
            lock (s_Lock)
            {
                return s_Random.Next(maxValue);
            }
        }

        /// <summary>
        /// A random number from 0.0 up to, but not including, 1.0.
        /// </summary>
        internal static double NextDouble()
        {
            lock (s_Lock)
            {
                return s_Random.NextDouble();
            }
        }

        /// <summary>
        /// One item picked at random, or the type's default for a null or empty sequence.
        /// </summary>
        public static T RandomItem<T>(IEnumerable<T> items)
        {
            if (items == null)
                return default(T);

            IList<T> list = items as IList<T> ?? items.ToList();
            if (list.Count == 0)
                return default(T);
            return list[Next(list.Count)];
        }

        /// <summary>
        /// XORs <paramref name="count"/> bytes of <paramref name="buffer"/> from
        /// <paramref name="offset"/> with a keystream drawn from <paramref name="seed"/>. For
        /// each byte the seed steps once through a linear congruential generator and the key byte
        /// is the seed shifted right by <paramref name="shift"/> bits (24 takes its top, most
        /// random byte). The seed is left advanced, so consecutive calls continue one stream.
        /// The same call with the same starting seed undoes it, which is how both ends of a
        /// connection encrypt and decrypt.
        /// </summary>
        public static void CryptData(ref uint seed, byte[] buffer, int offset, int count, int shift)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (offset < 0 || count < 0 || offset + count > buffer.Length)
                throw new ArgumentOutOfRangeException("count");

            shift &= 31;
            uint state = seed;
            for (int i = offset; i < offset + count; ++i)
            {
                state = unchecked(state * LCG_MULTIPLIER + LCG_INCREMENT);
                buffer[i] ^= (byte)(state >> shift);
            }
            seed = state;
        }
    }
}
