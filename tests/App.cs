using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AgileNotes;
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
        static System.Windows.Forms.Timer answerer;
        static string[] answers = new string[0];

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
            {
                Do(() => { Get<RichInkControl>("richEdit").IsModified = false; Application.Exit(); });
                while (!form.IsDisposed)
                    Thread.Sleep(20);
            }
            Type program = typeof(FormMain).Assembly.GetType("AgileNotes.Program");
            Exception failed = null;
            bool idle = false;
            EventHandler onIdle = (sender, e) => idle = true;
            Application.Idle += onIdle;
            Thread thread = new Thread(() =>
            {
                try { program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
                catch (Exception e) { failed = e; }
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

        public static void Do(Action action)
        {
            Form.Invoke(action);
        }

        public static T Do<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        /// <summary>
        /// The next modal boxes are answered with these button texts, in order.
        /// </summary>
        public static void Answer(params string[] buttons)
        {
            answers = buttons;
        }

        public static int Unanswered
        {
            get { return answers.Length; }
        }

        static void PressAnswer(object sender, EventArgs e)
        {
            if (answers.Length == 0)
                return;
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                Button button = open.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answers[0]);
                if (open != form && button != null)
                {
                    answers = answers.Skip(1).ToArray();
                    button.PerformClick();
                    return;
                }
            }
        }

        /// <summary>
        /// A private field of the form, or of the object given.
        /// </summary>
        public static T Get<T>(string field, object owner = null)
        {
            owner = owner ?? form;
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Raises the Click of a button or menu item of the form, as a user's tap does.
        /// </summary>
        public static void Click(string control, object owner = null)
        {
            object target = Get<object>(control, owner);
            Do(() => target.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty }));
        }
    }
}
