/*
 * Hosts a native window, a GuiInterop.WindowHost built with "InkX" and docked to fill this
 * control, and exposes its settings as properties. These properties translate between .NET values
 * and integer codes sent to or read from the window with SendMessage. The mode properties map each
 * enum member to a fixed code, and Action sets View, Pointer and Layer together. Font, fill and
 * bullet properties share one read-modify-write pattern: message 1236 fills a 128-byte block,
 * bytes at fixed offsets are read or changed, and 1237 sends the block back. The file methods move
 * a whole document between disk and the window as one byte array.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace AgileNotes
{
    public class RichInkControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Two local SendMessage imports: the int-returning one serves the View and Wrap getters,
        /// and the bool one serves the IsModified getter. Every other message goes through
        /// GuiInterop.WindowsAPIs.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, uint message, IntPtr wParam, uint lParam);
        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hWnd, uint message, uint wParam, uint lParam);
        [DllImport("inkx.dll")]
        public static extern void InitInkX();
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RichInkControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Name = "RichInkControl";
            this.Size = new System.Drawing.Size(177, 170);
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Order matters: InitializeRichInk must run before the mode properties, because their
        /// setters read m_RichInk.NativeHandle and would throw while m_RichInk is still null.
        /// </summary>
        public RichInkControl()
        {
            InitializeComponent();

            InitializeRichInk();
            View = ViewMode.Writing;
            Pointer = PointerMode.Select;
            Layer = LayerMode.Smart;
            PageStyle = PageStyleMode.DottedLines;
            Wrap = WrapMode.Window;
            // With AutoScaleMode.Dpi this reflects the device DPI. At 192, twice the designed 96,
            // zoom starts at 75; at 96 or any other value it starts at 100.
            if (this.CurrentAutoScaleDimensions.Height == 192f)
                Zoom = 75;
            else
                Zoom = 100;
            VoiceBar = false;
        }

        private void InitializeRichInk()
        {
            // Runs before the host window is built, once for every new RichInkControl.
            InitInkX();
            this.m_RichInk = new GuiInterop.WindowHost("InkX", 0, 0);
            this.m_RichInk.Dock = DockStyle.Fill;
            this.m_RichInk.Parent = this;
        }

        #region Properties
        /// <summary>
        /// Backing fields. m_View and m_Wrap are refreshed from the window by their getters; the
        /// others only hold the last value set and are never read back from the window.
        /// </summary>
        private GuiInterop.WindowHost m_RichInk;
        private ActionMode m_Action;
        private ViewMode m_View;
        private PointerMode m_Pointer;
        private LayerMode m_Layer;
        private PageStyleMode m_PageStyle;
        private WrapMode m_Wrap;
        private bool m_VoiceBar;
        private int m_Zoom;
        public ActionMode Action
        {
            get
            {
                return m_Action;
            }
            set
            {
                // Stored before the switch, so an undefined value stays in m_Action when the
                // exception is thrown.
                m_Action = value;

                switch (value)
                {
                    // Smart and Writing differ only in the layer: both use the typing view and the
                    // select pointer. Each assignment below sends its own message.
                    case ActionMode.Smart:
                        View = ViewMode.Typing;
                        Pointer = PointerMode.Select;
                        Layer = LayerMode.Smart;
                        break;
                    case ActionMode.Writing:
                        View = ViewMode.Typing;
                        Pointer = PointerMode.Select;
                        Layer = LayerMode.Writing;
                        break;
                    case ActionMode.Drawing:
                        View = ViewMode.Drawing;
                        Pointer = PointerMode.Pen;
                        // Drawing is the only action that changes all three, to the drawing view,
                        // pen pointer and drawing layer.
                        Layer = LayerMode.Drawing;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown Action Mode.");
                }
            }
        }
        public int Zoom
        {
            get { return m_Zoom; }
            set
            {
                m_Zoom = value;
                // Sent without checking the handle, unlike the mode setters. Convert.ToUInt32
                // throws OverflowException for a negative zoom after m_Zoom is already stored;
                // Zoom = 75 sends 75 as lParam.
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1314, 0, Convert.ToUInt32(value));
            }
        }
        public ViewMode View
        {
            get
            {
                // Each read asks the window with 1278 and accepts only 0, 2 or 3; any other reply
                // throws.
                int m = SendMessage(m_RichInk.NativeHandle, 1278, IntPtr.Zero, 0);
                switch (m)
                {
                    case 0:
                        m_View = ViewMode.Typing;
                        break;
                    case 2:
                        m_View = ViewMode.Writing;
                        break;
                    case 3:
                        m_View = ViewMode.Drawing;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown ViewMode.");
                }
                return m_View;
            }
            set
            {
                m_View = value;
                // Uses the same codes as the getter; no ViewMode maps to 1. The message is skipped
                // while the handle is zero, so in that case only m_View changes.
                int viewMode = 0;
                switch (value)
                {
                    case ViewMode.Typing:
                        viewMode = 0;
                        break;
                    case ViewMode.Writing:
                        viewMode = 2;
                        break;
                    case ViewMode.Drawing:
                        viewMode = 3;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown ViewMode.");
                }
                if (viewMode != -1 && m_RichInk.NativeHandle != IntPtr.Zero)
                    GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1308, Convert.ToUInt32(viewMode), 0);
            }
        }
        public PointerMode Pointer
        {
            get { return m_Pointer; }
            set
            {
                m_Pointer = value;
                // Select sends 1 and Pen sends 0. The getter returns this cached value without
                // asking the window.
                int pointerMode = 0;
                switch (value)
                {
                    case PointerMode.Select:
                        pointerMode = 1;
                        break;
                    case PointerMode.Pen:
                        pointerMode = 0;
                        break;
                    case PointerMode.Space:
                        pointerMode = 2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown PointerMode.");
                }
                if (pointerMode != -1 && m_RichInk.NativeHandle != IntPtr.Zero)
                    GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1353, Convert.ToUInt32(pointerMode), 0);
            }
        }
        public LayerMode Layer
        {
            get { return m_Layer; }
            set
            {
                m_Layer = value;
                // Five layers map to codes 0 to 4, with Smart as 0.
                int layerMode = 0;
                switch (value)
                {
                    case LayerMode.Writing:
                        layerMode = 1;
                        break;
                    case LayerMode.Drawing:
                        layerMode = 2;
                        break;
                    case LayerMode.Smart:
                        layerMode = 0;
                        break;
                    case LayerMode.Links:
                        layerMode = 3;
                        break;
                    case LayerMode.SmartLinks:
                        layerMode = 4;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown LayerMode.");
                }
                if (layerMode != -1 && m_RichInk.NativeHandle != IntPtr.Zero)
                    GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1312, Convert.ToUInt32(layerMode), 0);
            }
        }
        public PageStyleMode PageStyle
        {
            get
            {
                return m_PageStyle;
            }
            set
            {
                m_PageStyle = value;
                // The codes are 0 and the powers of two from 1 to 64, but each assignment sends
                // exactly one of them and no combination is built here. DottedLines, set by the
                // constructor, sends 32.
                int pageStyle = 0;
                switch (value)
                {
                    case PageStyleMode.Yellow:
                        pageStyle = 64;
                        break;
                    case PageStyleMode.DottedLines:
                        pageStyle = 32;
                        break;
                    case PageStyleMode.GridLines:
                        pageStyle = 4;
                        break;
                    case PageStyleMode.RuledLines:
                        pageStyle = 2;
                        break;
                    case PageStyleMode.TopMargin:
                        pageStyle = 1;
                        break;
                    case PageStyleMode.LeftMargin:
                        pageStyle = 0;
                        break;
                    case PageStyleMode.TopLeftMargin:
                        pageStyle = 8;
                        break;
                    case PageStyleMode.None:
                        pageStyle = 16;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown PageStyleMode.");
                }
                if (pageStyle != -1 && m_RichInk.NativeHandle != IntPtr.Zero)
                    GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1311, Convert.ToUInt32(pageStyle), 0);
            }
        }

        public WrapMode Wrap
        {
            get
            {
                // Queried with 1251 but set with 1343. A reply of 1 is Window and 0 is Page;
                // anything else throws.
                int m = SendMessage(m_RichInk.NativeHandle, 1251, IntPtr.Zero, 0);
                switch (m)
                {
                    case 1:
                        m_Wrap = WrapMode.Window;
                        break;

                    case 0:
                        m_Wrap = WrapMode.Page;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Unknown WrapMode.");
                }
                return m_Wrap;
            }
            set
            {
                m_Wrap = value;
                int wrapMode = 0;
                switch (value)
                {
                    case WrapMode.Window:
                        wrapMode = 1;
                        break;

                    case WrapMode.Page:
                        wrapMode = 0;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("Unknown WrapMode.");
                }
                if (wrapMode != -1 && m_RichInk.NativeHandle != IntPtr.Zero)
                    GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1343, Convert.ToUInt32(wrapMode), 0);
            }
        }

        public bool VoiceBar
        {
            get { return m_VoiceBar; }
            set
            {
                m_VoiceBar = value;
                // Convert.ToUInt32 turns the flag into 1 or 0; like Zoom, this does not check the
                // handle.
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1554, Convert.ToUInt32(m_VoiceBar), 0);
            }
        }

        public bool FontBold
        {
            get
            {
                // Each font property makes the same round trip. It allocates 128 bytes, lets
                // message 1236 fill them through the pointer passed as lParam, reads the wanted
                // byte and frees the block. Bold counts as on only when offset 76 holds exactly 7.
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte bold = Marshal.ReadByte(fnt, 76);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return bold == 7;
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // Keeps the rest of the block as the window returned it. It writes the pair 7/8 or
                // 1/0 at offsets 76 and 85, ORs 0x04 into byte 122 and sends the block back with
                // 1237.
                byte attr = Marshal.ReadByte(fnt, 122);
                if (value)
                {
                    Marshal.WriteByte(fnt, 76, 7);
                    Marshal.WriteByte(fnt, 85, 8);
                }
                else
                {
                    Marshal.WriteByte(fnt, 76, 1);
                    Marshal.WriteByte(fnt, 85, 0);
                }
                attr = (byte)(attr | 0x04);
                Marshal.WriteByte(fnt, 122, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }

        public bool FontItalic
        {
            get
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // Offset 84 carries several bits: 0x08 is read here, 0x02 by FontUnderline and
                // 0x01 by FontStrikeout.
                byte italic = Marshal.ReadByte(fnt, 84);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return ((italic & 0x08) == 0x08);
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte italic = Marshal.ReadByte(fnt, 84);
                byte attr = Marshal.ReadByte(fnt, 120);
                // Clearing before adding makes the + act as OR. For example, 0x0A becomes 0x02,
                // then 0x0A again if value is true, and the other bits keep their values.
                italic = (byte)(italic & ~0x08);
                if (value)
                    italic = (byte)(italic + 0x08);
                // Italic, underline and strikeout each OR into byte 120 the same bit they change
                // at offset 84.
                attr = (byte)(attr | 0x08);
                Marshal.WriteByte(fnt, 84, italic);
                Marshal.WriteByte(fnt, 120, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }

        public bool FontUnderline
        {
            get
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte underline = Marshal.ReadByte(fnt, 84);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return ((underline & 0x02) == 0x02);
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte underline = Marshal.ReadByte(fnt, 84);
                byte attr = Marshal.ReadByte(fnt, 120);
                underline = (byte)(underline & ~0x02);
                if (value)
                    underline = (byte)(underline + 0x02);
                attr = (byte)(attr | 0x02);
                Marshal.WriteByte(fnt, 84, underline);
                Marshal.WriteByte(fnt, 120, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }

        public bool FontStrikeout
        {
            get
            {
                // Strikeout is bit 0x01 of offset 84, so reading it leaves the italic and
                // underline bits alone, and each write fetches that byte fresh first.
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte strike = Marshal.ReadByte(fnt, 84);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return ((strike & 0x01) == 0x01);
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte strike = Marshal.ReadByte(fnt, 84);
                byte attr = Marshal.ReadByte(fnt, 120);
                strike = (byte)(strike & ~0x01);
                if (value)
                    strike = (byte)(strike + 0x01);
                attr = (byte)(attr | 0x01);
                Marshal.WriteByte(fnt, 84, strike);
                Marshal.WriteByte(fnt, 120, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }
        public InkFontColor FontColor
        {
            get
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // The byte is cast straight to InkFontColor, so a number with no named member
                // still comes back without error.
                byte color = Marshal.ReadByte(fnt, 72);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return (InkFontColor)color;
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // Colour sets bit 0x01 of byte 122, bold sets 0x04 and the fill properties set
                // 0x02; the enum value is cut to one byte when written.
                byte attr = Marshal.ReadByte(fnt, 122);
                attr = (byte)(attr | 0x01);
                Marshal.WriteByte(fnt, 72, (byte)(value));
                Marshal.WriteByte(fnt, 122, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }
        public InkFontColor FillColor
        {
            get
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // Reads offset 74, where FontColor reads 72.
                byte color = Marshal.ReadByte(fnt, 74);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return (InkFontColor)color;
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte attr = Marshal.ReadByte(fnt, 122);
                attr = (byte)(attr | 0x02);
                Marshal.WriteByte(fnt, 74, (byte)(value));
                // FillColor writes 1 at offset 80 where FillColorNone writes 0; otherwise the two
                // setters are the same.
                Marshal.WriteByte(fnt, 80, 1);
                Marshal.WriteByte(fnt, 122, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }
        public InkFontColor FillColorNone
        {
            get
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // Identical to the FillColor getter: both read only offset 74, so neither can tell
                // whether offset 80 holds 0 or 1.
                byte color = Marshal.ReadByte(fnt, 74);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return (InkFontColor)color;
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte attr = Marshal.ReadByte(fnt, 122);
                attr = (byte)(attr | 0x02);
                Marshal.WriteByte(fnt, 74, (byte)(value));
                Marshal.WriteByte(fnt, 80, 0);
                Marshal.WriteByte(fnt, 122, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }
        #endregion
        /// <summary>
        /// Reads FontBold and writes the opposite, so a toggle costs three messages: 1236 for the
        /// read, then 1236 and 1237 for the write. The other Change methods work the same way.
        /// </summary>
        public void ChangeBold()
        {
            bool bold = FontBold;
            if (bold)
                FontBold = false;
            else
                FontBold = true;
        }

        public void ChangeItalic()
        {
            bool italic = FontItalic;
            if (italic)
                FontItalic = false;
            else
                FontItalic = true;
        }

        public void ChangeUnderline()
        {
            bool underline = FontUnderline;
            if (underline)
                FontUnderline = false;
            else
                FontUnderline = true;
        }

        public void ChangeStrikeout()
        {
            bool strikeout = FontStrikeout;
            if (strikeout)
                FontStrikeout = false;
            else
                FontStrikeout = true;
        }

        public bool FontBullet
        {

            get
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                // True only when offset 90 holds exactly 0xFF; any other nonzero value reads as no
                // bullet.
                byte bullet = Marshal.ReadByte(fnt, 90);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
                return bullet == 0xff;
            }
            set
            {
                IntPtr fnt = GuiInterop.WindowsAPIs.LocalAlloc(0x0040, 128);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1236, 0, fnt);
                byte bullet = Marshal.ReadByte(fnt, 90);
                byte attr = Marshal.ReadByte(fnt, 121);
                // Sets the low seven bits of byte 121 whatever they held. The bullet byte is then
                // forced to 0xFF or 0, so the value read just above is not used.
                attr = (byte)(attr | 0x7F);
                if (value)
                    bullet = 0xFF;
                else
                    bullet = 0;
                Marshal.WriteByte(fnt, 90, bullet);
                Marshal.WriteByte(fnt, 121, attr);
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1237, 0, fnt);
                GuiInterop.WindowsAPIs.LocalFree(fnt);
            }
        }

        public void ChangeBullet()
        {
            bool bullet = FontBullet;
            if (bullet)
                FontBullet = false;
            else
                FontBullet = true;
        }

        public bool IsSelected()
        {
            int a = 0;
            int b = 0;
            // The window writes into a and b, and a selection is reported when b exceeds a. For
            // example, 5 and 9 give true, while 7 and 7 give false.
            GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle,
                176, ref a, ref b);
            return b - a > 0;
        }
        public void Undo()
        {
            // Undo, Redo and ClearAll each send one fixed message with zero parameters and ignore
            // the reply.
            GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1258, 0, 0);
        }
        public void Redo()
        {
            GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1259, 0, 0);
        }
        public void ClearAll()
        {
            GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1543, 0, 0);
        }
        /// <summary>
        /// The format follows the extension: .rtf and .txt are read and written as named, and
        /// anything else is a note (.pwi).
        /// </summary>
        public FileFormat GetFileFormat(string file)
        {
            // ToLower makes the match case-insensitive: "Plan.RTF" gives Rtf, and a name with no
            // extension yields an empty string and so Pwi.
            switch (Path.GetExtension(file).ToLower())
            {
                case ".rtf":
                    return FileFormat.Rtf;
                case ".txt":
                    return FileFormat.Txt;
                default:
                    return FileFormat.Pwi;
            }
        }
        /// <summary>
        /// Tells the window the content's format (1541), then reads as ReadFile(file) does.
        /// </summary>
        public void ReadFile(string file, FileFormat format)
        {
            // The enum value is cast to uint as wParam, so FileFormat's numeric values are what
            // the window receives.
            GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1541, (uint)format, 0);
            ReadFile(file);
        }
        /// <summary>
        /// Tells the window the content's format (1541), then writes as WriteFileAs(file) does.
        /// </summary>
        public void WriteFileAs(string file, FileFormat format)
        {
            GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1541, (uint)format, 0);
            WriteFileAs(file);
        }
        public void ReadFile(string file)
        {
            long length = 0;
            try
            {
                // FileShare.Read lets other readers keep the file open. The whole file is read
                // into one array and handed to the window with 1540 along with its length.
                using (System.IO.Stream s = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    length = s.Length;
                    byte[] text = new byte[length];
                    if (length != 0xFFFFFFFF)
                    {
                        s.Read(text, 0, (int)length);
                        GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1540, Convert.ToUInt32(length), text);
                        s.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from opening, reading or the send lands here: a warning box is
                // shown and the caller is not told. ReadFile never changes IsModified.
                MessageBox.Show("Не могу открыть файл! (проверьте, открыт ли он уже в другой программе)",
                    "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }
        public void WriteFileAs(string file)
        {
            long length = 0;
            // File.Create makes or truncates the file before the window is asked for content.
            // Nothing is caught here, so exceptions reach the caller.
            using (System.IO.FileStream s = System.IO.File.Create(file))
            {
                // 1538 returns the content size, which sizes the buffer that 1539 then fills; the
                // two calls must stay paired.
                length = GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1538, 0, 0);
                byte[] text = new byte[length];
                GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 1539, Convert.ToUInt32(length), text);
                s.Write(text, 0, (int)length);
                s.Close();
            }
            // Clears the window's modified flag with message 185 and wParam 0, only once the write
            // has finished without throwing.
            IsModified = false;
        }
        public bool IsModified
        {
            // Read fresh from the window with 184 through the bool import; the setter sends 185
            // with 1 or 0.
            get { return SendMessage(m_RichInk.NativeHandle, 184u, 0u, 0u); }
            set { if (!value) GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 185, 0, 0); else GuiInterop.WindowsAPIs.SendMessage(m_RichInk.NativeHandle, 185, 1, 0); }
        }
    }
}
