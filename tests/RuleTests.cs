/*
 * Tests File2's rule for adding the .pwi extension and the extension check of Ink.GetFileFormat.
 * File2 is used directly on disk, while GetFileFormat is called through App.Do.
 */
using System.IO;
using Xunit;

namespace AgileNotes.Tests
{
    public class RuleTests
    {
        [Fact]
        public void File2AddsTheNoteExtensionWhereTheLastOneIsNotExactlyPwi()
        {
            // The folder is deleted and made again so files from earlier runs cannot affect
            // Exists.
            string dir = Path.Combine(Path.GetTempPath(), "AgileNotesTests", "file2") + "/";
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            File.WriteAllText(dir + "notes.pwi", "");
            File.WriteAllText(dir + "a.txt.pwi", "");
            Assert.True(File2.Exists(dir + "notes"));
            Assert.True(File2.Exists(dir + "notes.pwi"));
            // "a.txt" ends in txt, so File2 looks for a.txt.pwi. "notes.PWI" is not exactly pwi,
            // so it becomes notes.PWI.pwi, which does not exist.
            Assert.True(File2.Exists(dir + "a.txt"));
            Assert.False(File2.Exists(dir + "notes.PWI"));

            // Move, Copy and Delete apply the same rule to every name, so "copy" becomes copy.pwi.
            File2.Move(dir + "notes", dir + "moved.pwi");
            Assert.True(File.Exists(dir + "moved.pwi"));
            File2.Copy(dir + "moved.pwi", dir + "copy");
            Assert.True(File.Exists(dir + "copy.pwi"));
            File2.Delete(dir + "copy");
            Assert.False(File.Exists(dir + "copy.pwi"));
        }

        /// <summary>
        /// txt matches in any case, and an unknown extension such as .doc falls back to Pwi.
        /// </summary>
        [Theory]
        [InlineData("a.rtf", FileFormat.Rtf)]
        [InlineData("a.TXT", FileFormat.Txt)]
        [InlineData("a.pwi", FileFormat.Pwi)]
        [InlineData("a.doc", FileFormat.Pwi)]
        public void TheFileFormatFollowsTheExtension(string file, FileFormat format)
        {
            Assert.Equal(format, App.Do(() => App.Ink.GetFileFormat(file)));
        }
    }
}
