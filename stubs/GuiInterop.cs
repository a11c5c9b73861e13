// Stand-in for the device's GuiInterop helper: WindowsAPIs, its P/Invokes into coredll.dll (here
// the libcoredll.so stand-in), and WindowHost, a control that hosts a native window of a class.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GuiInterop
{
    public class WindowsAPIs
    {
        [DllImport("coredll.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);
        [DllImport("coredll.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, uint wParam, IntPtr lParam);
        [DllImport("coredll.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, ref int wParam, ref int lParam);
        [DllImport("coredll.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, uint wParam, [In, Out] byte[] lParam);
        [DllImport("coredll.dll")]
        public static extern IntPtr LocalAlloc(uint uFlags, uint uBytes);
        [DllImport("coredll.dll")]
        public static extern IntPtr LocalFree(IntPtr hMem);
    }

    /// <summary>
    /// Hosts the window made for a window class, docked to fill this control. Only the InkX class
    /// is known here, and only after InitInkX has registered it.
    /// </summary>
    public class WindowHost : Control
    {
        [DllImport("inkx.dll")]
        static extern int InkXInitialized();

        Control window;

        public WindowHost(string className, int style, int exStyle)
        {
            if (className != "InkX" || InkXInitialized() == 0)
                throw new ArgumentException("Window class is not registered: " + className);
            window = new InkX();
            window.Dock = DockStyle.Fill;
            Controls.Add(window);
        }

        public IntPtr NativeHandle
        {
            get { return window.Handle; }
        }
    }
}
