/*
 * Backs the properties-panel section for a RemixShape17 callout: its shape, fill style, fill color
 * and opacity, and its border style, color, thickness and opacity. Each editable value has a field
 * and a property. When SetProperty reports a change, the setter forwards the new value to the
 * injected IPropertiesPanel, often with a setter object obtained from IGetPropertySetterProvider.
 * UpdateRemixShapeSectionProperties loads a RemixShapeEventArgs through those same setters.
 * Per-value revertable flags combine into IsRemixShapeRevertable, and lazily created commands ask
 * the panel to restore one value, one group, or every flagged value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using Theming;
using Theming.Colors;
using Theming.PickerControl;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
namespace WPFPropertiesPanel.ViewModel.Annotations
{
    /// <summary>
    /// Most sections below follow one pattern: a value property that pushes changes to the panel, a
    /// revertable flag whose change also re-announces IsRemixShapeRevertable, and a cached revert
    /// command.
    /// </summary>
    public class RemixShapeViewModel : ViewModelBase, IRemixShapeViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Receives every change and revert request made by this view model; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Selected combo box item for the shape; null means no shape is selected and nothing is
        /// sent to the panel.
        /// </summary>
        private CalloutShapeComboBoxItem _currentRemixShape;
        private bool _isRemixShapeShapeRevertable;
        private ICommand _revertRemixShapeShapeCommand;

        /// <summary>
        /// Backing fields grouped by section; each value field is paired with a revertable flag and
        /// a revert command created on first access.
        /// </summary>
        private RemixCalloutFillStyle _currentRemixShapeFillStyle;
        private Color _remixShapeFillColor;
        private bool _isRemixShapeFillColorRevertable;
        private ICommand _revertRemixShapeFillColorCommand;
        private double _remixShapeFillOpacity;
        private bool _isRemixShapeFillOpacityRevertable;
        private ICommand _RevertRemixShapeFillOpacityCommand;

        private RemixCalloutStrokeStyle _currentRemixShapeStrokeStyle;
        private Color _remixShapeBorderColor;
        private bool _isRemixShapeBorderRevertable;
        private ICommand _revertRemixShapeBorderCommand;
        private double _remixShapeBorderThickness;
        private bool _isRemixShapeBorderThicknessRevertable;
        private ICommand _RevertRemixShapeBorderThicknessCommand;
        private double _remixShapeBorderOpacity;
        private bool _isRemixShapeBorderOpacityRevertable;
        private ICommand _revertRemixShapeBorderOpacityCommand;

        /// <summary>
        /// Supplies the setter objects passed to the panel: GetPropertySetter for changes and
        /// GetRevertPropertySetter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Gets the theme picker view model for the Callout properties panel.
        /// </summary>
        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
        /// <summary>
        /// Gets the theme color palette factory.
        /// </summary>
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        /// <summary>
        /// Gets the view model used to maintain the state for all color pickers.
        /// </summary>
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        /// <summary>
        /// Stored from the constructor and exposed to satisfy IHistoryFreezerProvider; this class
        /// does not call it itself.
        /// </summary>
        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// Gets the view model used to maintain the currently selected callout.
        /// </summary>
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        /// <summary>
        /// Gets the selection state of the timeline (what objects are currently selected).
        /// </summary>
        public ITimelineSelectionState TimelineSelectionState { get; }
        /// <summary>
        /// The view model used for interactions with the presets control.
        /// </summary>
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        /// <summary>
        /// Initializes a new instance of the <see cref="RemixShapeViewModel"/> class.
        /// </summary>
        /// <param name="propertiesPanel">The callout properties panel.</param>
        public RemixShapeViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IThemePickerFactory themePickerFactory,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IHistoryFreezer historyFreezer,
            IColorPickerStateViewModel colorPickerStateViewModel,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
            ITimelineSelectionState timelineSelectionState,
            IPresetableAnnotationViewModel presetableAnnotationViewModel)
        {
            // Each dependency is checked for null before the object is usable, so a missing
            // argument fails here with ArgumentNullException rather than on first use.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));

            // The factory is needed only to build the theme picker below and is not stored, so it
            // gets a separate check before that call.
            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        #region Remix Shape
        /// <summary>
        /// Selected shape item; a changed, non-null value is translated to its file through
        /// CalloutConverter.RemixCalloutShapeToFileMap and applied to the callout with the "remix"
        /// argument.
        /// </summary>
        public CalloutShapeComboBoxItem CurrentRemixShape
        {
            get
            {
                return _currentRemixShape;
            }
            set
            {
                // Setting the same item again, or null, sends nothing to the panel.
                if (SetProperty(ref _currentRemixShape, value))
                {
                    if (_currentRemixShape != null)
                    {
                        _propertiesPanel.ChangeCalloutType(CalloutType.RemixShape17,
                            CalloutConverter.RemixCalloutShapeToFileMap[_currentRemixShape.CalloutShape],
                            "remix");
                    }
                }
            }
        }
        /// <summary>
        /// Swatches start visible, so they stay shown until an update reports an indeterminate
        /// color.
        /// </summary>
        private bool _showRemixShapeFillColorSwatch = true;
        private bool _showRemixShapeBorderColorSwatch = true;  
        /// <summary>
        /// Whether the shape can be reverted; the setter also raises a change for the computed
        /// IsRemixShapeRevertable, which has no backing field of its own.
        /// </summary>
        public bool IsRemixShapeShapeRevertable
        {
            get
            {
                return _isRemixShapeShapeRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeShapeRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }
        /// <summary>
        /// Created on first access and cached, so bindings always receive the same instance;
        /// CanExecute always returns true, so the button is never disabled by the command.
        /// </summary>
        public ICommand RevertRemixShapeShapeCommand
        {
            get
            {
                if (_revertRemixShapeShapeCommand == null)
                {
                    _revertRemixShapeShapeCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutShape(CalloutType.RemixShape17);
                        },
                        () =>
                        {
                            return true;
                        }
                    );
                }

                return _revertRemixShapeShapeCommand;
            }
        }
        #endregion

        #region Remix Shape fill style
        /// <summary>
        /// Changed fill styles go to the panel as strings through
        /// CalloutConverter.FillStyleToString.
        /// </summary>
        public RemixCalloutFillStyle CurrentRemixShapeFillStyle
        {
            get
            {
                return _currentRemixShapeFillStyle;
            }
            set
            {
                if (SetProperty(ref _currentRemixShapeFillStyle, value))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixShape17,
                        PropertyType.RemixCalloutFillStyle,
                        CalloutConverter.FillStyleToString(_currentRemixShapeFillStyle));
                }
            }
        }
        #endregion

        #region Remix Shape fill color
        /// <summary>
        /// A changed fill color is written to RemixCalloutShapeFillColor using the setter for the
        /// ColorPicker category.
        /// </summary>
        public Color RemixShapeFillColor
        {
            get
            {
                return _remixShapeFillColor;
            }
            set
            {
                if (SetProperty(ref _remixShapeFillColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(
                        CalloutType.RemixShape17,
                        CalloutPropertyType.RemixCalloutShapeFillColor,
                        _remixShapeFillColor,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.ColorPicker));
                }
            }
        }
        /// <summary>
        /// Only toggles visibility; the value is not sent to the panel.
        /// </summary>
        public bool ShowRemixShapeFillColorSwatch
        {
            get
            {
                return _showRemixShapeFillColorSwatch;
            }
            set
            {
                SetProperty(ref _showRemixShapeFillColorSwatch, value);
            }
        }
        public bool IsRemixShapeFillRevertable
        {
            get
            {
                return _isRemixShapeFillColorRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeFillColorRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }
        /// <summary>
        /// Reverts the whole set in PropertyComponentsProvider.FillColorPropertyTypes, not only the
        /// single color property.
        /// </summary>
        public ICommand RevertRemixShapeFillColorCommand
        {
            get
            {
                if (_revertRemixShapeFillColorCommand == null)
                {
                    _revertRemixShapeFillColorCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValues(
                                PropertyComponentsProvider.FillColorPropertyTypes,
                                CalloutType.RemixShape17,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () =>
                        {
                            return true;
                        }
                    );
                }

                return _revertRemixShapeFillColorCommand;
            }
        }
        /// <summary>
        /// Holds the UI value; the panel receives it divided by 100, so 50 is written as 0.5 and
        /// 100 as 1.
        /// </summary>
        public double RemixShapeFillOpacity
        {
            get
            {
                return _remixShapeFillOpacity;
            }
            set
            {
                if (SetProperty(ref _remixShapeFillOpacity, value))
                {
                    // The division produces a double, so intermediate values keep their fraction,
                    // for example 37 becomes 0.37.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixShape17,
                       PropertyType.RemixCalloutShapeFillOpacity,
                        _remixShapeFillOpacity / 100,
                       _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.ColorPicker));
                }
            }
        }
        public bool IsRemixShapeFillOpacityRevertable
        {
            get
            {
                return _isRemixShapeFillOpacityRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeFillOpacityRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }
        /// <summary>
        /// Reverts only RemixCalloutShapeFillOpacity, unlike the fill color command, which reverts
        /// a group.
        /// </summary>
        public ICommand RevertRemixShapeFillOpacityCommand
        {
            get
            {
                if (_RevertRemixShapeFillOpacityCommand == null)
                {
                    _RevertRemixShapeFillOpacityCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValue(
                                PropertyType.RemixCalloutShapeFillOpacity,
                                CalloutType.RemixShape17,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () =>
                        {
                            return true;
                        }
                   );
                }

                return _RevertRemixShapeFillOpacityCommand;
            }
        }
        #endregion

        #region Remix Shape border style
        /// <summary>
        /// Changed stroke styles go to the panel as strings through
        /// CalloutConverter.StrokeStyleToString, stored under RemixCalloutBorderStyle.
        /// </summary>
        public RemixCalloutStrokeStyle CurrentRemixShapeStrokeStyle
        {
            get
            {
                return _currentRemixShapeStrokeStyle;
            }
            set
            {
                if (SetProperty(ref _currentRemixShapeStrokeStyle, value))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixShape17,
                        PropertyType.RemixCalloutBorderStyle,
                        CalloutConverter.StrokeStyleToString(_currentRemixShapeStrokeStyle));
                }
            }
        }
        #endregion

        #region Remix Shape border color
        /// <summary>
        /// A changed border color is written to RemixCalloutShapeBorderColor, mirroring the fill
        /// color path.
        /// </summary>
        public Color RemixShapeBorderColor
        {
            get
            {
                return _remixShapeBorderColor;
            }
            set
            {
                if (SetProperty(ref _remixShapeBorderColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(
                        CalloutType.RemixShape17,
                        CalloutPropertyType.RemixCalloutShapeBorderColor,
                        _remixShapeBorderColor,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.ColorPicker));
                }
            }
        }
        public bool ShowRemixShapeBorderColorSwatch
        {
            get
            {
                return _showRemixShapeBorderColorSwatch;
            }
            set
            {
                SetProperty(ref _showRemixShapeBorderColorSwatch, value);
            }
        }
        public bool IsRemixShapeBorderRevertable
        {
            get
            {
                return _isRemixShapeBorderRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeBorderRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }
        /// <summary>
        /// Reverts the set in PropertyComponentsProvider.BorderColorPropertyTypes.
        /// </summary>
        public ICommand RevertRemixShapeBorderCommand
        {
            get
            {
                if (_revertRemixShapeBorderCommand == null)
                {
                    _revertRemixShapeBorderCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValues(
                                PropertyComponentsProvider.BorderColorPropertyTypes,
                                CalloutType.RemixShape17,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () =>
                        {
                            return true;
                        }
                    );
                }

                return _revertRemixShapeBorderCommand;
            }
        }
        #endregion

        #region Remix Shape border thickness
        /// <summary>
        /// Thickness is passed to the panel unscaled, unlike the two opacity values; it uses the
        /// ColorPicker category setter like the other double properties.
        /// </summary>
        public double RemixShapeBorderThickness
        {
            get
            {
                return _remixShapeBorderThickness;
            }
            set
            {
                if (SetProperty(ref _remixShapeBorderThickness, value))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixShape17,
                        PropertyType.RemixCalloutBorderThickness,
                        _remixShapeBorderThickness,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.ColorPicker));
                }
            }
        }
        public bool IsRemixShapeBorderThicknessRevertable
        {
            get
            {
                return _isRemixShapeBorderThicknessRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeBorderThicknessRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }
        public ICommand RevertRemixShapeBorderThicknessCommand
        {
            get
            {
                if (_RevertRemixShapeBorderThicknessCommand == null)
                {
                    _RevertRemixShapeBorderThicknessCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValue(
                                PropertyType.RemixCalloutBorderThickness,
                                CalloutType.RemixShape17,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () =>
                        {
                            return true;
                        }
                   );
                }

                return _RevertRemixShapeBorderThicknessCommand;
            }
        }
        #endregion

        #region Remix Shape border opacity
        /// <summary>
        /// Same scaling as fill opacity: a UI value of 80 is written as 0.8 to
        /// RemixCalloutShapeBorderOpacity.
        /// </summary>
        public double RemixShapeBorderOpacity
        {
            get
            {
                return _remixShapeBorderOpacity;
            }
            set
            {
                if (SetProperty(ref _remixShapeBorderOpacity, value))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixShape17,
                        PropertyType.RemixCalloutShapeBorderOpacity,
                        _remixShapeBorderOpacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.ColorPicker));
                }
            }
        }
        public bool IsRemixShapeBorderOpacityRevertable
        {
            get
            {
                return _isRemixShapeBorderOpacityRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixShapeBorderOpacityRevertable, value))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }
        public ICommand RevertRemixShapeBorderOpacityCommand
        {
            get
            {
                if (_revertRemixShapeBorderOpacityCommand == null)
                {
                    _revertRemixShapeBorderOpacityCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutSectionPropertyValue(
                                PropertyType.RemixCalloutShapeBorderOpacity,
                                CalloutType.RemixShape17,
                                _getPropertySetterProvider.GetRevertPropertySetter());
                        },
                        () =>
                        {
                            return true;
                        }
                    );
                }

                return _revertRemixShapeBorderOpacityCommand;
            }
        }
        #endregion
        /// <summary>
        /// True when any of the six section flags is true; because it is computed, each flag setter
        /// raises its change notification explicitly.
        /// </summary>
        public bool IsRemixShapeRevertable
        {
            get
            {
                return IsRemixShapeShapeRevertable ||
                    IsRemixShapeFillRevertable ||
                    IsRemixShapeFillOpacityRevertable ||
                    IsRemixShapeBorderRevertable ||
                    IsRemixShapeBorderThicknessRevertable ||
                    IsRemixShapeBorderOpacityRevertable;
            }
        }
        private ICommand _revertRemixShapeCommand;
        /// <summary>
        /// Reverts everything currently flagged in one panel call through RevertRemixShape; created
        /// once and always executable.
        /// </summary>
        public ICommand RevertRemixShapeCommand
        {
            get
            {
                if (_revertRemixShapeCommand == null)
                {
                    _revertRemixShapeCommand = new RelayCommand(
                       () =>
                       {
                           RevertRemixShape();
                       },
                       () =>
                       {
                           return true;
                       }
                   );
                }

                return _revertRemixShapeCommand;
            }
        }
        /// <summary>
        /// Builds a single revert request from the current flags instead of invoking each section's
        /// command.
        /// </summary>
        private void RevertRemixShape()
        {
            // The shape flag travels separately as a boolean; only property types go into the
            // list.
            bool shapeRevertable = IsRemixShapeShapeRevertable;
            // List order is fill color group, fill opacity, border color group, border opacity,
            // border thickness. For example, with only fill opacity and thickness flagged, the
            // list is [RemixCalloutShapeFillOpacity, RemixCalloutBorderThickness].
            List<PropertyType> properties = new List<PropertyType>();
            if (IsRemixShapeFillRevertable)
            {
                properties.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);
            }
            if (IsRemixShapeFillOpacityRevertable)
            {
                properties.Add(PropertyType.RemixCalloutShapeFillOpacity);
            }
            if (IsRemixShapeBorderRevertable)
            {
                properties.AddRange(PropertyComponentsProvider.BorderColorPropertyTypes);
            }
            if (IsRemixShapeBorderOpacityRevertable)
            {
                properties.Add(PropertyType.RemixCalloutShapeBorderOpacity);
            }
            if (IsRemixShapeBorderThicknessRevertable)
            {
                properties.Add(PropertyType.RemixCalloutBorderThickness);
            }

            // Called even when nothing is flagged, in which case the list is empty and
            // shapeRevertable is false.
            _propertiesPanel.RevertCallout(shapeRevertable, properties, _getPropertySetterProvider.GetRevertPropertySetter(), CalloutType.RemixShape17);       
        }
        /// <summary>
        /// Loads the section from event data through the public setters. Any value that differs
        /// from the current one is therefore also forwarded to the panel by those setters.
        /// </summary>
        public void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args)
        {
            // The shape is resolved first, from the file name in args.Shape to a combo box item.
            UpdateCurrentRemixShape(args);
            // Hidden while the selected callouts' fill colours differ.
            ShowRemixShapeFillColorSwatch = !args.FillColorIsIndeterminate;
            RemixShapeFillColor = args.FillColor;
            RemixShapeFillOpacity = args.FillOpacity;
            RemixShapeBorderColor = args.BorderColor;
            RemixShapeBorderOpacity = args.BorderOpacity;
            // Hidden while the selected callouts' border colours differ.
            ShowRemixShapeBorderColorSwatch = !args.BorderColorIsIndeterminate;
            // The checked cast truncates toward zero, so 2.7 becomes 2. A NaN value, or one
            // outside the int range, throws OverflowException.
            RemixShapeBorderThickness = checked((int)args.BorderThickness);
            // Each flag that changes raises its own notification and one for
            // IsRemixShapeRevertable, so this block can raise up to six aggregate notifications.
            IsRemixShapeShapeRevertable = args.IsShapeRevertable;
            IsRemixShapeFillRevertable = args.FillRevertable;
            IsRemixShapeFillOpacityRevertable = args.IsFillOpacityRevertable;
            IsRemixShapeBorderRevertable = args.IsBorderRevertable;
            IsRemixShapeBorderThicknessRevertable = args.IsBorderThicknessRevertable;
            IsRemixShapeBorderOpacityRevertable = args.IsBorderOpacityRevertable;

            // The styles are converted from strings and set last; a changed value is sent back to
            // the panel as a string.
            CurrentRemixShapeFillStyle = CalloutConverter.StringToFillStyle(args.FillStyle);
            CurrentRemixShapeStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);
        }
        /// <summary>
        /// Maps a shape file name back to one of the RemixCalloutInfoProvider.RemixShapes items; a
        /// null or empty name clears the selection.
        /// </summary>
        private void UpdateCurrentRemixShape(RemixShapeEventArgs args)
        {
            if (string.IsNullOrEmpty(args.Shape))
            {
                CurrentRemixShape = null;
                return;
            }
            string textRemixShape;
            // The result of TryGetValue is ignored; if the lookup fails, textRemixShape is left
            // null and the loop below looks for an item whose CalloutShape is null.
            CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(args.Shape, out textRemixShape);
            
            // The first item with a matching CalloutShape is selected. If none matches, the method
            // returns without touching CurrentRemixShape, so the previous selection remains.
            foreach(CalloutShapeComboBoxItem remixShape in RemixCalloutInfoProvider.RemixShapes)
            {
                if (remixShape.CalloutShape == textRemixShape)
                {
                    CurrentRemixShape = remixShape;
                    return;
                }
            }
          
        }
    }
}
