/*
 * Supplies fixed option lists for remix callouts: shapes that carry text, plain shapes, stroke
 * styles and fill styles. Each list is built once by a static initializer, and every read returns
 * that same instance. Shape items are created with a null file name and the "remix" type.
 * CalloutShapeComboBoxItem therefore stores the shape string as the file name as well.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Annotations;

namespace WPFPropertiesPanel
{
    [ExcludeFromCodeCoverage]
    public static class RemixCalloutInfoProvider
    {
        /// <summary>
        /// Seven text-bearing shapes. They are listed separately from RemixShapes so callers can
        /// offer the two groups apart.
        /// </summary>
        public static IEnumerable<CalloutShapeComboBoxItem> RemixShapesWithText { get; } = new List<CalloutShapeComboBoxItem>
        {
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixSpeechBubble1, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixSpeechBubble2, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixThoughtBubble1, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixThoughtBubble2, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextArrow1, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextArrow2, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTextRectangle, "remix"),
        };

        public static IEnumerable<CalloutShapeComboBoxItem> RemixShapes { get; } = new List<CalloutShapeComboBoxItem>
        {
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixEllipse, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixStar, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixRectangle, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixOctagon, "remix"),
            new CalloutShapeComboBoxItem(null, CalloutConverter.RemixTriangle, "remix"),
        };

        /// <summary>
        /// Plain enum values, unlike the fill styles below, which pair each style with a display
        /// string.
        /// </summary>
        public static IEnumerable<RemixCalloutStrokeStyle> AvailableRemixCalloutStrokeStyles { get; } = new List<RemixCalloutStrokeStyle>
        {
            RemixCalloutStrokeStyle.Straight,
            RemixCalloutStrokeStyle.Rounded,
            RemixCalloutStrokeStyle.Rough,
            RemixCalloutStrokeStyle.HandDrawn,
            RemixCalloutStrokeStyle.Pencil
        };
        /// <summary>
        /// The display strings are read from Resources once, when the static list is built, and are
        /// kept for the life of the process.
        /// </summary>
        public static IEnumerable<RemixCalloutStyleComboBoxItem> AvailableRemixCalloutFillStyles { get; } = new List<RemixCalloutStyleComboBoxItem>
        {
            new RemixCalloutStyleComboBoxItem()
            {
                Style = RemixCalloutFillStyle.Solid,
                DisplayString = Resources.IDS_Solid
            },
            new RemixCalloutStyleComboBoxItem()
            {
                Style = RemixCalloutFillStyle.Gradient,
                DisplayString = Resources.IDS_Gradient
            }
        };
    }
}
