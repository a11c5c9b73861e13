using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AgileNotes;
using Microsoft.WindowsCE.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AgileNotes.Tests
{
    /// <summary>
    /// Runs the program as a user starts it: Program.Main on a thread of its own, with its message
    /// loop. Tests act on the running FormMain through Do, on that thread, and answer the modal
    /// boxes it opens through Answer.
    /// </summary>
    static class App
    {
        static FormMain form;
        static Type program = typeof(FormMain).Assembly.GetType("AgileNotes.Program");
        static System.Windows.Forms.Timer answerer;
        static Func<Form, Action>[] answers = new Func<Form, Action>[0];
        static ManualResetEvent ended = new ManualResetEvent(true);

        public static FormMain Form
        {
            get
            {
                if (form == null || form.IsDisposed)
                    Start();
                return form;
            }
        }

        /// <summary>
        /// Ends the running program, if any, and starts it again.
        /// </summary>
        public static void Start()
        {
            if (form != null && !form.IsDisposed)
                Do(() => { Ink.IsModified = false; form.Close(); });
            // The keyboard is one for the whole device, so its event outlives a program: the ended
            // window's handler is taken off, as the device does when the process ends.
            if (form != null)
                Get<InputPanel>("inputPanel", form).EnabledChanged -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "inputPanel_EnabledChanged");
            // The ended program's drawing objects are freed before the next program draws: the
            // drawing library is not safe for a finalizer's frees beside a program's drawing.
            if (!ended.WaitOne(30000))
                throw new TimeoutException("The program did not end.");
            GC.Collect();
            GC.WaitForPendingFinalizers();
            ended.Reset();
            Exception failed = null;
            bool idle = false;
            Thread thread = null;
            // Only the new program's loop counts: an ended one stays on its own thread.
            EventHandler onIdle = (sender, e) => idle |= Thread.CurrentThread == thread;
            Application.Idle += onIdle;
            thread = new Thread(() =>
            {
                try { program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
                catch (Exception e) { failed = e; }
                ended.Set();
                // The thread stays, as the process's would until it ends: the drawing library
                // keeps fonts for each thread and frees them as it ends, while the finalizer
                // may still hold some of the ended program's.
                Thread.Sleep(Timeout.Infinite);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            form = null;
            thread.Start();
            DateTime limit = DateTime.Now.AddSeconds(30);
            // The loop is idle once the window has loaded and shown.
            while (!idle)
            {
                if (failed != null)
                    throw failed;
                if (DateTime.Now > limit)
                    throw new TimeoutException("The program did not start.");
                Thread.Sleep(20);
            }
            Application.Idle -= onIdle;
            form = (FormMain)program.GetProperty("frmMain").GetValue(null);
            Do(() =>
            {
                answerer = new System.Windows.Forms.Timer();
                answerer.Interval = 50;
                answerer.Tick += PressAnswer;
                answerer.Start();
            });
        }

        /// <summary>
        /// A folder of its own for a test, empty, shown in the explorer; its path ends with the
        /// separator, as the explorer's paths do.
        /// </summary>
        public static string Folder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "AgileNotesTests", name) + Path.DirectorySeparatorChar;
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            Directory.CreateDirectory(path);
            Do(() => { Explorer.path = path; Explorer.Load(); });
            return path;
        }

        /// <summary>
        /// The path of the open note, as Program keeps it.
        /// </summary>
        public static string CurrentFile
        {
            get { return (string)program.GetProperty("CurrentFile").GetValue(null); }
        }

        public static FileListExplorer Explorer
        {
            get { return Get<FileListExplorer>("fileManager"); }
        }

        public static RichInkControl Ink
        {
            get { return Get<RichInkControl>("richEdit"); }
        }

        /// <summary>
        /// The editor's window as the user sees it: the InkX stand-in's RichTextBox.
        /// </summary>
        public static RichTextBox Editor
        {
            get { return (RichTextBox)Get<Control>("window", Get<GuiInterop.WindowHost>("m_RichInk", Ink)); }
        }

        /// <summary>
        /// A fresh, unmodified, unnamed note, as after New.
        /// </summary>
        public static void NewNote()
        {
            Do(() => Ink.IsModified = false);
            Click("btnNew");
        }

        /// <summary>
        /// Types at the caret key by key, as the keyboard does: each key reaches the editor as
        /// the window message of a typed character (WM_CHAR), Return as "\r".
        /// </summary>
        public static void Type(string text)
        {
            MethodInfo wndProc = typeof(RichTextBox).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char key in text)
                Do(() => wndProc.Invoke(Editor, new object[] { Message.Create(Editor.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) }));
        }

        public static string[] Rows
        {
            get { return Do(() => Explorer.List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()); }
        }

        /// <summary>
        /// Selects the row with this text, as a tap does.
        /// </summary>
        public static void Select(string row)
        {
            Do(() =>
            {
                foreach (ListViewItem item in Explorer.List.Items)
                    item.Selected = item.Text == row;
            });
        }

        /// <summary>
        /// Opens the row with this text, as a double tap does.
        /// </summary>
        public static void Open(string row)
        {
            Select(row);
            Raise(Explorer.List, "OnItemActivate");
        }

        /// <summary>
        /// Raises a control's event through its protected On method.
        /// </summary>
        public static void Raise(object target, string method)
        {
            Do(() => target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(EventArgs) }, null).Invoke(target, new object[] { EventArgs.Empty }));
        }

        public static void Do(Action action)
        {
            Do(() => { action(); return 0; });
        }

        /// <summary>
        /// Runs on the program's thread. A box left open past the time limit is closed, and the
        /// test fails.
        /// </summary>
        public static T Do<T>(Func<T> func)
        {
            // The program asked is the one answering: one that ends in the call is not started again.
            FormMain running = Form;
            IAsyncResult result = running.BeginInvoke(func);
            if (!result.AsyncWaitHandle.WaitOne(20000))
            {
                string open = string.Join(", ", Application.OpenForms.Cast<Form>().Where(f => f != form).Select(f => f.GetType().Name + " " + f.Text));
                answers = Enumerable.Repeat<Func<Form, Action>>(Close, 10).ToArray();
                result.AsyncWaitHandle.WaitOne(20000);
                answers = new Func<Form, Action>[0];
                throw new TimeoutException("Left open: " + open);
            }
            return (T)running.EndInvoke(result);
        }

        static Action Close(Form box)
        {
            Button button = box.Controls.OfType<Button>().FirstOrDefault();
            return Fill(null)(box) ?? (button != null ? (Action)button.PerformClick : box.Close);
        }

        /// <summary>
        /// The next modal boxes are answered in order: each of these, given an open box, gives
        /// what answers it, or null when the box is not its kind.
        /// </summary>
        public static void Answer(params Func<Form, Action>[] steps)
        {
            answers = steps;
        }

        public static int Unanswered
        {
            get { return answers.Length; }
        }

        /// <summary>
        /// Presses the button with this text in an open message box.
        /// </summary>
        public static Func<Form, Action> Press(string text)
        {
            return box =>
            {
                Button button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == text);
                return button == null ? null : (Action)button.PerformClick;
            };
        }

        /// <summary>
        /// Types the text into an open InputBox or SaveBox, picks the format of a SaveBox, and
        /// presses its menu's OK, or Cancel when the text is null.
        /// </summary>
        public static Func<Form, Action> Fill(string text, int format = 0)
        {
            return box =>
            {
                if (!(box is InputBox || box is SaveBox))
                    return null;
                return () =>
                {
                    if (box is SaveBox)
                        ((SaveBox)box).comboExt.SelectedIndex = format;
                    if (text != null)
                        Get<TextBox>("txtInput", box).Text = text;
                    Get<MenuItem>(text != null ? "miOk" : "miCancel", box).PerformClick();
                };
            };
        }

        static void PressAnswer(object sender, EventArgs e)
        {
            // An ended program's timer stops on its own thread; only the running one answers.
            if (sender != answerer)
                ((System.Windows.Forms.Timer)sender).Stop();
            if (sender != answerer || answers.Length == 0)
                return;
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (open == form || !open.Visible)
                    continue;
                Action answer = answers[0](open);
                if (answer == null)
                    continue;
                answers = answers.Skip(1).ToArray();
                // Answered from the message loop, not from this tick: the answer may open the next
                // box, and the timer does not tick again until this tick has returned.
                open.BeginInvoke(answer);
                return;
            }
        }

        /// <summary>
        /// A private field of the form, or of the object given.
        /// </summary>
        public static T Get<T>(string field, object owner = null)
        {
            owner = owner ?? Form;
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Raises the Click of a button or menu item of the form, as a user's tap does.
        /// </summary>
        public static void Click(string control, object owner = null)
        {
            Raise(Get<object>(control, owner ?? Form), "OnClick");
        }
    }
}
