using System;
using System.IO;
using System.Windows.Forms;

namespace AgileNotes
{
    /// <summary>
    /// Lets one AgileNotes process run at a time. The first process locks a small file in the
    /// temporary folder for as long as it runs; a later start finds the lock taken and ends before
    /// its window shows. More forms inside the process that holds the lock are let through.
    /// </summary>
    public class OneInstance
    {
        private static FileStream lockFile;

        public OneInstance(Form form)
        {
            if (lockFile != null)
            {
                return;
            }
            FileStream file = new FileStream(Path.Combine(Path.GetTempPath(), "AgileNotes.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                file.Lock(0, 1);
                lockFile = file;
            }
            catch (IOException)
            {
                // Another AgileNotes runs, so this one ends.
                file.Close();
                Environment.Exit(0);
            }
        }
    }
}
