/*
 * Applies a cipher keyed by 32-bit seeds to buffers in place. The encrypt seed is random for each
 * instance and published through EncryptKey, and the decrypt seed is set from the peer's
 * DecryptKey bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using TORRILOR.IO;
using TORRILOR.Util;

namespace TORRILOR.Net.Impl
{
	// 4-byte seed encryption
	public class CryptoCake2 : ICryptoStream
	{
		private bool m_bEnabled;
		public bool Enabled
		{
			get { return m_bEnabled; }
			set { m_bEnabled = value; }
		}

		private UInt32 m_EncryptSeed = NewSeed();
		private UInt32 m_DecryptSeed;

		private static UInt32 NewSeed()
		{
			byte[] bytes = new byte[4];
			using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
			{
				rng.GetBytes(bytes);
			}
			return BitConverter.ToUInt32(bytes, 0);
		}

		public byte[] EncryptKey
		{
			get { return BitConverter.GetBytes(m_EncryptSeed); }
		}
		public byte[] DecryptKey
		{
			get { return BitConverter.GetBytes(m_DecryptSeed); }
			set { m_DecryptSeed = BitConverter.ToUInt32(value, 0); }
		}

		public CryptoCake2()
		{
		}

		public void Encrypt(byte[] buf, int offset, int count)
		{
			// The seed goes by ref, so any update CryptData makes to it carries into the next call
			// in the same direction.
			RandomUtil.CryptData(ref m_EncryptSeed, buf, offset, count, 24);
		}
		public void Decrypt(byte[] buf, int offset, int count)
		{
			RandomUtil.CryptData(ref m_DecryptSeed, buf, offset, count, 24);
		}
	}
}
