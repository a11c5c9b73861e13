namespace AgileNotes
{
    /// <summary>
    /// The presets of RichInkControl.Action, each setting the view, the pointer and the layer.
    /// </summary>
    public enum ActionMode
    {
        Smart,
        Writing,
        Drawing
    }

    public enum ViewMode
    {
        Typing,
        Writing,
        Drawing
    }

    public enum PointerMode
    {
        Select,
        Pen,
        Space
    }

    public enum LayerMode
    {
        Smart,
        Writing,
        Drawing,
        Links,
        SmartLinks
    }

    public enum PageStyleMode
    {
        Yellow,
        DottedLines,
        GridLines,
        RuledLines,
        TopMargin,
        LeftMargin,
        TopLeftMargin,
        None
    }

    public enum WrapMode
    {
        Window,
        Page
    }

    /// <summary>
    /// Each value is the ink window's index of that colour in its 16-colour palette.
    /// </summary>
    public enum InkFontColor
    {
        Black = 0,
        Blue = 1,
        Green = 2,
        Aqua = 3,
        Red = 4,
        Yellow = 6,
        LightGray = 7,
        LightGreen = 10,
        White = 15
    }

    /// <summary>
    /// The formats a note is read and written in, in the order of SaveBox's list.
    /// </summary>
    public enum FileFormat
    {
        Pwi,
        Rtf,
        Txt
    }
}
