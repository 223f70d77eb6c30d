namespace SYTAREX.Services
{
    /// <summary>Splits file specifications at the last path separator ('\' or '/').</summary>
    public static class sytarexFileSpec
    {
        /// <summary>The folder of the file, ending with its separator ("C:\Data\" of "C:\Data\a.txt"); "" without a folder.</summary>
        public static string ExtractPath(string FileSpec)
        {
            return FileSpec.Substring(0, LastSeparator(FileSpec) + 1);
        }

        /// <summary>The file name with its extension ("a.txt" of "C:\Data\a.txt").</summary>
        public static string ExtractFullName(string FileSpec)
        {
            return FileSpec.Substring(LastSeparator(FileSpec) + 1);
        }

        private static int LastSeparator(string FileSpec)
        {
            return FileSpec.LastIndexOfAny(new char[] { '\\', '/' });
        }
    }
}
