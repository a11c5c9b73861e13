/*
 * Creates the one FormMain at startup, keeps it in a static field reachable as MainForm or, cast,
 * as frmMain, and runs the message loop on it; CurrentFile is a shared path string, empty at
 * start.
 */
using System;
using System.Windows.Forms;

namespace AgileNotes
{
    static class Program
    {
        private static Form mainForm;
        static string currentFile = String.Empty;

        [STAThread]
        static void Main()
        {
            mainForm = new FormMain();
            Application.Run(MainForm);
        }
        public static Form MainForm { get { return mainForm; } }
        public static FormMain frmMain { get { return (FormMain)mainForm; } }
        public static String CurrentFile
        {
            get { return currentFile; }
            set { currentFile = value; }
        }
    }
}
