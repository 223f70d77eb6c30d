/*
 * Turns an embedded resource stream into a byte array. The first header byte is stored inverted,
 * and its bits choose DES decryption, Deflate decompression, or both, applied in that order. Both
 * steps write into shared static MemoryStreams, so DecodeResourceLocked runs DecodeStream under
 * syncRoot, and DecodeResource falls back to an unlocked decode if taking the lock raises
 * HostProtectionException. With no flag set, the input after the three-byte header is returned
 * unchanged.
 */
namespace Licensing.Internal
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;

    internal class ResourceDecryptor
    {
        /// <summary>
        /// Lock taken by DecodeResourceLocked, because every DecodeStream call reuses the two
        /// static buffers below.
        /// </summary>
        private static readonly object syncRoot;
        /// <summary>
        /// Only their Position is reset between calls, and ToArray returns their whole contents.
        /// </summary>
        private static readonly MemoryStream decryptedBuffer;
        private static readonly MemoryStream inflatedBuffer;

        static ResourceDecryptor()
        {
            decryptedBuffer = new MemoryStream(0);
            inflatedBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        /// <summary>
        /// Reads the 16 hex digits after the token label in the assembly's full name and returns
        /// them as 8 bytes in text order. For example, "0123456789abcdef" gives 01 23 45 67 89 AB
        /// CD EF: BitConverter yields little-endian bytes and Array.Reverse restores the text
        /// order. Returns null when there is no token, when the token is "null", or when parsing
        /// throws.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
			{

                string s = assembly.FullName;
                int index = s.IndexOf("PublicKeyToken=");
                if (index < 0)
                {

                    index = s.IndexOf("publickeytoken=");
                }
                if (index < 0)
                {

                    return null;
                }
                // 15 is the length of the "PublicKeyToken=" label, so index now points at the
                // first hex digit.
                index += 15;
                // An unsigned assembly shows "PublicKeyToken=null", and that value starts with
                // 'n'.
                if ((s[index] == 'n') || (s[index] == 'N'))
                {

                    return null;
                }
                string tokenText = s.Substring(index, 0x10);
                long token = long.Parse(tokenText, NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(token);
                Array.Reverse(bytes);

                return bytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] DecodeResourceLocked(Stream input)
        {
            byte[] buffer;
            Monitor.Enter(syncRoot);
            try
            {
                // Holding syncRoot keeps concurrent callers from interleaving writes into the
                // shared buffers.
                buffer = DecodeStream(0x61L, input);
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }

            return buffer;
        }

        internal static byte[] DecodeResource(long seed, Stream input)
        {
            try
            {

                return DecodeResourceLocked(input);
            }
            catch (System.Security.HostProtectionException)
            {

                return DecodeStream(0x61L, input);
            }
        }

        internal static byte[] DecodeStream(long seed, Stream input)
        {
            Stream stream = input;
            MemoryStream buffer = null;
            ushort flags = (ushort)input.ReadByte();
            // ~ promotes to int, so the cast back keeps the low bits. A stored 0xF5 becomes
            // 0xFF0A, which has bits 2 and 8 set and so asks for both decryption and inflation. An
            // empty stream gives ReadByte -1 → 0xFFFF → 0, so no flag is set.
            flags = (ushort)~flags;
            // Reads past the other two header bytes, which are not used, so the header is three
            // bytes long.
            for (int i = 1; i < 3; i++)
            {
                int skipped = input.ReadByte();
            }
            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider cryptic = new DESCryptoServiceProvider();
                byte[] rgbIV = new byte[8];
                // After the header come an 8-byte IV and then an 8-byte key.
                int ivRead = input.Read(rgbIV, 0, 8);
                cryptic.IV = rgbIV;
                byte[] key = new byte[8];
                int keyRead = input.Read(key, 0, 8);
                bool allZero = true;
                foreach (byte keyByte in key)
                {
                    if (keyByte != 0)
                    {
                        allZero = false;
                        break;
                    }
                }
                // An all-zero stored key is replaced by the assembly's public key token.
                if (allZero)
                {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                cryptic.Key = key;
                decryptedBuffer.Position = 0L;
                
                int written;
                ICryptoTransform decryptor = cryptic.CreateDecryptor();
                {
                    int inputBlockSize = decryptor.InputBlockSize;
                    int outputBlockSize = decryptor.OutputBlockSize;
                    byte[] output = new byte[decryptor.OutputBlockSize];
                    byte[] src = new byte[decryptor.InputBlockSize];
                    long position = input.Position;

                    // Every block except the last goes through TransformBlock, and the last one
                    // goes to TransformFinalBlock so padding is removed. Example: a stream of 43
                    // bytes with data from 19 has blocks at 19 and 27, then stops at 35 < 35,
                    // leaving 8 bytes for the final call. Only the returned count is written,
                    // since a decrypting transform can hold a block back.
                    while (position < (input.Length - inputBlockSize))
                    {
                        int blockRead = input.Read(src, 0, inputBlockSize);
                        written = decryptor.TransformBlock(src, 0, inputBlockSize, output, 0);
                        decryptedBuffer.Write(output, 0, written);
                        position += inputBlockSize;
                    }
                    int count = input.Read(src, 0, (int)(input.Length - position));
                    byte[] finalBlock = decryptor.TransformFinalBlock(src, 0, (int)(input.Length - position));
                    decryptedBuffer.Write(finalBlock, 0, finalBlock.Length);
                    // Inflation below then reads the decrypted bytes rather than the raw input.
                    stream = decryptedBuffer;
                    stream.Position = 0L;
                    buffer = decryptedBuffer;
                }
            }
            
            if ((flags & 8) != 0)
            {
                // Any exception while inflating is swallowed. buffer then stays as the decrypted
                // data, or null if there was no decryption, in which case the raw remainder is
                // returned.
                try
                {
                    inflatedBuffer.Position = 0L;
                    // stream is either the decrypted buffer or the raw input positioned just after
                    // the header.
                    DeflateStream inflater = new DeflateStream(stream, CompressionMode.Decompress, false);
                    int chunkSize = 0x3e8;                    
                    byte[] chunk = new byte[chunkSize];
                    int read;
                    do
                    {
                        read = inflater.Read(chunk, 0, chunkSize);
                        if (read > 0)
                        {
                            inflatedBuffer.Write(chunk, 0, read);
                        }
                    }
                    while (read >= chunkSize);
                    buffer = inflatedBuffer;
                }
                catch (Exception)
                {
                }
            }
            if (buffer != null)
            {
                return buffer.ToArray();
            }
            // Reached only when no transform produced output: returns everything after the header,
            // or after the IV and key if they were read.
            byte[] remaining = new byte[input.Length - input.Position];
            int remainingRead = input.Read(remaining, 0, remaining.Length);
            return remaining;
        }
    }
}
