/*
 * Tests opening, new, save and save-as, and above all the box shown when the open note has unsaved
 * changes. That box takes Yes to save first, No to discard, or Cancel to abort. Yes on an unnamed
 * note leads to a save-as box, and Fill(null) cancels it, which aborts the whole action. Save As
 * picks the file format from the index given to Fill, and the extension decides how a file is read
 * back.
 */
using System.IO;
using Xunit;

namespace AgileNotes.Tests
{
    [Collection("App")]
    public class FileTests
    {
        [Fact]
        public void OpenANoteAsksFirstWhenTheOpenOneChanged()
        {
            string dir = App.Folder("open");
            File.WriteAllText(dir + "a.pwi", @"{\rtf1 first}");
            File.WriteAllText(dir + "b.pwi", @"{\rtf1 second}");
            App.Do(() => App.Explorer.FillList());
            App.NewNote();
            App.Type("unnamed");
            // The unnamed note is modified, so opening asks. Yes reaches save-as, Fill(null)
            // cancels it, and the open is dropped with the typed text still in place.
            App.Answer(App.Press("Yes"), App.Fill(null));
            App.Open("a");
            Assert.Equal("unnamed", App.Do(() => App.Editor.Text));
            App.NewNote();

            App.Open("a");
            Assert.Contains("first", App.Do(() => App.Editor.Text));
            Assert.Equal(dir + "a.pwi", App.CurrentFile);
            // A freshly opened note must not count as modified.
            Assert.False(App.Do(() => App.Ink.IsModified));

            App.Type("changed ");
            App.Answer(App.Press("Cancel"));
            App.Open("b");
            // Cancel keeps the edited text ("first" plus the typing) and keeps CurrentFile on
            // a.pwi.
            Assert.Equal("firstchanged ", App.Do(() => App.Editor.Text));
            Assert.Equal(dir + "a.pwi", App.CurrentFile);

            App.Answer(App.Press("No"));
            App.Open("b");
            Assert.Contains("second", App.Do(() => App.Editor.Text));
            // No opens b without writing the change to a.pwi.
            Assert.DoesNotContain("changed", File.ReadAllText(dir + "a.pwi"));

            App.Type("kept ");
            // b.pwi already has a name, so Yes saves it in place with no name box before a opens.
            App.Answer(App.Press("Yes"));
            App.Open("a");
            Assert.Contains("secondkept", File.ReadAllText(dir + "b.pwi"));
            Assert.Contains("first", App.Do(() => App.Editor.Text));
            Assert.Equal(new[] { "..", "a", "b" }, App.Rows);
        }

        [Fact]
        public void NewClearsTheNoteAndResetsModeWrapAndZoom()
        {
            App.Folder("new");
            App.NewNote();
            App.Type("draft");
            App.Click("btnDraw");
            App.Click("btnWrapToPage");
            App.Click("btnZoomIn");

            // Cancel, and Yes followed by a cancelled name box, both keep "draft". Only No clears
            // the note and resets the action, wrap and zoom that the earlier clicks changed.
            App.Answer(App.Press("Cancel"));
            App.Click("btnNew");
            Assert.Equal("draft", App.Do(() => App.Editor.Text));

            App.Answer(App.Press("Yes"), App.Fill(null));
            App.Click("btnNew");
            Assert.Equal("draft", App.Do(() => App.Editor.Text));

            App.Answer(App.Press("No"));
            App.Click("btnNew");
            Assert.Equal("", App.Do(() => App.Editor.Text));
            Assert.Equal(ActionMode.Smart, App.Do(() => App.Ink.Action));
            Assert.Equal(WrapMode.Window, App.Do(() => App.Ink.Wrap));
            Assert.Equal(100, App.Do(() => App.Ink.Zoom));
            Assert.False(App.Do(() => App.Ink.IsModified));
            Assert.Equal("", App.CurrentFile);
        }

        [Fact]
        public void SaveWritesANamedNoteInPlaceAndSendsAnUnnamedOneToSaveAs()
        {
            string dir = App.Folder("save");
            App.NewNote();
            App.Type("unnamed");
            // Saving an unnamed note goes through save-as, where "first" gets the .pwi extension
            // added.
            App.Answer(App.Fill("first"));
            App.Click("btnSave");
            Assert.Contains("unnamed", File.ReadAllText(dir + "first.pwi"));
            Assert.Equal(dir + "first.pwi", App.CurrentFile);

            App.Type("more ");
            // No reply is queued, so this second save writes in place without a box.
            App.Click("btnSave");
            Assert.Contains("unnamedmore", File.ReadAllText(dir + "first.pwi"));

            App.Do(() => App.Editor.Select(0, 7));
            App.Click("btnBold");
            // A formatting change alone marks the note modified, and the saved RTF then contains
            // the bold control word.
            Assert.True(App.Do(() => App.Ink.IsModified));
            App.Click("btnSave");
            Assert.Contains(@"\b", File.ReadAllText(dir + "first.pwi"));
            Assert.Equal(new[] { "..", "first" }, App.Rows);
        }

        [Fact]
        public void SaveAsWritesEachFormat()
        {
            string dir = App.Folder("formats");
            App.NewNote();
            App.Type("plain words");
            // The second Fill argument picks the format: 0 writes .pwi, 1 .rtf and 2 .txt. Only
            // .txt is plain text, CurrentFile follows the last save, and the list shows "note"
            // once because it shows only .pwi files.
            for (int format = 0; format < 3; format++)
            {
                App.Answer(App.Fill("note", format));
                App.Click("btnSaveAs");
            }
            Assert.StartsWith(@"{\rtf", File.ReadAllText(dir + "note.pwi"));
            Assert.StartsWith(@"{\rtf", File.ReadAllText(dir + "note.rtf"));
            Assert.Equal("plain words", File.ReadAllText(dir + "note.txt"));
            Assert.Equal(dir + "note.txt", App.CurrentFile);
            Assert.Equal(new[] { "..", "note" }, App.Rows);

            App.NewNote();
            // A .rtf file is read back as RTF, so only the plain words remain.
            App.Do(() => App.Form.FileLoad(dir + "note.rtf"));
            Assert.Equal("plain words", App.Do(() => App.Editor.Text));
        }

        [Fact]
        public void SaveAsAsksBeforeReplacingAndKeepsTheBoxOpenOnARefusal()
        {
            string dir = App.Folder("replace");
            File.WriteAllText(dir + "old.txt", "old");
            App.NewNote();
            App.Type("new");

            // One click uses all four replies. The empty name is refused and the box stays open.
            // "old" as .txt finds old.txt and asks, No returns to the box, and Fill(null) cancels
            // it, so nothing is written and CurrentFile stays empty.
            App.Answer(App.Fill(""), App.Fill("old", 2), App.Press("No"), App.Fill(null));
            App.Click("btnSaveAs");
            Assert.Equal(0, App.Unanswered);
            Assert.Equal("old", File.ReadAllText(dir + "old.txt"));
            Assert.Equal("", App.CurrentFile);

            App.Answer(App.Fill("old", 2), App.Press("Yes"));
            App.Click("btnSaveAs");
            Assert.Equal("new", File.ReadAllText(dir + "old.txt"));
        }
    }
}
