/*
 * Pairs a cursor path interpolater type with a localized display name, which is looked up from
 * string resources each time DisplayName is read.
 */
using InteropDependencies.CursorPath;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorPathInterpolaterTypeItem
    {
        public CursorPathInterpolaterType Type { get; }

        public CursorPathInterpolaterTypeItem(CursorPathInterpolaterType type)
        {
            Type = type;
        }

        /// <summary>
        /// This is computed on every read, and nothing is cached.
        /// </summary>
        public string DisplayName => ToDisplayName();
        
        private string ToDisplayName()
        {
            // Each of the eight listed types maps to its own resource string; for example, EaseIn
            // maps to the EaseIn resource entry.
            switch (Type)
            {
                case CursorPathInterpolaterType.Bezier:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_Bezier;
                case CursorPathInterpolaterType.Adaptive:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_Adaptive;
                case CursorPathInterpolaterType.Minimal:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_Minimal;
                case CursorPathInterpolaterType.Averaged:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_Averaged;
                case CursorPathInterpolaterType.EaseBoth:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseBoth;
                case CursorPathInterpolaterType.EaseIn:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseIn;
                case CursorPathInterpolaterType.EaseOut:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseOut;
                case CursorPathInterpolaterType.EaseNone:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseNone;
                // Any enum value not listed, such as one cast from an integer, displays as an
                // empty string instead of throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
