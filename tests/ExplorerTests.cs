/*
 * Tests the explorer list: its ordering, moving into and out of folders, copy, cut and paste of
 * notes, folder creation, rename, delete, and the view and visibility buttons. App.Folder gives
 * each test a directory path that ends in a separator, and the tests join names onto it directly.
 * Message boxes are answered ahead of time by queueing Press or Fill replies with App.Answer. A
 * zero App.Unanswered after an action means every queued reply was used, that is, every expected
 * box appeared.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AgileNotes.Tests
{
    [Collection("App")]
    public class ExplorerTests
    {
        [Fact]
        public void BrowseListsFoldersFirstThenNotesWithoutExtensionAndGoesUp()
        {
            string dir = App.Folder("browse");
            Directory.CreateDirectory(dir + "b");
            Directory.CreateDirectory(dir + "A");
            File.WriteAllText(dir + "z.pwi", "");
            File.WriteAllText(dir + "M.pwi", "");
            File.WriteAllText(dir + "x.txt", "");
            App.Do(() => App.Explorer.FillList());
            // Folders come first, then notes, each group sorted without regard to case ("A" before
            // "b", "M" before "z"). Notes are listed without .pwi, x.txt is left out, and ".."
            // heads the list inside a subfolder.
            Assert.Equal(new[] { "..", "A", "b", "M", "z" }, App.Rows);

            App.Open("A");
            // Opening a folder row leaves the path ending in a separator, and an empty folder
            // lists only "..".
            Assert.Equal(dir + "A" + Path.DirectorySeparatorChar, App.Explorer.path);
            Assert.Equal(new[] { ".." }, App.Rows);
            App.Open("..");
            Assert.Equal(dir, App.Explorer.path);
        }

        [Fact]
        public void UpFromAFirstLevelFolderReachesTheRoot()
        {
            // The path is set directly and reloaded. Going up from "/tmp/" must reach "/", and the
            // root list has no "..".
            App.Do(() => { App.Explorer.path = "/tmp/"; App.Explorer.Load(); });
            App.Open("..");
            Assert.Equal("/", App.Explorer.path);
            Assert.DoesNotContain("..", App.Rows);
        }

        [Fact]
        public void CopyCutAndPasteANote()
        {
            string dir = App.Folder("paste");
            Directory.CreateDirectory(dir + "sub");
            File.WriteAllText(dir + "note.pwi", "one");
            App.Do(() => App.Explorer.FillList());

            App.Select("note");
            App.Click("mnuCopy", App.Explorer);
            // Pasting into the folder that holds the source must not create note.pwi.pwi; a box
            // appears instead and takes the queued OK.
            App.Answer(App.Press("OK"));
            App.Click("mnuPaste", App.Explorer);
            Assert.Equal(0, App.Unanswered);
            Assert.False(File.Exists(dir + "note.pwi.pwi"));

            App.Open("sub");
            App.Click("mnuPaste", App.Explorer);
            Assert.Equal("one", File.ReadAllText(dir + "sub/note.pwi"));
            // A copy leaves the source in place.
            Assert.True(File.Exists(dir + "note.pwi"));
            Assert.Contains("note", App.Rows);

            App.Open("..");
            // The source is rewritten as "two" so an overwrite can be told apart from the earlier
            // copy "one".
            File.WriteAllText(dir + "note.pwi", "two");
            App.Select("note");
            App.Click("mnuCut", App.Explorer);
            App.Open("sub");
            // sub already holds note.pwi, so paste asks first: No keeps "one", and Yes writes
            // "two" and removes the source because the note was cut.
            App.Answer(App.Press("No"));
            App.Click("mnuPaste", App.Explorer);
            Assert.Equal("one", File.ReadAllText(dir + "sub/note.pwi"));
            App.Answer(App.Press("Yes"));
            App.Click("mnuPaste", App.Explorer);
            Assert.Equal("two", File.ReadAllText(dir + "sub/note.pwi"));
            Assert.False(File.Exists(dir + "note.pwi"));
        }

        [Fact]
        public void CreateAFolder()
        {
            string dir = App.Folder("create");
            // Fill supplies the name typed into the box.
            App.Answer(App.Fill("new"));
            App.Click("mnuNewFolder", App.Explorer);
            Assert.True(Directory.Exists(dir + "new"));
            Assert.Contains("new", App.Rows);

            App.Answer(App.Press("OK"));
            // Calling the callback directly with an existing name returns false and shows one box,
            // which the queued OK closes.
            Assert.False(App.Do(() => App.Explorer.callbackNewFolderName("new")));
            Assert.Equal(0, App.Unanswered);
        }

        [Fact]
        public void RenameANoteAndAFolder()
        {
            string dir = App.Folder("rename");
            Directory.CreateDirectory(dir + "folder");
            File.WriteAllText(dir + "note.pwi", "text");
            App.Do(() => App.Explorer.FillList());

            App.Select("note");
            App.Answer(App.Fill("renamed"));
            App.Click("mnuRename", App.Explorer);
            // Renaming a note keeps its .pwi extension and its content.
            Assert.Equal("text", File.ReadAllText(dir + "renamed.pwi"));
            Assert.False(File.Exists(dir + "note.pwi"));

            App.Select("folder");
            App.Answer(App.Fill("moved"));
            App.Click("mnuRename", App.Explorer);
            Assert.True(Directory.Exists(dir + "moved"));

            App.Select("moved");
            App.Answer(App.Press("OK"));
            // Renaming "moved" to its own name is refused the same way, with one box answered.
            Assert.False(App.Do(() => App.Explorer.callbackRename("moved")));
            Assert.Equal(0, App.Unanswered);
        }

        [Fact]
        public void DeleteANoteClearsTheEditorAndDeleteAFolder()
        {
            string dir = App.Folder("delete");
            Directory.CreateDirectory(dir + "folder");
            File.WriteAllText(dir + "note.pwi", @"{\rtf1 kept}");
            App.Do(() => App.Explorer.FillList());
            App.NewNote();
            App.Open("note");
            // The deleted note is also the one open in the editor. No leaves the file alone, and
            // Yes removes it and clears both the editor text and CurrentFile.
            Assert.Contains("kept", App.Do(() => App.Editor.Text));

            App.Answer(App.Press("No"));
            App.Click("mnuDelete", App.Explorer);
            Assert.True(File.Exists(dir + "note.pwi"));

            App.Answer(App.Press("Yes"));
            App.Click("mnuDelete", App.Explorer);
            Assert.False(File.Exists(dir + "note.pwi"));
            Assert.Equal("", App.Do(() => App.Editor.Text));
            Assert.Equal("", App.CurrentFile);

            App.Select("folder");
            App.Answer(App.Press("Yes"));
            App.Click("mnuDelete", App.Explorer);
            Assert.False(Directory.Exists(dir + "folder"));
            // After both deletes the list holds only "..", so the deletes refresh it.
            Assert.Equal(new[] { ".." }, App.Rows);
        }

        [Fact]
        public void ListOrDetailsViewAndShowOrHideTheExplorer()
        {
            App.Click("btnDetails");
            Assert.Equal(View.Details, App.Do(() => App.Explorer.List.View));
            App.Click("btnList");
            Assert.Equal(View.List, App.Do(() => App.Explorer.List.View));

            // The second click shows the explorer again, so later tests find it visible.
            App.Click("btnFileExplorer");
            Assert.False(App.Do(() => App.Get<Panel>("pnlExplorer").Visible));
            App.Click("btnFileExplorer");
            Assert.True(App.Do(() => App.Get<Panel>("pnlExplorer").Visible));
        }
    }
}
