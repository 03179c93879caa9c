// Stand-in for the maker's WPFCommonFiles.DataTypes.CalloutCategory: plain shapes, or shapes that hold text.
namespace WPFCommonFiles.DataTypes
{
    public enum CalloutCategory
    {
        classic,
        speech
    }
}
