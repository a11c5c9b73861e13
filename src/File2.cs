namespace AgileNotes
{
    /// <summary>
    /// Wrappers over System.IO.File that append the note extension when it is missing, so callers
    /// may pass names with or without it.
    /// </summary>
    public sealed class File2
    {
        public const string PWIEXT = ".pwi";
        
        public static bool Exists(string path)
        {
            string path1 = path;
            // The comparison is case-sensitive and looks at the last extension only: "notes"
            // becomes "notes.pwi", "a.txt" becomes "a.txt.pwi", and "a.PWI" becomes "a.PWI.pwi".
            if (System.IO.Path.GetExtension(path1) != PWIEXT)
            {
                path1 += PWIEXT;
            }
            return System.IO.File.Exists(path1);
        }
        public static void Move(string sourceFileName, string destFileName)
        {
            string sourceFileName1 = sourceFileName;
            string destFileName1 = destFileName;
            // Each name is normalised on its own, so "x" and "y.pwi" move "x.pwi" to "y.pwi".
            if (System.IO.Path.GetExtension(sourceFileName1) != PWIEXT)
            {
                sourceFileName1 += PWIEXT;
            }
            if (System.IO.Path.GetExtension(destFileName1) != PWIEXT)
            {
                destFileName1 += PWIEXT;
            }
            System.IO.File.Move(sourceFileName1, destFileName1);
        }
        public static void Copy(string sourceFileName, string destFileName)
        {
            string sourceFileName1 = sourceFileName;
            string destFileName1 = destFileName;
            if (System.IO.Path.GetExtension(sourceFileName1) != PWIEXT)
            {
                sourceFileName1 += PWIEXT;
            }
            if (System.IO.Path.GetExtension(destFileName1) != PWIEXT)
            {
                destFileName1 += PWIEXT;
            }
            System.IO.File.Copy(sourceFileName1, destFileName1);
        }
        /// <summary>
        /// overwrite is passed through unchanged. The two-argument Copy fails if the destination
        /// already exists.
        /// </summary>
        public static void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            string sourceFileName1 = sourceFileName;
            string destFileName1 = destFileName;
            if (System.IO.Path.GetExtension(sourceFileName1) != PWIEXT)
            {
                sourceFileName1 += PWIEXT;
            }
            if (System.IO.Path.GetExtension(destFileName1) != PWIEXT)
            {
                destFileName1 += PWIEXT;
            }
            System.IO.File.Copy(sourceFileName1, destFileName1, overwrite);
        }
        public static void Delete(string path)
        {
            string path1 = path;
            if (System.IO.Path.GetExtension(path1) != PWIEXT)
            {
                path1 += PWIEXT;
            }
            System.IO.File.Delete(path1);
        }
    }
}
