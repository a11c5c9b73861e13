// Stand-in for the device's InkX window (inkx.dll's rich ink editor): a RichTextBox that answers
// the InkX messages RichInkControl sends, listed in README.md. It has no ink layer: the view, the
// pointer, the layer, the page style and the voice bar are kept and read back, and a note (.pwi)
// is kept in RTF. Undo and redo run on a history of its own, as Mono's RichTextBox undo garbles
// typed text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace GuiInterop
{
    class InkX : RichTextBox
    {
        delegate IntPtr WindowProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("coredll.dll")]
        static extern void SetWindowProc(IntPtr hWnd, WindowProc proc);

        /// <summary>
        /// The colour of each colour index of the char format block.
        /// </summary>
        static readonly Color[] Palette =
        {
            Color.Black, Color.Blue, Color.Green, Color.Aqua, Color.Red, Color.Fuchsia, Color.Yellow, Color.LightGray,
            Color.Gray, Color.LightBlue, Color.LightGreen, Color.LightCyan, Color.LightCoral, Color.Violet, Color.LightYellow, Color.White
        };
        const string Bullet = "\u2022 ";

        WindowProc proc;
        /// <summary>
        /// The last value sent with each mode message.
        /// </summary>
        Dictionary<uint, int> kept = new Dictionary<uint, int>();
        /// <summary>
        /// The state after the last change, and the states that undo (1258) and redo (1259) put
        /// back, the last kept on top.
        /// </summary>
        State current;
        Stack<State> undos = new Stack<State>();
        Stack<State> redos = new Stack<State>();
        /// <summary>
        /// True while the stand-in changes the content itself, in a change kept as one step.
        /// </summary>
        bool changing;

        /// <summary>
        /// The content and the selection, as undo and redo put them back.
        /// </summary>
        class State
        {
            public readonly string Rtf;
            public readonly int Start;
            public readonly int Length;

            public State(RichTextBox box)
            {
                Rtf = box.Rtf;
                Start = box.SelectionStart;
                Length = box.SelectionLength;
            }
        }

        public InkX()
        {
            proc = Answer;
            Forget();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SetWindowProc(Handle, proc);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            SetWindowProc(Handle, null);
            base.OnHandleDestroyed(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Typing, deleting and pasting: each change is a step of its own.
            if (!changing && current != null)
                Step(current);
        }

        IntPtr Answer(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            // A value arrives sign-extended in a 64-bit register: only its low 32 bits are meant.
            int value = (int)wParam.ToInt64();
            switch (msg)
            {
                case 176:
                    Marshal.WriteInt32(wParam, SelectionStart);
                    Marshal.WriteInt32(lParam, SelectionStart + SelectionLength);
                    break;
                case 184:
                    return (IntPtr)(Modified ? 1 : 0);
                case 185:
                    Modified = value != 0;
                    break;
                case 1236:
                    GetCharFormat(lParam);
                    break;
                case 1237:
                    // A format change is a change to the note, as it is for a rich edit control.
                    State before = new State(this);
                    changing = true;
                    SetCharFormat(lParam);
                    changing = false;
                    if (Step(before))
                        Modified = true;
                    break;
                case 1251:
                    return (IntPtr)Kept(1343);
                case 1343:
                    // 1 wraps at the window's edge; 0, the page, breaks lines only at paragraph ends
                    // and scrolls sideways.
                    kept[msg] = value;
                    WordWrap = value != 0;
                    break;
                case 1258:
                    Restore(undos, redos);
                    break;
                case 1259:
                    Restore(redos, undos);
                    break;
                case 1278:
                    return (IntPtr)Kept(1308);
                case 1314:
                    ZoomFactor = (int)lParam.ToInt64() / 100f;
                    break;
                case 1538:
                    return (IntPtr)Content().Length;
                case 1539:
                    byte[] content = Content();
                    Marshal.Copy(content, 0, lParam, Math.Min(value, content.Length));
                    break;
                case 1540:
                    byte[] loaded = new byte[value];
                    Marshal.Copy(lParam, loaded, 0, value);
                    Load(Encoding.UTF8.GetString(loaded));
                    Forget();
                    break;
                case 1543:
                    Clear();
                    ClearUndo();
                    Forget();
                    break;
                case 1308: // view: 0 typing, 2 writing, 3 drawing
                case 1311: // page style
                case 1312: // layer
                case 1353: // pointer: 1 select, 0 pen, 2 space
                case 1541: // format of the content that 1538 to 1540 carry: 0 pwi, 1 rtf, 2 txt
                case 1554: // voice bar
                    kept[msg] = value;
                    break;
            }
            return IntPtr.Zero;
        }

        int Kept(uint msg)
        {
            int value;
            kept.TryGetValue(msg, out value);
            return value;
        }

        /// <summary>
        /// The content in the format 1541 last named: plain text for txt, RTF for rtf and pwi.
        /// </summary>
        byte[] Content()
        {
            return Encoding.UTF8.GetBytes(Kept(1541) == 2 ? Text : Rtf);
        }

        void Load(string content)
        {
            if (Kept(1541) != 2 && content.StartsWith(@"{\rtf"))
                SetRtf(content);
            else
                Text = content;
        }

        void SetRtf(string rtf)
        {
            Rtf = rtf;
            // Mono's RTF writer ends the last line with \par too, and its reader makes that an
            // empty last line: it is taken off, so that a note reads back as it was written.
            if (Text.EndsWith("\n"))
            {
                Select(TextLength - 1, 1);
                SelectedText = "";
                ClearUndo();
            }
        }

        /// <summary>
        /// Starts an empty history at the present state.
        /// </summary>
        void Forget()
        {
            undos.Clear();
            redos.Clear();
            current = new State(this);
        }

        /// <summary>
        /// When the content differs from the state before a change, keeps that state for undo and
        /// empties the redo list; says whether it did.
        /// </summary>
        bool Step(State before)
        {
            current = new State(this);
            if (current.Rtf == before.Rtf)
                return false;
            undos.Push(before);
            redos.Clear();
            return true;
        }

        /// <summary>
        /// Puts back the last state kept in one list and keeps the present one in the other.
        /// </summary>
        void Restore(Stack<State> from, Stack<State> to)
        {
            if (from.Count == 0)
                return;
            to.Push(new State(this));
            State state = from.Pop();
            changing = true;
            SetRtf(state.Rtf);
            Select(state.Start, state.Length);
            changing = false;
            current = new State(this);
            Modified = true;
        }

        void GetCharFormat(IntPtr block)
        {
            Font font = SelectionFont ?? Font;
            Marshal.WriteByte(block, 72, ColorIndex(SelectionColor));
            Marshal.WriteByte(block, 74, ColorIndex(SelectionBackColor));
            Marshal.WriteByte(block, 80, (byte)(SelectionBackColor.ToArgb() == BackColor.ToArgb() ? 0 : 1));
            Marshal.WriteByte(block, 76, (byte)(font.Bold ? 7 : 1));
            Marshal.WriteByte(block, 85, (byte)(font.Bold ? 8 : 0));
            Marshal.WriteByte(block, 84, (byte)((font.Italic ? 0x08 : 0) | (font.Underline ? 0x02 : 0) | (font.Strikeout ? 0x01 : 0)));
            Marshal.WriteByte(block, 90, (byte)(Text.Substring(ParagraphStart(SelectionStart)).StartsWith(Bullet) ? 0xFF : 0));
        }

        /// <summary>
        /// Applies to the selection what the mask bytes name: 120 the flags of byte 84, 121 the
        /// bullet, 122 the text colour (0x01), the fill (0x02) and bold (0x04).
        /// </summary>
        void SetCharFormat(IntPtr block)
        {
            byte flagMask = Marshal.ReadByte(block, 120);
            byte mask = Marshal.ReadByte(block, 122);
            byte flags = Marshal.ReadByte(block, 84);
            if ((mask & 0x01) != 0)
                SelectionColor = Palette[Marshal.ReadByte(block, 72) % Palette.Length];
            if ((mask & 0x02) != 0)
                SelectionBackColor = Marshal.ReadByte(block, 80) != 0 ? Palette[Marshal.ReadByte(block, 74) % Palette.Length] : BackColor;
            Font font = SelectionFont ?? Font;
            FontStyle style = font.Style;
            style = Apply(style, FontStyle.Bold, (mask & 0x04) != 0, Marshal.ReadByte(block, 76) == 7);
            style = Apply(style, FontStyle.Italic, (flagMask & 0x08) != 0, (flags & 0x08) != 0);
            style = Apply(style, FontStyle.Underline, (flagMask & 0x02) != 0, (flags & 0x02) != 0);
            style = Apply(style, FontStyle.Strikeout, (flagMask & 0x01) != 0, (flags & 0x01) != 0);
            if (style != font.Style)
                SelectionFont = new Font(font, style);
            if ((Marshal.ReadByte(block, 121) & 0x7F) != 0)
                SetBullet(Marshal.ReadByte(block, 90) == 0xFF);
        }

        static FontStyle Apply(FontStyle style, FontStyle bit, bool masked, bool on)
        {
            if (!masked)
                return style;
            return on ? style | bit : style & ~bit;
        }

        static byte ColorIndex(Color color)
        {
            int best = 0;
            for (int i = 1; i < Palette.Length; i++)
                if (Distance(Palette[i], color) < Distance(Palette[best], color))
                    best = i;
            return (byte)best;
        }

        static int Distance(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B);
        }

        int ParagraphStart(int index)
        {
            return index == 0 ? 0 : Text.LastIndexOf('\n', index - 1) + 1;
        }

        /// <summary>
        /// Puts a bullet before, or takes it from, every paragraph the selection touches, and
        /// selects those paragraphs.
        /// </summary>
        void SetBullet(bool on)
        {
            string text = Text;
            int first = ParagraphStart(SelectionStart);
            int end = SelectionStart + SelectionLength;
            // From the last paragraph back, so that the starts before it stay where they are.
            for (int start = end; start >= first; start--)
            {
                if (start != first && text[start - 1] != '\n')
                    continue;
                bool bulleted = text.Substring(start).StartsWith(Bullet);
                if (bulleted == on)
                    continue;
                Select(start, on ? 0 : Bullet.Length);
                SelectedText = on ? Bullet : "";
                end += on ? Bullet.Length : -Bullet.Length;
            }
            Select(first, end - first);
        }
    }
}
