/*
 * Loads one decoded resource into stringData once, in the static constructor, and ReadString
 * returns length-prefixed UTF-16 strings read from it at fixed byte offsets that callers pass in.
 */
namespace Licensing.Internal
{
    using System;
    using System.IO;

    internal class StringTable
    {
        internal static readonly byte[] stringData;

        static StringTable()
        {
            if (stringData == null)
            {
                // The resource name is stored base64-encoded and turned into text through UTF-8
                // before the lookup.
                string s = "aWNjU29mdExpY2Vuc2Uk";
                byte[] buffer = Convert.FromBase64String(s);
                s = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);

                Stream manifestResourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
                stringData = ResourceDecryptor.DecodeResource(97L, manifestResourceStream);
            }
        }

        /// <summary>
        /// index is a byte offset into stringData. The prefix is one byte if bit 7 is clear, two
        /// bytes if only bit 7 is set, otherwise four; the marker bits are masked off. Example:
        /// 0x81 0x2C gives (0x01 &lt;&lt; 8) | 0x2C = 300 bytes, which is 150 characters, read from
        /// index+2. Results are interned, so repeated reads share one instance.
        /// </summary>
        internal static string ReadString(int index)
        {
            int count = 0;
            if ((stringData[index] & 0x80) == 0)
            {
                count = stringData[index];
                index++;
            }
            else if ((stringData[index] & 0x40) == 0)
            {
                count = (stringData[index] & -129) << 8;
                count |= stringData[index + 1];
                index += 2;
            }
            else
            {
                count = (stringData[index] & -193) << 0x18;
                count |= stringData[index + 1] << 0x10;
                count |= stringData[index + 2] << 8;
                count |= stringData[index + 3];
                index += 4;
            }
            // A zero length gives string.Empty without decoding anything.
            if (count < 1)
            {
                return string.Empty;
            }
            string s = System.Text.Encoding.Unicode.GetString(stringData, index, count);

            return string.Intern(s);
        }
    }
}
