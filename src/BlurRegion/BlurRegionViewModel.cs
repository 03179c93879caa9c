/*
 * Backs the blur region effect panel: each property setter converts a control value into the
 * effect's units and sends it to the properties panel with the Media property setter. The Update
 * methods carry values reported by the editor back in, converting the other way. They assign
 * through those same setters, so a value that differs from the stored one is also sent back to the
 * panel. Revert flags come from UpdateRevertableProperties, except the ease flags, which are
 * compared against their defaults. While IsLivePreviewActive is set, Shape changes still reach the
 * panel but their change notifications are held back until SyncLiveProperties asks the panel to
 * refresh the UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonControls;
using WPFCommonFiles.ViewModel;
using Theming.Colors;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.ViewModel;
using InteropDependencies.Project;
using WPFPropertiesPanel.Presets;
using System.Collections.ObjectModel;
using System.Windows.Media;
using WPFPropertiesPanel.Helpers;

namespace WPFPropertiesPanel.BlurRegion
{
    public class BlurRegionViewModel : BindableBase, IBlurRegionViewModel, IHistoryFreezerProvider, ILivePreviewable
    {
        /// <summary>
        /// Receives every effect change made by the setters below, by property type or, for ease in
        /// and out, by the effect name.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the Media-category setter that is passed along with each property change.
        /// </summary>
        private readonly IGetPropertySetterProvider _propertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        /// <summary>
        /// Fixed to the blur region definition and also handed to the bypass view model in the
        /// constructor.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.BlurRegionDef;
        /// <summary>
        /// Choices for the shape picker, filled in the constructor with Oval then Rectangle;
        /// RunLivePreview expects items of this type.
        /// </summary>
        public ObservableCollection<BlurRegionShape> Shapes { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPropertyReverter PropertyReverter { get;  }
        
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        private Shapes _shape;
        public Shapes Shape
        {
            // Unlike the other setters this does not use SetProperty, so the panel is only told
            // when the value changes, but notifications are raised on every assignment.
            get => _shape; set
            {
                if (_shape != value)
                {
                    _shape = value;
                    _propertiesPanel.ChangeEffectIntPropertyValue(
                        PropertyType.BlurRegionShape, (int)value,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }

                // CanChangeCornerRadius is computed from Shape, so both are notified together;
                // during live preview both are skipped and the UI is refreshed later through
                // SyncLiveProperties.
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(Shape));
                    RaisePropertyChanged(nameof(CanChangeCornerRadius));
                }
            }
        }

        private bool? _invert;
        public bool? Invert
        {
            get => _invert; set
            {
                // A null value is sent as 0, "not inverted"; a mixed state is shown without this setter.
                if (SetProperty(ref _invert, value))
                {
                    // True is sent as 1 and false as 0; UpdateIntProperties reads 1 back as true.
                    _propertiesPanel.ChangeEffectIntPropertyValue(
                        PropertyType.BlurRegionInvertRegion, value.HasValue && value.Value ? 1 : 0,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isInvertRevertable;
        public bool IsInvertRevertable { get => _isInvertRevertable; set => SetProperty(ref _isInvertRevertable, value); }

        private Color _color = Colors.White;
        public Color Color
        {
            get => _color; set
            {
                if (SetProperty(ref _color, value))
                {
                    // Channels are scaled from 0–255 to 0–1, e.g. R = 128 becomes 128 / 255 ≈
                    // 0.502. All three go in one call, and the color's own alpha is not sent
                    // because Opacity carries it.
                    Dictionary<PropertyType, double> dict = new Dictionary<PropertyType, double>()
                    {
                        {PropertyType.BlurRegionTargetColorR, value.R / 255.0 }, //as double
                        {PropertyType.BlurRegionTargetColorG, value.G / 255.0 }, //as double
                        {PropertyType.BlurRegionTargetColorB, value.B / 255.0 }  //as double
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(dict, _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isColorRevertable;
        public bool IsColorRevertable { get => _isColorRevertable; set => SetProperty(ref _isColorRevertable, value); }

        private double _opacity;
        public double Opacity
        {
            get => _opacity; set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The control value is treated as a percentage, e.g. 75 is sent as 0.75 for
                    // the target color's alpha.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionTargetColorA, value / 100.0,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isOpacityRevertable;
        public bool IsOpacityRevertable { get => _isOpacityRevertable; set => SetProperty(ref _isOpacityRevertable, value); }

        private double _blur;
        public double Blur
        {
            get => _blur; set
            {
                if (SetProperty(ref _blur, value))
                {
                    // The control value is divided by 10, e.g. 25 is sent as a strength of 2.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionBlurStrength, value / 10.0, //as double
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isBlurRevertable;
        public bool IsBlurRevertable { get => _isBlurRevertable; set => SetProperty(ref _isBlurRevertable, value); }

        private double _feather;
        public double Feather
        {
            get => _feather; set
            {
                if (SetProperty(ref _feather, value))
                {
                    // Divided by 100, e.g. a feather of 50 is sent as 0.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionFeather, value / 100.0, //as double
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isFeatherRevertable;
        public bool IsFeatherRevertable { get => _isFeatherRevertable; set => SetProperty(ref _isFeatherRevertable, value); }

        private double _rotation;
        public double Rotation
        {
            get => _rotation; set
            {
                if (SetProperty(ref _rotation, value))
                {
                    // Degrees are converted to radians, e.g. 90 is sent as π / 2 ≈ 1.5708.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionShapeRotationAngle, value*Math.PI/180, //as double
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isRotationRevertable;
        public bool IsRotationRevertable { get => _isRotationRevertable; set => SetProperty(ref _isRotationRevertable, value); }

        private double _width;
        public double Width
        {
            get => _width; set
            {
                if (SetProperty(ref _width, value))
                {
                    // Width, height, position and corner radius are sent without any unit
                    // conversion.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionWidth, value,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isWidthRevertable;
        public bool IsWidthRevertable { get => _isWidthRevertable; set => SetProperty(ref _isWidthRevertable, value); }

        private double _height;
        public double Height
        {
            get => _height; set
            {
                if (SetProperty(ref _height, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionHeight, value,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isHeightRevertable;
        public bool IsHeightRevertable { get => _isHeightRevertable; set => SetProperty(ref _isHeightRevertable, value); }

        private double _positionX;
        public double PositionX
        {
            get => _positionX; set
            {
                if (SetProperty(ref _positionX, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionPositionX, value,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isPositionXRevertable;
        public bool IsPositionXRevertable { get => _isPositionXRevertable; set => SetProperty(ref _isPositionXRevertable, value); }

        private double _positionY;
        public double PositionY
        {
            get => _positionY; set
            {
                if (SetProperty(ref _positionY, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionPositionY, value,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }

        private bool _isPositionYRevertable;
        public bool IsPositionYRevertable { get => _isPositionYRevertable; set => SetProperty(ref _isPositionYRevertable, value); }

        private double _cornerRadius;
        public double CornerRadius
        {
            get => _cornerRadius; set
            {
                if (SetProperty(ref _cornerRadius, value))
                {
                    // Sent even when the shape is not a rectangle; only CanChangeCornerRadius
                    // decides whether the control is editable.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.BlurRegionCornerRadius, value,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.Media));
                }
            }
        }
        
        /// <summary>
        /// False for Oval and for None, the value shown when the selection has mixed shapes.
        /// </summary>
        public bool CanChangeCornerRadius => Shape == BlurRegion.Shapes.Rectangle;

        private bool _isCornerRadiusRevertable;
        public bool IsCornerRadiusRevertable { get => _isCornerRadiusRevertable; set => SetProperty(ref _isCornerRadiusRevertable, value); }

        private double _easeIn;
        public double EaseIn
        {
            get => _easeIn;
            set
            {
                // Ease is sent by effect name rather than by property type, and the revert flag is
                // raised here because it is computed rather than stored.
                if (this.SetProperty(ref _easeIn, value))
                {
                    this._propertiesPanel.ChangeEffectEaseIn("BlurRegion", _easeIn);
                    this.RaisePropertyChanged("IsEaseInRevertable");
                }
            }
        }

        public bool IsEaseInRevertable
        {
            get
            {
                // Derived from the current value instead of being set by
                // UpdateRevertableProperties like the other flags.
                return !this.IsAlmostTheSame(EaseIn, EffectPropertiesDefines.EaseInDefault);
            }
        }

        private double _easeOut;
        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (this.SetProperty(ref _easeOut, value))
                {
                    this._propertiesPanel.ChangeEffectEaseOut("BlurRegion", _easeOut);
                    this.RaisePropertyChanged("IsEaseOutRevertable");
                }
            }
        }

        public bool IsEaseOutRevertable
        {
            get
            {
                // Same rule as ease in: revertable once the value differs from its default by more
                // than the tolerance.
                return !this.IsAlmostTheSame(EaseOut, EffectPropertiesDefines.EaseOutDefault);
            }
        }

        private bool IsAlmostTheSame(double value, double defaultValue)
        {
            // The tolerance absorbs floating point error, e.g. 0.30000000000000004 counts as equal
            // to 0.3.
            return Math.Abs(value - defaultValue) < 1E-08;
        }

        public BlurRegionViewModel(IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState, IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel, 
            IColorPickerStateViewModel colorPickerStateViewModel,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IPropertyReverter propertyReverter,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider)
        {
            // Each dependency is required; a null argument throws ArgumentNullException before
            // anything else is built.
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PropertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));

            // Must come after _propertiesPanel is assigned, since that field is passed in here.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // Only two shapes are offered; None is never a choice in this list.
            Shapes = new ObservableCollection<BlurRegionShape>
            {
                new BlurRegionShape(BlurRegion.Shapes.Oval),
                new BlurRegionShape(BlurRegion.Shapes.Rectangle)
            };
        }

        private List<PropertyType> ColorComponents()
        {
            // Only the red, green and blue parts; alpha is tracked separately through the opacity
            // flag.
            return new List<PropertyType>
            {
                PropertyType.BlurRegionTargetColorR,
                PropertyType.BlurRegionTargetColorG,
                PropertyType.BlurRegionTargetColorB,
            };
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            // Properties not in the list keep their current values.
            if (indeterminateProperties.Contains(PropertyType.BlurRegionShape))
            {
                // The field is written directly so the mixed state is shown but not sent to the
                // effect.
                _shape = BlurRegion.Shapes.None;
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(Shape));
                    RaisePropertyChanged(nameof(CanChangeCornerRadius));
                }
            }

            // The field is written directly instead of through the setter so the mixed state is
            // only shown and never sent to the effect.
            if (indeterminateProperties.Contains(PropertyType.BlurRegionInvertRegion))
                SetProperty(ref _invert, null, nameof(Invert));
        }

        /// <summary>
        /// Shows the editor's values in the controls' units, the reverse of what the setters send.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // The color is rebuilt only when red is reported; green and blue are read by indexer,
            // so they are expected to be present whenever red is.
            if (doubleProps.ContainsKey(PropertyType.BlurRegionTargetColorR))
                Color = DoublesToColorConverter.FromRGB(doubleProps[PropertyType.BlurRegionTargetColorR], doubleProps[PropertyType.BlurRegionTargetColorG],
                                                        doubleProps[PropertyType.BlurRegionTargetColorB]);
            // Each value is converted back into control units, e.g. an alpha of 0.4 shows as 40.
            // Because the setter is used, a differing value is also sent back as 0.4.
            if (doubleProps.TryGetValue(PropertyType.BlurRegionTargetColorA, out var opacity)) Opacity = opacity * 100;
            if (doubleProps.TryGetValue(PropertyType.BlurRegionBlurStrength, out var blur)) Blur = blur * 10;
            if (doubleProps.TryGetValue(PropertyType.BlurRegionFeather, out var feather)) Feather = feather * 100;
            // Radians back to degrees, e.g. π becomes 180.
            if (doubleProps.TryGetValue(PropertyType.BlurRegionShapeRotationAngle, out var rotation)) Rotation = rotation * 180 / Math.PI;
            // No conversion here, matching the setters, which send these values unchanged.
            if (doubleProps.TryGetValue(PropertyType.BlurRegionWidth, out var width)) Width = width;
            if (doubleProps.TryGetValue(PropertyType.BlurRegionHeight, out var height)) Height = height;
            if (doubleProps.TryGetValue(PropertyType.BlurRegionPositionX, out var positionX)) PositionX = positionX;
            if (doubleProps.TryGetValue(PropertyType.BlurRegionPositionY, out var positionY)) PositionY = positionY;
            if (doubleProps.TryGetValue(PropertyType.BlurRegionCornerRadius, out var cornerRadius)) CornerRadius = cornerRadius;
        }

        /// <summary>
        /// Shows the editor's shape and invert (1 is on).
        /// </summary>
        public void UpdateIntProperties(IReadOnlyDictionary<PropertyType, int> intProps)
        {
            // The integer is cast to the enum with no range check and goes through the Shape
            // setter, so it is sent back if it differs and notified unless live preview is active.
            if (intProps.TryGetValue(PropertyType.BlurRegionShape, out var shape)) Shape = (BlurRegion.Shapes)shape;
            // Any value other than 1 is shown as false.
            if (intProps.TryGetValue(PropertyType.BlurRegionInvertRegion, out var invert)) Invert = invert == 1;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Every flag is recomputed from the list, so a property absent from it becomes not
            // revertable.
            IsInvertRevertable = revertableProperties.Contains(PropertyType.BlurRegionInvertRegion);
            IsRotationRevertable = revertableProperties.Contains(PropertyType.BlurRegionShapeRotationAngle);
            IsCornerRadiusRevertable = revertableProperties.Contains(PropertyType.BlurRegionCornerRadius);
            IsBlurRevertable = revertableProperties.Contains(PropertyType.BlurRegionBlurStrength);
            IsFeatherRevertable = revertableProperties.Contains(PropertyType.BlurRegionFeather);
            IsHeightRevertable = revertableProperties.Contains(PropertyType.BlurRegionHeight);
            IsWidthRevertable = revertableProperties.Contains(PropertyType.BlurRegionWidth);
            IsPositionXRevertable = revertableProperties.Contains(PropertyType.BlurRegionPositionX);
            IsPositionYRevertable = revertableProperties.Contains(PropertyType.BlurRegionPositionY);
            // The color counts as revertable when any one of its three channels is.
            IsColorRevertable = revertableProperties.Intersect(ColorComponents()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.BlurRegionTargetColorA);
        }

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Assigned through the setters, so a changed value is sent back to the panel and its
            // revert flag is raised.
            EaseIn = args.BlurRegionEaseIn;
            EaseOut = args.BlurRegionEaseOut;
        }

        /// <summary>
        /// Created once on first use; it reverts the whole effect by name, not single properties.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
                                            (_revertAllCommand = new DelegateCommand(
                                                () => this.PropertyReverter.RevertEffect("BlurRegion")));

        private ICommand _revertAllCommand;

        /// <summary>
        /// Set from outside; only the Shape setter and UpdateIndeterminateProperties check it.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }

        public void RunLivePreview(object livePreviewItem)
        {
            // Items that are not blur region shapes are ignored; a matching item is applied to the
            // effect at once through the Shape setter.
            if (livePreviewItem is BlurRegionShape shape)
                Shape = shape.Shape;
        }

        public void SyncLiveProperties()
        {
            // Brings the controls up to date after live preview held back the Shape notifications.
            _propertiesPanel.ForceUIUpdate();
        }
    }
}
