using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORRILOR.Util
{
    /// <summary>
    /// Both methods derive the key from the shared secret and the same fixed salt, so text
    /// encrypted with one secret decrypts only with that same secret.
    /// </summary>
    public class Crypto
    {
        /// <summary>
        /// Stored ciphertexts depend on this salt; changing it makes every existing value
        /// undecryptable.
        /// </summary>
        private static byte[] _salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"); 

        /// <summary>
        /// Encrypt the given string using AES.  The string can be decrypted using 
        /// DecryptStringAES().  The sharedSecret parameters must match.
        /// </summary>
        /// <param name="plainText">The text to encrypt.</param>
        /// <param name="sharedSecret">A password used to generate a key for encryption.</param>
        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            // Empty text is rejected like null. Both cases raise ArgumentNullException.
            if (string.IsNullOrEmpty(plainText)) 
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

	        string outStr = null;                       // Encrypted string to return
	        RijndaelManaged aesAlg = null;              // RijndaelManaged object used to encrypt the data.

	        try
	        {
		        // generate the key from the shared secret and the salt
		        Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);

		        // Create a RijndaelManaged object
		        aesAlg = new RijndaelManaged();
		        // KeySize is in bits, so 256 / 8 gives 32 key bytes. The IV stays the random one
		        // this object created, so equal inputs give different outputs.
		        aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);

		        // Create an encryptor to perform the stream transform.
		        ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

		        // Create the streams used for encryption.
		        using (MemoryStream msEncrypt = new MemoryStream())
		        {
			        // prepend the IV
			        msEncrypt.Write(BitConverter.GetBytes(aesAlg.IV.Length), 0, sizeof(int));
			        // Layout is a 4-byte IV length, then the IV, then the ciphertext. With a
			        // 16-byte IV the ciphertext starts at byte 20. ReadByteArray reads it back in
			        // this order.
			        msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);

			        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
			        {
				        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
				        {
					        
					        //Write all data to the stream.
					        swEncrypt.Write(plainText);
				        }
			        }
			        // ToArray must run after the CryptoStream is disposed, because disposing
			        // flushes the final padded block.
			        outStr = Convert.ToBase64String(msEncrypt.ToArray());
		        }
	        }
	        finally
	        {
		        // Clear the RijndaelManaged object.
		        if (aesAlg != null)
			        aesAlg.Clear();
	        }
	        return outStr;
        }

        /// <summary>
        /// Decrypt the given string.
        /// </summary>
        /// <param name="cipherText">The text to decrypt.</param>
        /// <param name="sharedSecret">A password used to generate a key for decryption.</param>
        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(sharedSecret))
                throw new ArgumentNullException("sharedSecret");

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            RijndaelManaged aesAlg = null;

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            // The key must be derived exactly as when encrypting: same secret, salt and KeySize.
            try
            {
                // generate the key from the shared secret and the salt
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);

                // Create the streams used for decryption.                
                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {                    
                    // Create a RijndaelManaged object
                    // with the specified key and IV.
                    aesAlg = new RijndaelManaged();
                    aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);

                    // Get the initialization vector from the encrypted stream
                    aesAlg.IV = ReadByteArray(msDecrypt);

                    // Create a decrytor to perform the stream transform.
                    ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure (bad Base64, wrong secret, malformed prefix) is logged and returns
                // an empty string. Encryption rejects empty text, so an empty result here means
                // failure.
                Log.Error(ex, "Error decrypting the password");
                return string.Empty;
            }
            finally
            {
                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return plaintext;
        }

        /// <summary>
        /// Read a byte array from the stream.
        /// </summary>
        private static byte[] ReadByteArray(Stream s)
        {
            // The length prefix is an Int32 in BitConverter's byte order, as EncryptStringAES
            // writes it. Short reads throw SystemException.
            byte[] rawLength = new byte[sizeof(int)];
            if (s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
                throw new SystemException("Stream did not contain properly formatted byte array");

            byte[] buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
            if (s.Read(buffer, 0, buffer.Length) != buffer.Length)
                throw new SystemException("Did not read byte array properly");

            return buffer;
        }
    }
}
