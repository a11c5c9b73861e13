// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft keyboard (SIP). The device
// has one keyboard, so every instance shares one state: a dialog that raises the keyboard raises
// EnabledChanged on the main window's instance too.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        /// <summary>
        /// The keyboard's height in pixels; it lies along the bottom of the screen.
        /// </summary>
        const int KeyboardHeight = 80;

        static bool enabled;
        static EventHandler enabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                    return;
                enabled = value;
                if (enabledChanged != null)
                    enabledChanged(this, EventArgs.Empty);
            }
        }

        public Rectangle Bounds
        {
            get
            {
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                return new Rectangle(0, screen.Height - KeyboardHeight, screen.Width, KeyboardHeight);
            }
        }

        public event EventHandler EnabledChanged
        {
            add { enabledChanged += value; }
            remove { enabledChanged -= value; }
        }
    }
}
