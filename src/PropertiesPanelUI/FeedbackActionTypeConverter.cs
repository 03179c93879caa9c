/*
 * Maps a feedback action enum value to its localized label from the resources. Anything that is
 * not a FeedbackActionType gives null. ConvertBack throws NotSupportedException, so this converter
 * only works in the display direction.
 */
using InteropDependencies.PropertiesPanel;
using System;
using System.Globalization;
using System.Windows.Data;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
    public class FeedbackActionTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(!(value is FeedbackActionType))
            {
                return null;
            }

            switch ((FeedbackActionType)value)
            {
                case FeedbackActionType.Continue:
                    return Resources.IDS_Quiz_Feedback_Action_Continue;
                case FeedbackActionType.GoToUrl:
                    return Resources.IDS_Quiz_Feedback_Action_GoToUrl;
                case FeedbackActionType.JumpToMarker:
                    return Resources.IDS_Quiz_Feedback_Action_JumpToMarker;
                case FeedbackActionType.JumpToTime:
                    return Resources.IDS_Quiz_Feedback_Action_JumpToTime;
                // Enum values outside the four listed cases, such as integers cast to the enum,
                // fall back to the Continue label.
                default:
                    return Resources.IDS_Quiz_Feedback_Action_Continue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
