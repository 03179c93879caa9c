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
        /// Recomputed on every read, so it follows the current resource culture.
        /// </summary>
        public string DisplayName => ToDisplayName();
        
        private string ToDisplayName()
        {
            switch (Type)
            {
                case CursorPathInterpolaterType.EaseBoth:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseBoth;
                case CursorPathInterpolaterType.EaseIn:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseIn;
                case CursorPathInterpolaterType.EaseOut:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseOut;
                case CursorPathInterpolaterType.EaseNone:
                    return Resources.IDS_Cursor_Path_Interpolater_Type_EaseNone;
                // Types without a mapped resource show an empty name instead of throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
