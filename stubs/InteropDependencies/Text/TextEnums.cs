// Stand-in for the host's InteropDependencies.Text enums: the alignment and style of callout text.
namespace InteropDependencies.Text
{
    public enum FontHorizontalAlignment
    {
        Left,
        Center,
        Right
    }

    public enum FontVerticalAlignment
    {
        Top,
        Center,
        Bottom
    }

    public enum TextFontStyle
    {
        Regular,
        Italic,
        Bold,
        BoldItalic
    }
}
