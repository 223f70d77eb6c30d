using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ixreLor
{
    /// <summary>The log, the hashes and the key formats of the licensing.</summary>
    internal static class LicenseHelper
    {
        /// <summary>Feature keys are stored as "serial:message".</summary>
        private const char KeySeparator = ':';

        public static string LogFile
        {
            get { return Path.Combine(Path.GetTempPath(), "ixreLor.log"); }
        }

        public static void SaveLog(string Message)
        {
            try
            {
                File.AppendAllText(LogFile, DateTime.Now.ToString("s") + " " + Message + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Splits the text into groups of the given size joined by dashes.</summary>
        public static string FormatGroup(string Text, int GroupSize)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < Text.Length; i += GroupSize)
            {
                if (result.Length > 0) result.Append('-');
                result.Append(Text.Substring(i, Math.Min(GroupSize, Text.Length - i)));
            }
            return result.ToString();
        }

        /// <summary>The MD5 of the text's ANSI (single-byte) form, in upper-case hex.</summary>
        public static string MD5(string Text)
        {
            return Hash(Encoding.Default.GetBytes(Text));
        }

        /// <summary>The MD5 of the text's Unicode (UTF-16) form, in upper-case hex.</summary>
        public static string md5_ansi2unicode(string Text)
        {
            return Hash(Encoding.Unicode.GetBytes(Text));
        }

        private static string Hash(byte[] Data)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Data)).Replace("-", "");
            }
        }

        /// <summary>The date of a Julian day number.</summary>
        public static DateTime FromJulian(int JulianDay)
        {
            return new DateTime(2000, 1, 1, 12, 0, 0).AddDays(JulianDay - 2451545);
        }

        public static string getLeftOfSep(string Text)
        {
            if (Text == null) return null;
            int separator = Text.IndexOf(KeySeparator);
            return separator < 0 ? Text : Text.Substring(0, separator);
        }

        public static string getRightOfSep(string Text)
        {
            if (Text == null) return null;
            int separator = Text.IndexOf(KeySeparator);
            return separator < 0 ? "" : Text.Substring(separator + 1);
        }

        public static string GetKey(string KeyPair)
        {
            return getLeftOfSep(KeyPair);
        }

        public static string GetMessageFromKeyPair(string KeyPair)
        {
            return getRightOfSep(KeyPair);
        }
    }
}
