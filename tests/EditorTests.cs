/*
 * Drives the note editor through its toolbar buttons and the Ink object's setters, then reads back
 * the rich text control's selection font, colour, text, zoom factor and word-wrap flag. Every read
 * and every direct call goes through App.Do, which returns the value its delegate produces. Tests
 * that depend on editor content begin with App.NewNote. All classes in the "App" collection drive
 * the same static App.Form, so zoom, wrap or mode left by one test is still set in the next unless
 * that test resets it.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace AgileNotes.Tests
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, so these tests take turns with the
    /// other "App" classes that drive the same form.
    /// </summary>
    [Collection("App")]
    public class EditorTests
    {
        /// <summary>
        /// Tests compare this font's Bold or Style flags rather than the Font object itself.
        /// </summary>
        static Font SelectionFont()
        {
            return App.Do(() => App.Editor.SelectionFont);
        }

        [Fact]
        public void FormatTheSelectedTextOnly()
        {
            App.NewNote();
            App.Type("hello world");
            // The caret sits after the typed text with nothing selected, so Bold must stay off;
            // the button changes only selected text.
            App.Click("btnBold");
            Assert.False(SelectionFont().Bold);

            // Characters 0–5 are "hello", and the later selection (6, 5) is "world", which proves
            // the formatting stayed inside the first selection.
            App.Do(() => App.Editor.Select(0, 5));
            App.Click("btnBold");
            App.Click("btnItalic");
            App.Click("btnUnderline");
            App.Click("btnStrikeout");
            App.Click("btnRed");
            // The four style flags all end up on one selection, so each button adds its flag to
            // the current style instead of replacing it.
            Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout, SelectionFont().Style);
            Assert.Equal(Color.Red.ToArgb(), App.Do(() => App.Editor.SelectionColor.ToArgb()));
            // Red is checked both as the control's ARGB colour and as Ink.FontColor, so the button
            // must set both.
            Assert.Equal(InkFontColor.Red, App.Do(() => App.Ink.FontColor));
            App.Do(() => App.Editor.Select(6, 5));
            Assert.Equal(FontStyle.Regular, SelectionFont().Style);

            // Bullet toggles: the first click puts the bullet character and a space before the
            // text, and the second click restores the exact original text.
            App.Click("btnBullet");
            Assert.Equal("\u2022 hello world", App.Do(() => App.Editor.Text));
            App.Click("btnBullet");
            Assert.Equal("hello world", App.Do(() => App.Editor.Text));

            // The voice button is checked only through Ink.VoiceBar turning true.
            App.Click("btnVoice");
            Assert.True(App.Do(() => App.Ink.VoiceBar));
        }

        [Fact]
        public void EachToggleKeepsTheOtherFlags()
        {
            App.NewNote();
            App.Type("flags");
            App.Do(() => App.Editor.SelectAll());
            App.Do(() => { App.Ink.FontItalic = true; App.Ink.FontUnderline = true; App.Ink.FontStrikeout = true; });
            App.Do(() => App.Ink.ChangeItalic());
            Assert.Equal(FontStyle.Underline | FontStyle.Strikeout, SelectionFont().Style);
            App.Do(() => App.Ink.ChangeBold());
            App.Do(() => App.Ink.ChangeUnderline());
            Assert.Equal(FontStyle.Bold | FontStyle.Strikeout, SelectionFont().Style);
            App.Do(() => App.Ink.ChangeStrikeout());
            App.Do(() => App.Ink.ChangeItalic());
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, SelectionFont().Style);
            // The Ink flags must end in the same state as the font, with only Bold and Italic set.
            Assert.True(App.Do(() => App.Ink.FontBold && App.Ink.FontItalic && !App.Ink.FontUnderline && !App.Ink.FontStrikeout));
        }

        [Fact]
        public void ZoomMovesAlongTheSteps()
        {
            App.NewNote();
            // From 100 one zoom-in step gives 110 and a ZoomFactor of 1.1, compared to 3 decimal
            // places. btnZoomNo returns to 100 before zoom-out, so zoom-out gives 90 rather than
            // 100.
            App.Click("btnZoomIn");
            Assert.Equal(110, App.Do(() => App.Ink.Zoom));
            Assert.Equal(1.1f, App.Do(() => App.Editor.ZoomFactor), 3);
            App.Click("btnZoomNo");
            App.Click("btnZoomOut");
            Assert.Equal(90, App.Do(() => App.Ink.Zoom));
            App.Click("btnZoomNo");
            Assert.Equal(100, App.Do(() => App.Ink.Zoom));
        }

        /// <summary>
        /// 300 does not grow and 50 does not shrink, and 60, which the test name treats as off the
        /// steps, stays 60 in both directions.
        /// </summary>
        [Theory]
        [InlineData(300, "btnZoomIn", 300)]
        [InlineData(50, "btnZoomOut", 50)]
        [InlineData(60, "btnZoomIn", 60)]
        [InlineData(60, "btnZoomOut", 60)]
        public void ZoomStopsAtTheEndsAndKeepsAValueOffTheSteps(int from, string button, int to)
        {
            // Zoom is set straight on Ink, so the starting value need not be one the buttons can
            // reach.
            App.Do(() => App.Ink.Zoom = from);
            App.Click(button);
            Assert.Equal(to, App.Do(() => App.Ink.Zoom));
        }

        [Fact]
        public void UndoAndRedo()
        {
            App.NewNote();
            // A typed "\r" must come back as "\n" in Text.
            App.Type("hello world\rsecond line");
            string typed = App.Do(() => App.Editor.Text);
            Assert.Equal("hello world\nsecond line", typed);
            App.Click("btnUndo");
            string undone = App.Do(() => App.Editor.Text);
            // Undo only has to drop some tail of the typing, so any shorter prefix passes; the
            // undone text is the failure message.
            Assert.True(undone.Length < typed.Length && typed.StartsWith(undone), undone);
            App.Click("btnRedo");
            Assert.Equal(typed, App.Do(() => App.Editor.Text));
        }

        [Fact]
        public void DrawingModeSwapsThePanelsAndSetsPointerPenAndFill()
        {
            App.NewNote();
            // One click must show pnlDraw, hide pnlWriting and set Action to Drawing, Pointer to
            // Pen and View to Drawing.
            App.Click("btnDraw");
            Assert.True(App.Do(() => App.Get<Panel>("pnlDraw").Visible && !App.Get<Panel>("pnlWriting").Visible));
            Assert.Equal(ActionMode.Drawing, App.Do(() => App.Ink.Action));
            Assert.Equal(PointerMode.Pen, App.Do(() => App.Ink.Pointer));
            Assert.Equal(ViewMode.Drawing, App.Do(() => App.Ink.View));

            // btnSelect toggles the pointer between Select and Pen.
            App.Click("btnSelect");
            Assert.Equal(PointerMode.Select, App.Do(() => App.Ink.Pointer));
            App.Click("btnSelect");
            Assert.Equal(PointerMode.Pen, App.Do(() => App.Ink.Pointer));

            App.Click("btnPenGreen");
            Assert.Equal(InkFontColor.Green, App.Do(() => App.Ink.FontColor));
            // Pen width is kept in the bold flag: width 2 sets FontBold and width 1 clears it.
            App.Click("btnPenW2");
            Assert.True(App.Do(() => App.Ink.FontBold));
            App.Click("btnPenW1");
            Assert.False(App.Do(() => App.Ink.FontBold));
            App.Click("btnFillYellow");
            Assert.Equal(InkFontColor.Yellow, App.Do(() => App.Ink.FillColor));
            // "No fill" is stored as White in FillColor.
            App.Click("btnFillNone");
            Assert.Equal(InkFontColor.White, App.Do(() => App.Ink.FillColor));

            App.Click("btnSmart");
            Assert.True(App.Do(() => App.Get<Panel>("pnlWriting").Visible && !App.Get<Panel>("pnlDraw").Visible));
            Assert.Equal(ActionMode.Smart, App.Do(() => App.Ink.Action));
        }

        [Fact]
        public void WrapToPageOnAndOff()
        {
            App.NewNote();
            // Page wrap turns the control's WordWrap off and window wrap turns it back on; the
            // same button toggles between them.
            App.Click("btnWrapToPage");
            Assert.Equal(WrapMode.Page, App.Do(() => App.Ink.Wrap));
            Assert.False(App.Do(() => App.Editor.WordWrap));
            App.Click("btnWrapToPage");
            Assert.Equal(WrapMode.Window, App.Do(() => App.Ink.Wrap));
            Assert.True(App.Do(() => App.Editor.WordWrap));
        }

        [Fact]
        public void ViewAndWrapReadBackWhatWasSetAndActionSetsItsPreset()
        {
            foreach (ViewMode view in new[] { ViewMode.Typing, ViewMode.Writing, ViewMode.Drawing })
                Assert.Equal(view, App.Do(() => { App.Ink.View = view; return App.Ink.View; }));
            foreach (WrapMode wrap in new[] { WrapMode.Page, WrapMode.Window })
                Assert.Equal(wrap, App.Do(() => { App.Ink.Wrap = wrap; return App.Ink.Wrap; }));

            App.Do(() => App.Ink.Action = ActionMode.Writing);
            // Each Action preset sets View, Pointer and Layer together. Writing and Smart share
            // Typing and Select and differ only in the layer, while Drawing sets its own values
            // for all three.
            Assert.Equal(new object[] { ViewMode.Typing, PointerMode.Select, LayerMode.Writing }, App.Do(() => new object[] { App.Ink.View, App.Ink.Pointer, App.Ink.Layer }));
            App.Do(() => App.Ink.Action = ActionMode.Drawing);
            Assert.Equal(new object[] { ViewMode.Drawing, PointerMode.Pen, LayerMode.Drawing }, App.Do(() => new object[] { App.Ink.View, App.Ink.Pointer, App.Ink.Layer }));
            App.Do(() => App.Ink.Action = ActionMode.Smart);
            Assert.Equal(new object[] { ViewMode.Typing, PointerMode.Select, LayerMode.Smart }, App.Do(() => new object[] { App.Ink.View, App.Ink.Pointer, App.Ink.Layer }));
        }
    }
}
