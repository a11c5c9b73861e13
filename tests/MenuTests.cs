/*
 * Tests the menu commands and window behaviour: setting and going to the home folder and keeping
 * it across App.Start, the about box, the web links, exit and close prompts, the soft keyboard and
 * resize layout, and a second process start. The web-link test puts a fake xdg-open script first
 * on PATH that records each address it receives. The close tests queue replies for the save prompt
 * as the file tests do.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace AgileNotes.Tests
{
    [Collection("App")]
    public class MenuTests
    {
        [Fact]
        public void SetHomeAndGoHomeAndTheHomeSurvivesARestart()
        {
            // The root is reset to "/" so the check after Cancel can show that nothing changed.
            App.Form.DefaultRootFolder = "/";
            string home = App.Folder("home");
            App.Answer(App.Press("Cancel"));
            App.Click("mnuSetHome");
            Assert.NotEqual(home, App.Form.DefaultRootFolder);
            App.Answer(App.Press("OK"));
            App.Click("mnuSetHome");
            Assert.Equal(home, App.Form.DefaultRootFolder);
            App.Answer(App.Press("OK"));
            // Setting the same home again still shows a box, which the queued OK closes.
            App.Click("mnuSetHome");
            Assert.Equal(0, App.Unanswered);

            App.Folder("away");
            App.Click("mnuGoHome");
            Assert.Equal(home, App.Explorer.path);

            // After a restart the explorer opens at the stored home.
            App.Start();
            Assert.Equal(home, App.Explorer.path);
        }

        [Fact]
        public void AboutShowsTheProgramsTitle()
        {
            string title = null;
            // The reply records the box's Text before pressing OK, so the title can be checked
            // after the click.
            App.Answer(box => { title = box.Text; return App.Press("OK")(box); });
            App.Click("mnuAbout");
            Assert.Equal("AgileNotes 2.0 (build 200)", title);
        }

        [Fact]
        public void WebSiteAndFaqHandTheirAddressesToTheBrowser()
        {
            string bin = Path.Combine(Path.GetTempPath(), "AgileNotesTests", "browser");
            string opened = Path.Combine(bin, "opened");
            Directory.CreateDirectory(bin);
            // The script appends its first argument as a line to the "opened" file, and PATH is
            // restored in finally.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + opened + "\"\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            // Old lines are removed so the counts below start from zero.
            File.Delete(opened);
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                App.Click("mnuSite");
                WaitForLines(opened, 1);
                App.Click("mnuSiteFAQ");
                WaitForLines(opened, 2);
                Assert.Equal(new[] { "http://www.notesvendor.example", "http://www.notesvendor.example/faq.html" }, File.ReadAllLines(opened));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        /// <summary>
        /// Polls up to 100 times at 50 ms, about five seconds, and returns quietly on timeout,
        /// leaving the assert to fail.
        /// </summary>
        static void WaitForLines(string file, int count)
        {
            for (int i = 0; i < 100 && (!File.Exists(file) || File.ReadAllLines(file).Length < count); i++)
                System.Threading.Thread.Sleep(50);
        }

        [Fact]
        public void ExitAndClosingAskFirstWhenTheNoteChanged()
        {
            App.NewNote();
            App.Type("unsaved");
            App.Answer(App.Press("Cancel"));
            // Cancel on mnuExit and on Close both keep the form alive with its text, and so does
            // Yes followed by a cancelled name box.
            App.Click("mnuExit");
            App.Answer(App.Press("Cancel"));
            App.Do(() => App.Form.Close());
            Assert.False(App.Form.IsDisposed);
            Assert.Equal("unsaved", App.Do(() => App.Editor.Text));

            App.Answer(App.Press("Yes"), App.Fill(null));
            App.Click("mnuExit");
            App.Answer(App.Press("Yes"), App.Fill(null));
            App.Do(() => App.Form.Close());
            Assert.Equal(0, App.Unanswered);
            Assert.Equal("unsaved", App.Do(() => App.Editor.Text));

            FormMain running = App.Form;
            App.Answer(App.Press("No"));
            App.Do(() => App.Form.Close());
            // No discards the change and lets Close dispose the form.
            Assert.True(running.IsDisposed);

            App.NewNote();
            running = App.Form;
            // No reply is queued, and exit must dispose the form within about five seconds.
            App.Click("mnuExit");
            for (int i = 0; i < 100 && !running.IsDisposed; i++)
                System.Threading.Thread.Sleep(50);
            Assert.True(running.IsDisposed);
        }

        [Fact]
        public void TheKeyboardShrinksTheMainPanelAndResizingPlacesTheExplorer()
        {
            Panel main = App.Get<Panel>("pnlMain");
            int height = App.Do(() => main.Height);
            InputPanel keyboard = new InputPanel();
            App.Do(() => keyboard.Enabled = true);
            // Enabling the InputPanel must shrink pnlMain by the keyboard's height, and disabling
            // it restores the old height.
            Assert.Equal(height - keyboard.Bounds.Height, App.Do(() => main.Height));
            App.Do(() => keyboard.Enabled = false);
            Assert.Equal(height, App.Do(() => main.Height));

            // The resize docks the explorer on top when the screen is at least as tall as it is
            // wide and on the left otherwise, and pnlMain spans the whole client width.
            App.Do(() => App.Form.Width += 10);
            bool portrait = Screen.PrimaryScreen.Bounds.Height >= Screen.PrimaryScreen.Bounds.Width;
            Assert.Equal(portrait ? DockStyle.Top : DockStyle.Left, App.Do(() => App.Get<Panel>("pnlExplorer").Dock));
            Assert.Equal(App.Do(() => App.Form.ClientSize.Width), App.Do(() => main.Width));
        }

        [Fact]
        public void ASecondStartEndsWithoutAWindow()
        {
            Assert.NotNull(App.Form);
            // A second process of the same assembly under mono must exit with code 0 within 30
            // seconds while the first form stays open.
            Process second = Process.Start("mono", "\"" + typeof(FormMain).Assembly.Location + "\"");
            Assert.True(second.WaitForExit(30000));
            Assert.Equal(0, second.ExitCode);
            Assert.False(App.Form.IsDisposed);
        }
    }
}
