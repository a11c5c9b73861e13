/*
 * Static wrappers over System.IO.File that force the .pwi extension onto every path before the
 * call. A path whose extension differs from PWIEXT gets PWIEXT appended, so "note" becomes
 * "note.pwi" and "note.txt" becomes "note.txt.pwi". The check uses string inequality, which is
 * case-sensitive, so "a.PWI" becomes "a.PWI.pwi".
 */
namespace AgileNotes
{
    public sealed class File2
    {
        public const string PWIEXT = ".pwi";
        
        /// <summary>
        /// Returns File.Exists for the normalized name, so "note" is checked as "note.pwi".
        /// </summary>
        public static bool Exists(string path)
        {
            if (System.IO.Path.GetExtension(path) != PWIEXT)
            {
                path += PWIEXT;
            }
            return System.IO.File.Exists(path);
        }
        /// <summary>
        /// The source and destination are normalized independently, so either may be given with or
        /// without the extension.
        /// </summary>
        public static void Move(string sourceFileName, string destFileName)
        {
            if (System.IO.Path.GetExtension(sourceFileName) != PWIEXT)
            {
                sourceFileName += PWIEXT;
            }
            if (System.IO.Path.GetExtension(destFileName) != PWIEXT)
            {
                destFileName += PWIEXT;
            }
            System.IO.File.Move(sourceFileName, destFileName);
        }
        public static void Copy(string sourceFileName, string destFileName)
        {
            if (System.IO.Path.GetExtension(sourceFileName) != PWIEXT)
            {
                sourceFileName += PWIEXT;
            }
            if (System.IO.Path.GetExtension(destFileName) != PWIEXT)
            {
                destFileName += PWIEXT;
            }
            System.IO.File.Copy(sourceFileName, destFileName);
        }
        /// <summary>
        /// Same as the two-argument Copy, but overwrite is passed through to File.Copy.
        /// </summary>
        public static void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            if (System.IO.Path.GetExtension(sourceFileName) != PWIEXT)
            {
                sourceFileName += PWIEXT;
            }
            if (System.IO.Path.GetExtension(destFileName) != PWIEXT)
            {
                destFileName += PWIEXT;
            }
            System.IO.File.Copy(sourceFileName, destFileName, overwrite);
        }
        public static void Delete(string path)
        {
            if (System.IO.Path.GetExtension(path) != PWIEXT)
            {
                path += PWIEXT;
            }
            System.IO.File.Delete(path);
        }
    }
}
