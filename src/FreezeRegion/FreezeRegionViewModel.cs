/*
 * Backs the freeze region effect's panel controls. Values are held in the units the controls show
 * (percent, degrees) and converted before being sent to the IPropertiesPanel gate. The Update*
 * methods convert incoming editor values back and assign them through the same setters. Nullable
 * booleans and Shapes.None represent values that are indeterminate across a selection, and those
 * are set directly on the backing fields so that nothing is written to the gate. During live
 * preview, the Shape setter still sends values but stops raising notifications, and
 * SyncLiveProperties asks the gate to refresh the UI afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Model;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using Theming.Colors;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.FreezeRegion
{
    public class FreezeRegionViewModel : BindableBase, IFreezeRegionViewModel, IHistoryFreezerProvider, ILivePreviewable
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;

        /// <summary>
        /// Shapes.None is stored here by UpdateIndeterminateProperties when the shape is
        /// indeterminate.
        /// </summary>
        private Shapes _shape;
        private bool _isShapeRevertable;

        /// <summary>
        /// Null means indeterminate; UpdateIndeterminateProperties sets it, and the setter sends
        /// null to the gate as 0.
        /// </summary>
        private bool? _invert;
        private bool _isInvertRevertable;

        private bool? _freezeEndFrame;
        private bool _isFreezeEndFrameRevertable;

        /// <summary>
        /// Held in percent as the control shows it; the setter sends it to the gate divided by 100.
        /// </summary>
        private double _opacity;
        private bool _isOpacityRevertable;
        /// <summary>
        /// Held in degrees; the setter sends radians.
        /// </summary>
        private double _rotation;
        private bool _isRotationRevertable;
        private double _cornerRadius;
        private bool _isCornerRadiusRevertable;
        private double _blend;
        private bool _isBlendRevertable;
        /// <summary>
        /// The ease values have no stored revert flags; IsEaseInRevertable and IsEaseOutRevertable
        /// are worked out from these values against the defaults.
        /// </summary>
        private double _easeIn;
        private double _easeOut;

        private ICommand _revertAllCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPropertyReverter PropertyReverter { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// Builds a new collection on every read and lists only Rectangle and Oval, so Shapes.None
        /// cannot be picked from the list.
        /// </summary>
        public ObservableCollection<Shapes> ShapeType => new ObservableCollection<Shapes>()
        {
            Shapes.Rectangle,
            Shapes.Oval
        };

        public FreezeRegionViewModel(
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IHistoryFreezer historyFreezer, IPresetableEffectViewModel presetableEffectViewModel,
            IColorPickerStateViewModel colorPickerStateViewModel, IThemeColorPaletteFactory themeColorPaletteFactory,
            IPropertyReverter propertyReverter, IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PropertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            // EffectDef is a computed property returning a fixed definition, so it can be used
            // here before the constructor finishes.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public InteropDependencies.Effects.EffectDef EffectDef { get { return EffectCollections.FreezeRegionDef; } }

        public Shapes Shape
        {
            get { return _shape; }
            set
            {
                // The gate is called only on a real change, but notification below runs on every
                // assignment, so reassigning the same shape still refreshes the bindings.
                if (_shape != value)
                {
                    _shape = value;
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.FreezeRegionIntRect,
                        (int)value, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
                }
                // While live preview is active, the value still reaches the gate but the bindings
                // are not told; SyncLiveProperties refreshes the UI afterwards.
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged("Shape");
                    // CanChangeCornerRadius depends on Shape, so it is notified alongside it.
                    RaisePropertyChanged("CanChangeCornerRadius");
                }
            }
        }
        public bool IsShapeRevertable
        {
            get { return _isShapeRevertable; }
            set { SetProperty(ref _isShapeRevertable, value); }
        }

        public bool? Invert
        {
            get { return _invert; }
            set
            {
                // True sends 1, while false and null both send 0.
                if (SetProperty(ref _invert, value))
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.FreezeRegionIntInvert,
                        value.HasValue && value.Value ? 1 : 0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
            }
        }
        public bool IsInvertRevertable
        {
            get { return _isInvertRevertable; }
            set { SetProperty(ref _isInvertRevertable, value); }
        }

        public bool? FreezeEndFrame
        {
            get { return _freezeEndFrame; }
            set
            {
                if (SetProperty(ref _freezeEndFrame, value))
                    _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.FreezeRegionIntFreezeEndFrame,
                        value.HasValue && value.Value ? 1 : 0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
            }
        }
        public bool IsFreezeEndFrameRevertable
        {
            get { return _isFreezeEndFrameRevertable; }
            set { SetProperty(ref _isFreezeEndFrameRevertable, value); }
        }

        public double Opacity
        {
            get { return _opacity; }
            set
            {
                // Percent to fraction: 50 is sent as 0.5.
                if (SetProperty(ref _opacity, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.FreezeRegionDoubleOpacity,
                        value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
            }
        }
        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set { SetProperty(ref _isOpacityRevertable, value); }
        }

        public double Rotation
        {
            get { return _rotation; }
            set
            {
                // Degrees to radians: 90 is sent as about 1.5708.
                if (SetProperty(ref _rotation, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.FreezeRegionDoubleRotation,
                        value * Math.PI / 180.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
            }
        }
        public bool IsRotationRevertable
        {
            get { return _isRotationRevertable; }
            set { SetProperty(ref _isRotationRevertable, value); }
        }

        public double CornerRadius
        {
            get { return _cornerRadius; }
            set
            {
                // Sent unchanged, with no unit conversion.
                if (SetProperty(ref _cornerRadius, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.FreezeRegionDoubleRectRadius,
                        value, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
            }
        }
        public bool IsCornerRadiusRevertable
        {
            get { return _isCornerRadiusRevertable; }
            set { SetProperty(ref _isCornerRadiusRevertable, value); }
        }

        public bool CanChangeCornerRadius
        {
            // False for Oval and for the indeterminate Shapes.None.
            get { return Shape == Shapes.Rectangle; }
        }

        public double Blend
        {
            get { return _blend; }
            set
            {
                // Same percent-to-fraction conversion as Opacity: 100 is sent as 1.0.
                if (SetProperty(ref _blend, value))
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.FreezeRegionDoubleBlend,
                        value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
            }
        }
        public bool IsBlendRevertable
        {
            get { return _isBlendRevertable; }
            set { SetProperty(ref _isBlendRevertable, value); }
        }

        public double EaseIn
        {
            get { return _easeIn; }
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // The gate is addressed by the literal name "FreezeRegion" rather than by
                    // EffectDef; IsEaseInRevertable is computed, so it has to be notified by hand.
                    _propertiesPanel.ChangeEffectEaseIn("FreezeRegion", _easeIn);
                    RaisePropertyChanged("IsEaseInRevertable");
                }
            }
        }
        /// <summary>
        /// True when EaseIn differs from the default by 1e-08 or more.
        /// </summary>
        public bool IsEaseInRevertable => !IsAlmostTheSame(EaseIn, EffectPropertiesDefines.EaseInDefault);

        public double EaseOut
        {
            get { return _easeOut; }
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("FreezeRegion", _easeOut);
                    RaisePropertyChanged("IsEaseOutRevertable");
                }
            }
        }
        public bool IsEaseOutRevertable => !IsAlmostTheSame(EaseOut, EffectPropertiesDefines.EaseOutDefault);

        private bool IsAlmostTheSame(double value, double defaultValue)
        {
            // A tolerance is used because the values travel as doubles; 0.5 and 0.500000000001
            // count as the same.
            return Math.Abs(value - defaultValue) < 1e-08;
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            if (indeterminateProperties.Contains(PropertyType.FreezeRegionIntRect))
            {
                // Writes the field directly so Shapes.None is never sent to the gate; the
                // notification is skipped during live preview, as in the Shape setter.
                _shape = Shapes.None;
                if (!IsLivePreviewActive)
                    RaisePropertyChanged("Shape");
            }

            if (indeterminateProperties.Contains(PropertyType.FreezeRegionIntInvert))
                SetProperty(ref _invert, null, nameof(Invert));
            if (indeterminateProperties.Contains(PropertyType.FreezeRegionIntFreezeEndFrame))
                SetProperty(ref _freezeEndFrame, null, nameof(FreezeEndFrame));
        }

        /// <summary>
        /// Shows the editor's values in the controls' units, the reverse of what the setters send.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Fraction to percent: 0.25 shows as 25. Because the value goes through the setter, a
            // changed value is converted again and sent back to the gate.
            if (doubleProps.TryGetValue(PropertyType.FreezeRegionDoubleOpacity, out var opacity)) Opacity = opacity * 100;
            // Radians to degrees: π shows as 180.
            if (doubleProps.TryGetValue(PropertyType.FreezeRegionDoubleRotation, out var rotation)) Rotation = rotation * 180 / Math.PI;
            if (doubleProps.TryGetValue(PropertyType.FreezeRegionDoubleRectRadius, out var cornerRadius)) CornerRadius = cornerRadius;
            if (doubleProps.TryGetValue(PropertyType.FreezeRegionDoubleBlend, out var blend)) Blend = blend * 100;
        }

        /// <summary>
        /// Shows the editor's shape, invert and freeze-end-frame (1 is on).
        /// </summary>
        public void UpdateIntProperties(IReadOnlyDictionary<PropertyType, int> intProps)
        {
            // Goes through the Shape setter, so Shape and CanChangeCornerRadius are notified
            // unless live preview is active.
            if (intProps.TryGetValue(PropertyType.FreezeRegionIntRect, out var shape)) Shape = (Shapes)shape;
            // Only exactly 1 becomes true; 0 and every other value become false.
            if (intProps.TryGetValue(PropertyType.FreezeRegionIntInvert, out var invert)) Invert = invert == 1;
            if (intProps.TryGetValue(PropertyType.FreezeRegionIntFreezeEndFrame, out var freezeEndFrame)) FreezeEndFrame = freezeEndFrame == 1;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Every flag is reassigned from membership, so any type missing from the list turns
            // its flag off; the list has to name every revertable property each time. The ease
            // flags are not set here.
            IsShapeRevertable = revertableProperties.Contains(PropertyType.FreezeRegionIntRect);
            IsInvertRevertable = revertableProperties.Contains(PropertyType.FreezeRegionIntInvert);
            IsRotationRevertable = revertableProperties.Contains(PropertyType.FreezeRegionDoubleRotation);
            IsCornerRadiusRevertable = revertableProperties.Contains(PropertyType.FreezeRegionDoubleRectRadius);
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.FreezeRegionDoubleOpacity);
            IsFreezeEndFrameRevertable = revertableProperties.Contains(PropertyType.FreezeRegionIntFreezeEndFrame);
            IsBlendRevertable = revertableProperties.Contains(PropertyType.FreezeRegionDoubleBlend);
        }

        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            // Assigned through the setters, so each changed value is also sent back to the gate
            // and its revertable flag is re-notified.
            EaseIn = args.FreezeRegionEaseIn;
            EaseOut = args.FreezeRegionEaseOut;
        }

        public ICommand RevertAllCommand
        {
            get
            {
                // Reverts the whole effect by name; it has no CanExecute, so it stays enabled even
                // when nothing is revertable.
                return _revertAllCommand ?? (_revertAllCommand = new DelegateCommand(() => PropertyReverter.RevertEffect("FreezeRegion")));
            }
        }

        /// <summary>
        /// Set from outside; in this class it only decides whether Shape raises change
        /// notifications.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }
        public void RunLivePreview(object livePreviewItem)
        {
            // Only Shapes items are handled; any other preview item falls through the switch and
            // does nothing.
            switch (livePreviewItem)
            {
                case Shapes shapeType:
                    Shape = shapeType;
                    break;
            }
        }

        public void SyncLiveProperties()
        {
            // Called after a live preview so that the bindings skipped during it are brought up to
            // date.
            _propertiesPanel.ForceUIUpdate();
        }
    }
}
