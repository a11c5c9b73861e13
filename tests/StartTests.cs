/*
 * Deleting the settings file next to the test assembly makes App.Start a first run. The explorer
 * must then open at "/" and store it as DefaultRootFolder. The root list must include tmp with no
 * "..", the menu must be labelled "Menu", and the writing panel and richEdit must be visible.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AgileNotes.Tests
{
    [Collection("App")]
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsTheRootAndStoresItAsHome()
        {
            File.Delete(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "AgileNotes.settings"));
            App.Start();

            FileListExplorer explorer = App.Explorer;
            Assert.Equal("/", explorer.path);
            Assert.Equal("/", App.Form.DefaultRootFolder);
            string[] rows = App.Do(() => explorer.List.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.Contains("tmp", rows);
            Assert.DoesNotContain("..", rows);
            Assert.Equal("Menu", App.Get<MenuItem>("mnuMain").Text);
            Assert.True(App.Do(() => App.Get<Panel>("pnlWriting").Visible && App.Get<RichInkControl>("richEdit").Visible));
        }
    }
}
