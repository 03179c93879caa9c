/*
 * View model for a callout entry: it holds fill and outline colors with their alpha bytes, fill
 * and outline flags, and a selected shape taken from one of two static shape lists. The
 * constructor derives the callout category from the shape string first, then uses that category to
 * choose which list to search for the selected shape. Assigning a new, non-null
 * SelectedRemixCallout sends a shape change to the gate, using the file-side name from
 * CalloutConverter. As a result, both construction and CopyProperties can push a shape change when
 * a match is found. The colors have private setters and change only in the constructor and in
 * CopyProperties.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Media;

    using InteropDependencies.Project;
    using InteropDependencies.QuickProperties;
    using Theming.Colors;
    using WPFCommonFiles.Analytics;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Interfaces;
    using WPFCommonFiles.ViewModel;
    using WPFPropertiesPanel.ViewModel;

    [DebuggerDisplay("QuickPropertiesCalloutViewModel Label: {Label}; FillColor: {FillColor}; Callout: {SelectedRemixCallout}")]
    public class QuickPropertiesCalloutViewModel : BaseQuickPropertyViewModel, IHistoryFreezerProvider
    {
        private readonly IQuickProperties _quickPropertiesGate;

        /// <summary>
        /// Both alpha bytes are set from the A channel of the matching color at every assignment in
        /// this class.
        /// </summary>
        private byte _fillColorAlpha;
        private byte _outlineAlpha;
        private Color _fillColor;

        private bool _hasFill;
        private bool _hasOutline;
        private Color _outlineColor;

        /// <summary>
        /// Classic when the mapped shape appears in RemixShapes, speech otherwise; it is set once
        /// in the constructor, and CopyProperties does not update it.
        /// </summary>
        private CalloutCategory _calloutCategory;

        private CalloutShapeComboBoxItem _selectedRemixCallout;

        public IHistoryFreezer HistoryFreezer { get; }

        public IEnumerable<CalloutShapeComboBoxItem> RemixShapes { get; private set; }
        public IEnumerable<CalloutShapeComboBoxItem> RemixShapesWithText { get; private set; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

        public QuickPropertiesCalloutViewModel(
            IQuickProperties quickPropertiesGate,
            IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            int index,
            string label,
            Color fillColor,
            string shape,
            Color outlineColor,
            bool hasFill,
            bool hasOutline,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker) : base(index, label, editingAnalyticsEventTrackerTracker)
        {

            _quickPropertiesGate = quickPropertiesGate;

            // The lists must be assigned before SetCalloutCategory and SetRemixShapeFromString
            // run, because both search them.
            RemixShapes = RemixCalloutInfoProvider.RemixShapes;
            RemixShapesWithText = RemixCalloutInfoProvider.RemixShapesWithText;

            ColorPickerStateViewModel = colorPickerStateViewModel;

            HistoryFreezer = historyFreezer;

            ThemeColorPaletteFactory = themeColorPaletteFactory;

            _fillColor = fillColor;
            _fillColorAlpha = fillColor.A;

            _outlineColor = outlineColor;
            _outlineAlpha = outlineColor.A;

            // The flags are set through their properties rather than their fields, so SetProperty
            // handles them just as later changes are handled.
            HasFill = hasFill;
            HasOutline = hasOutline;

            // The category must be set first, because SetRemixShapeFromString reads
            // _calloutCategory to choose which list to search.
            SetCalloutCategory(shape);
            SetRemixShapeFromString(shape);
        }

        public Color FillColor { get { return _fillColor; } private set { SetProperty(ref _fillColor, value); } }

        public bool HasFill
        {
            get => _hasFill;
            set
            {
                _ = SetProperty(ref _hasFill, value);
            }
        }

        public bool HasOutline
        {
            get => _hasOutline;
            set
            {
                _ = SetProperty(ref _hasOutline, value);
            }
        }

        public Color OutlineColor { get { return _outlineColor; } private set { SetProperty(ref _outlineColor, value); } }

        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                CopyBaseProperties(vm);

                // The cast throws InvalidCastException if the source is not a callout view model.
                var vmCallout = (QuickPropertiesCalloutViewModel)vm;

                // Each alpha field is refreshed before its color is set, so the two stay in step.
                _fillColorAlpha = vmCallout.FillColor.A;
                FillColor = vmCallout.FillColor;

                _outlineAlpha = vmCallout.OutlineColor.A;
                OutlineColor = vmCallout.OutlineColor;

                // If this differs from the current shape, the setter also sends the new shape to
                // the gate.
                SelectedRemixCallout = vmCallout.SelectedRemixCallout;
                HasFill = vmCallout.HasFill;
                HasOutline = vmCallout.HasOutline;
            });
        }

        public IEnumerable<CalloutShapeComboBoxItem> AvailableRemixCallouts
        {
            get
            {
                // Computed on every read from the category fixed at construction; no change
                // notification is raised for this property.
                return GetRemixShapesFromCategory(_calloutCategory);
            }
        }

        public CalloutShapeComboBoxItem SelectedRemixCallout
        {
            get => _selectedRemixCallout;
            set
            {
                // The gate is called only when SetProperty reports a change and the new value is
                // non-null; clearing the selection sends nothing.
                if (SetProperty(ref _selectedRemixCallout, value) && value != null)
                {
                    _ = _quickPropertiesGate.ChangeQuickPropertiesShape(
                       Index,
                       CalloutConverter.RemixCalloutShapeToFileMap[_selectedRemixCallout.CalloutShape]);
                }
            }
        }

        private IEnumerable<CalloutShapeComboBoxItem> GetRemixShapesFromCategory(CalloutCategory calloutCategory)
        {
            // Any category other than classic, here speech, gets the list with text.
            return calloutCategory != CalloutCategory.classic ? RemixShapesWithText : RemixShapes;
        }

        /// <summary>
        /// Turns a file-side shape name into a CalloutShape key. Null or empty input, and names
        /// missing from RemixCalloutFileToShapeMap, all yield string.Empty, because a failed
        /// TryGetValue leaves mappedShape null.
        /// </summary>
        private string GetShapeFromShapeMap(string shape)
        {
            if (string.IsNullOrEmpty(shape))
            {
                return string.Empty;
            }

            CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(shape, out var mappedShape);
            return mappedShape ?? string.Empty;
        }

        private void SetRemixShapeFromString(string shape)
        {
            string shapeFromMap = GetShapeFromShapeMap(shape);

            // Same choice of list as GetRemixShapesFromCategory.
            var availableShapes = (_calloutCategory == CalloutCategory.classic)
                ? RemixShapes
                : RemixShapesWithText;

            // FirstOrDefault yields null when no item matches, so no shape is selected and the
            // setter makes no gate call.
            SelectedRemixCallout = availableShapes.FirstOrDefault(x => x.CalloutShape == shapeFromMap);
        }

        private void SetCalloutCategory(string shape)
        {
            string shapeFromMap = GetShapeFromShapeMap(shape);

            // A shape whose mapped name matches no item in RemixShapes, including an unmapped
            // name, is treated as speech.
            _calloutCategory = RemixShapes.FirstOrDefault(c => c.CalloutShape == shapeFromMap) == null
                ? CalloutCategory.speech
                : CalloutCategory.classic;
        }
    }
}
