namespace TORRILOR.IO
{
    /// <summary>
    /// Represents a stream that can be encrypted and decrypted on the fly.
    /// </summary>
    public interface ICryptoStream
    {
        /// <summary>
        /// If true the stream is encrypting/decrypting, otherwise it performs no operations on stream write/read.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// The key that is used to encrypt the stream. If this is the same as the <see cref="DecryptKey"/>, the encryption is performed
        /// symetrically between transmitting and receiving.
        /// </summary>
        byte[] EncryptKey { get; }

        /// <summary>
        /// The key used to encrypt the data. If this is the same as the <see cref="EncryptKey"/> the encryption is performed symetrically.
        /// </summary>
        byte[] DecryptKey { get; set; }

        /// <summary>
        /// Performs the encryption on the buffer. Modifies the original.
        /// </summary>
        /// <param name="buf">The buffer to modify</param>
        /// <param name="offset">The offset into the buffer to encrypt.</param>
        /// <param name="count">The amount of data in the buffer to encrypt.</param>
        void Encrypt(byte[] buf, int offset, int count);

        /// <summary>
        /// Performs the decryption on the buffer. Modifies the original.
        /// </summary>
        /// <param name="buf">The buffer to modify.</param>
        /// <param name="offset">The offset into the buffer to decrypt.</param>
        /// <param name="count">The about of data to decrypt.</param>
        void Decrypt(byte[] buf, int offset, int count);
    }
}
