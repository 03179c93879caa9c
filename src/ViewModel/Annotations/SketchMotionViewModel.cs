/*
 * View model for the sketch-motion section of the properties panel.
 * UpdateSketchMotionCalloutSectionProperties assigns each public property from event args. Setters
 * that see a change forward the value to IPropertiesPanel with a setter from
 * IGetPropertySetterProvider; thickness and draw time are forwarded only when IsReady. Revert
 * flags from the args decide which properties RevertSketchMotion sends back for reverting, and
 * each section also has its own revert command. Constructor collaborators are exposed for
 * bindings, and HistoryFreezer satisfies IHistoryFreezerProvider.
 */
using Interop.UICore.Annotations;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    //  In this context:
    //      Callout == "creator content" or "annotation" object that's placed on top of the video in the production
    //      Sketch Motion ~= only the Callout has the properties that are meant for this ViewModel
    public class SketchMotionViewModel : ViewModelBase, IHistoryFreezerProvider
    {
        public IHistoryFreezer HistoryFreezer { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming it.
        /// </summary>
        public SketchMotionViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider, IHistoryFreezer historyFreezer, 
            IColorPickerStateViewModel colorPickerStateViewModel, IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableAnnotationViewModel presetableAnnotationViewModel, 
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
        }

        private double _sketchMotionCalloutBorderThickness;
        public double SketchMotionCalloutBorderThickness
        {
            get => _sketchMotionCalloutBorderThickness;
            set
            {
                // Sent only on a real change and only while IsReady, as AnnotationThickness on
                // sketch callouts through the annotation property setter.
                if (SetProperty(ref _sketchMotionCalloutBorderThickness, value))
                {
                    if (_propertiesPanel.IsReady)
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Sketch,
                        PropertyType.AnnotationThickness,
                        _sketchMotionCalloutBorderThickness,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
                    }
                }
            }
        }

        /// <summary>
        /// Set only from the event args. RevertSketchMotion reads it to decide whether
        /// AnnotationThickness is included.
        /// </summary>
        private bool _isSketchMotionBorderThicknessRevertable;
        public bool IsSketchMotionBorderThicknessRevertable
        {
            get => _isSketchMotionBorderThicknessRevertable;
            set => SetProperty(ref _isSketchMotionBorderThicknessRevertable, value);
        }

        private ICommand _revertSketchMotionBorderThicknessCommand;
        public ICommand RevertSketchMotionBorderThicknessCommand
        {
            get
            {
                // Created on first get and then reused. CanExecute always returns true, so it is
                // not tied to IsSketchMotionBorderThicknessRevertable.
                return _revertSketchMotionBorderThicknessCommand ??
                    (_revertSketchMotionBorderThicknessCommand = new RelayCommand(() =>
                    {
                        _propertiesPanel.RevertCalloutSectionPropertyValue(
                            PropertyType.AnnotationThickness,
                            CalloutType.Sketch,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => true));
            }
        }

        private Color _sketchMotionCalloutBorderColor;
        public Color SketchMotionCalloutBorderColor
        {
            get => _sketchMotionCalloutBorderColor;
            set
            {
                // Unlike thickness and draw time, there is no IsReady check here: every changed
                // colour is sent as BorderColor.
                if (SetProperty(ref _sketchMotionCalloutBorderColor, value))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.Sketch,
                        CalloutPropertyType.BorderColor,
                        _sketchMotionCalloutBorderColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
                }
            }
        }

        /// <summary>
        /// Starts true, so the swatch shows before the first update arrives.
        /// </summary>
        private bool _showSketchMotionCalloutBorderColorSwatch = true;
        public bool ShowSketchMotionCalloutBorderColorSwatch
        {
            get => _showSketchMotionCalloutBorderColorSwatch;
            set => SetProperty(ref _showSketchMotionCalloutBorderColorSwatch, value);
        }

        private bool _isSketchMotionBorderRevertable;
        public bool IsSketchMotionBorderRevertable
        {
            get => _isSketchMotionBorderRevertable;
            set => SetProperty(ref _isSketchMotionBorderRevertable, value);
        }

        private ICommand _revertSketchMotionBorderCommand;
        public ICommand RevertSketchMotionBorderCommand
        {
            get
            {
                return _revertSketchMotionBorderCommand ??
                    (_revertSketchMotionBorderCommand = new RelayCommand(() =>
                     {
                         // Reverts the whole AnnotationComponentData.BorderColorProperties set in
                         // one call, not a single property.
                         _propertiesPanel.RevertCalloutSectionPropertyValues(
                             AnnotationComponentData.BorderColorProperties, 
                             CalloutType.Sketch,
                             _getPropertySetterProvider.GetRevertPropertySetter());
                     },
                    () => true));
            }
        }

        /// <summary>
        /// Nullable; a null value is stored and notified but is never sent to the panel.
        /// </summary>
        private bool? _sketchMotionCalloutFlipHorizontally;
        public bool? SketchMotionCalloutFlipHorizontally
        {
            get => _sketchMotionCalloutFlipHorizontally;
            set
            {
                if (SetProperty(ref _sketchMotionCalloutFlipHorizontally, value))
                {
                    if (_sketchMotionCalloutFlipHorizontally != null)
                    {
                        // The flag travels as a double, with true as 1 and false as 0. It is sent
                        // without an IsReady check.
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Sketch,
                            PropertyType.AnnotationFlipHorizontally,
                            _sketchMotionCalloutFlipHorizontally == true ? 1 : 0,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
                    }
                }
            }
        }

        private bool? _sketchMotionCalloutFlipVertically;
        public bool? SketchMotionCalloutFlipVertically
        {
            get => _sketchMotionCalloutFlipVertically;
            set
            {
                if (SetProperty(ref _sketchMotionCalloutFlipVertically, value))
                {
                    if (_sketchMotionCalloutFlipVertically != null)
                    {
                        // Uses the same 1/0 encoding as the horizontal flip, sent as
                        // AnnotationFlipVertically.
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Sketch,
                            PropertyType.AnnotationFlipVertically,
                            _sketchMotionCalloutFlipVertically == true ? 1 : 0,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
                    }
                }
            }
        }

        private double _sketchMotionDrawTimeDuration;
        public double SketchMotionDrawTimeDuration
        {
            get => _sketchMotionDrawTimeDuration;
            set
            {
                if (SetProperty(ref _sketchMotionDrawTimeDuration, value))
                {
                    if (_propertiesPanel.IsReady)
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Sketch,
                        PropertyType.SketchMotionDrawTime,
                        _sketchMotionDrawTimeDuration,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
                    }
                    // Makes bindings re-read IsSketchMotionDrawTimeRevertable whenever the
                    // duration changes. The flag's value itself comes only from the event args.
                    OnPropertyChanged(nameof(IsSketchMotionDrawTimeRevertable));
                }
            }
        }

        private bool _isSketchMotionDrawTimeRevertable;
        public bool IsSketchMotionDrawTimeRevertable
        {
            get => _isSketchMotionDrawTimeRevertable;
            set => SetProperty(ref _isSketchMotionDrawTimeRevertable, value);
        }

        private ICommand _revertSketchMotionDrawTimeCommand;
        public ICommand RevertSketchMotionDrawTimeCommand
        {
            get
            {
                return _revertSketchMotionDrawTimeCommand ??
                    (_revertSketchMotionDrawTimeCommand = new RelayCommand(() =>
                    {
                        _propertiesPanel.RevertCalloutSectionPropertyValue(
                            PropertyType.SketchMotionDrawTime,
                            CalloutType.Sketch,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => true));
            }
        }

        /// <summary>
        /// Defaults to 5.0 until an update supplies args.DrawTimeSliderMax.
        /// </summary>
        private double _sketchMotionDrawTimeSliderMax = 5.0;
        public double SketchMotionDrawTimeSliderMax
        {
            get => _sketchMotionDrawTimeSliderMax;
            set => SetProperty(ref _sketchMotionDrawTimeSliderMax, value);
        }

        /// <summary>
        /// Computed in UpdateSketchMotionCalloutSectionProperties: it is true when any section flag
        /// or either flip flag in the args is revertable.
        /// </summary>
        private bool _isSketchMotionRevertable;
        public bool IsSketchMotionRevertable
        {
            get => _isSketchMotionRevertable;
            set => SetProperty(ref _isSketchMotionRevertable, value);
        }

        private ICommand _revertSketchMotionCommand;
        public ICommand RevertSketchMotionCommand
        {
            get
            {
                return _revertSketchMotionCommand ??
                    (_revertSketchMotionCommand = new RelayCommand(() => 
                    { 
                        RevertSketchMotion(); 
                    },
                    () => true));
            }
        }

        /// <summary>
        /// Gathers only the revertable sections into one list. For example, with border and draw
        /// time revertable, the list holds the border colour properties, SketchMotionDrawTime and
        /// both flip properties. The flip properties are always added because this view model keeps
        /// no flip revert flags. A single call then reverts the whole list.
        /// </summary>
        private void RevertSketchMotion()
        {
            List<PropertyType> properties = new List<PropertyType>();
            if (IsSketchMotionBorderRevertable)
            {
                properties.AddRange(AnnotationComponentData.BorderColorProperties);
            }
            if (IsSketchMotionBorderThicknessRevertable)
            {
                properties.Add(PropertyType.AnnotationThickness);
            }
            if (IsSketchMotionDrawTimeRevertable)
            {
                properties.Add(PropertyType.SketchMotionDrawTime);
            }
            properties.Add(PropertyType.AnnotationFlipHorizontally);
            properties.Add(PropertyType.AnnotationFlipVertically);

            _propertiesPanel.RevertCalloutSectionPropertyValues(
                properties,
                CalloutType.Sketch,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Assigning the values runs the setters above, so changed values are forwarded to the
        /// panel as those setters describe. The combined revert flag is computed last, from flags
        /// already updated in this call.
        /// </summary>
        public void UpdateSketchMotionCalloutSectionProperties(SketchMotionCalloutEventArgs args)
        {
            SketchMotionCalloutBorderColor = args.BorderColor;
            // The swatch is hidden while the selected callouts' border colours differ.
            ShowSketchMotionCalloutBorderColorSwatch = !args.BorderColorIsIndeterminate;
            SketchMotionCalloutBorderThickness = args.SketchMotionThickness;
            SketchMotionCalloutFlipHorizontally = args.FlipX;
            SketchMotionCalloutFlipVertically = args.FlipY;
            SketchMotionDrawTimeDuration = args.DrawTime;
            SketchMotionDrawTimeSliderMax = args.DrawTimeSliderMax;

            IsSketchMotionBorderRevertable = args.BorderRevertable;
            IsSketchMotionBorderThicknessRevertable = args.SketchMotionThicknessRevertable;
            IsSketchMotionDrawTimeRevertable = args.DrawTimeRevertable;
            // FlipXRevertable and FlipYRevertable are read straight from args because no
            // properties hold them.
            IsSketchMotionRevertable = IsSketchMotionBorderRevertable ||
                IsSketchMotionBorderThicknessRevertable ||
                IsSketchMotionDrawTimeRevertable ||
                args.FlipXRevertable ||
                args.FlipYRevertable;
        }
    }
}
