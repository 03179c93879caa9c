using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.Helpers;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// This is the View model for spotlight effects. These control the spotlight properties in the properties panel of the util timeline.
    /// </summary>
    public class SpotlightViewModel : BindableBase, ISpotlightViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// The backend of the properties panel that receives the spotlight changes.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the property setter for each backend change, which decides how the history
        /// freezer records that change.
        /// </summary>
        private readonly IGetPropertySetterProvider _propertySetterProvider;

        /// <summary>
        /// The opacity of the spotlight.
        /// </summary>
        private double _spotlightOpacity;
        /// <summary>
        /// The area not part of spotlight's focus.
        /// </summary>
        private double _spotlightFocus;
        /// <summary>
        /// The amount of light from spotlight.
        /// </summary>
        private double _spotlightBrightness;
        /// <summary>
        /// Ease in and ease out are sent to the backend unscaled, unlike opacity, focus and
        /// brightness, and are revertable whenever they differ from 0.
        /// </summary>
        private double _easeIn;
        private double _easeOut;

        /// <summary>
        /// Flag to indicate if brightness has changed. Used to enable/disable revert button in the UI.
        /// </summary>
        private bool _isBrightnessRevertable;
        /// <summary>
        /// Flag to indicate if color has changed. Used to enable/disable revert button in the UI.
        /// </summary>
        private bool _isColorRevertable;
        /// <summary>
        /// Flag to indicate if focus has changed. Used to enable/disable revert button in the UI.
        /// </summary>
        private bool _isFocusRevertable;
        /// <summary>
        /// Flag to indicate if opacity has changed. Used to enable/disable revert button in the UI.
        /// </summary>
        private bool _isOpacityRevertable;

        private ICommand _revertAllCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertFocusCommand;
        private ICommand _revertBrightnessCommand;
        private ICommand _revertEaseInCommand;
        private ICommand _revertEaseOutCommand;
        private ICommand _changeSpotlightColorCommand;

        /// <summary>
        /// Timeline selection state to track type of timeline item selected and the selected clip.
        /// </summary>
        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// The ViewModel for the presetable effect that is associated to this spotlight effect.
        /// </summary>
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// View model for the color picker button that is shared between spotlight, theme, effect, transition, GFXtext properties and also for the primary colors on the GFX player.
        /// </summary>
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        /// <summary>
        /// Effect modifier to create new effect definition containing matching attributes with current project version.
        /// </summary>
        public IEffectModifier EffectModifier { get; }

        /// <summary>
        /// Interface defined for the view model for an effect panel that allows the user to toggle the bypass state of the selected item.
        /// </summary>
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        /// <summary>
        /// Interface defined for handling the expanders of the effect.
        /// </summary>
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// Freezer for tracking changes that take place in the properties panel.
        /// </summary>
        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// Factory for creating the color palette definition for the corresponding view.
        /// </summary>
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        /// <summary>
        /// Starts as opaque white, so until the first backend update the color sends 1.0 for every
        /// component.
        /// </summary>
        private System.Windows.Media.Color _spotlightColor = System.Windows.Media.Colors.White;
        private bool _showSpotlightColorSwatch = true;

        /// <summary>
        /// Creates the view model for the spotlight effect.
        /// </summary>
        /// <param name="timelineSelectionState">Timeline selection state to track type of timeline item selected and the selected clip.</param>
        /// <param name="propertiesPanel">Interface for the backend of the properties panel.</param>
        /// <param name="propertySetterProvider">Interface for providing the property setter for all properties in the properties panel. History freezer processing is determined by this property setter.</param>
        /// <param name="historyFreezer">Freezer for tracking changes that take place in the properties panel.</param>
        public SpotlightViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider propertySetterProvider, IHistoryFreezer historyFreezer, IEffectModifier effectModifier, IPresetableEffectViewModel presetableEffectViewmodel, IColorPickerStateViewModel colorPickerStateViewModel, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));
            // EffectDef is an expression-bodied property that reads a static definition, so it can
            // be used here before the constructor finishes assigning fields.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Effect definition for the spotlight effect containing the settings.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.SpotlightDef;

        /// <summary>
        /// The color of the spotlight. This will control the color of the light in the spotlight.  The color component is attributed across the red, green, blue and alpha (opaqueness) values. 
        /// The values are pushed to the backend as separate values.
        /// </summary>
        public System.Windows.Media.Color Spotlight_Color
        {
            get { return _spotlightColor; }
            set
            {
                // SetProperty returns false when the new color equals the current one, so setting
                // the same color twice sends nothing to the backend.
                if (SetProperty(ref _spotlightColor, value))
                {
                    // All four channels go in one call, so one color change is one backend update
                    // rather than four separate ones.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(SpotlightColorValues(), _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    // Only raises a change notification for IsColorRevertable; the flag itself
                    // changes only when UpdateRevertableProperties runs.
                    RaisePropertyChanged("IsColorRevertable");
                }
            }
        }

        /// <summary>
        /// The property types of the four color components (red, green, blue, alpha) of the spotlight color.
        /// </summary>
        /// <returns>The list of color component property types.</returns>
        public List<PropertyType> SpotlightColorComponents()
        {
            // A new list on every call, so callers can change it without affecting each other. The
            // order is R, G, B, A.
            return new List<PropertyType> { PropertyType.SpotlightColor_R, PropertyType.SpotlightColor_G, PropertyType.SpotlightColor_B, PropertyType.SpotlightColor_A };
        }

        /// <summary>
        /// Scales each 0-255 byte channel to 0..1. For example, R = 255 gives 1.0 and A = 128 gives
        /// about 0.502.
        /// </summary>
        private Dictionary<PropertyType, double> SpotlightColorValues()
        {
            return new Dictionary<PropertyType, double>
            {
                {PropertyType.SpotlightColor_R, this.Spotlight_Color.R/255.0},
                {PropertyType.SpotlightColor_G, this.Spotlight_Color.G /255.0},
                {PropertyType.SpotlightColor_B, this.Spotlight_Color.B / 255.0 },
                {PropertyType.SpotlightColor_A, this.Spotlight_Color.A / 255.0 }
            };
        }

        public bool ShowSpotlightColorSwatch
        {
            get { return _showSpotlightColorSwatch; }
            set { SetProperty(ref _showSpotlightColorSwatch, value); }
        }

        /// <summary>
        /// Pushes the current color again without setting it first, because the Spotlight_Color
        /// setter sends nothing when the value is unchanged.
        /// </summary>
        private void ChangeSpotlightColor()
        {
            _propertiesPanel.ChangeEffectDoublePropertyValues(SpotlightColorValues(), _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            RaisePropertyChanged("IsColorRevertable");
        }

        /// <summary>
        /// The percentage opacity of the spotlight.
        /// </summary>
        public double Spotlight_Opacity
        {
            get { return _spotlightOpacity; }
            set
            {
                if (SetProperty(ref _spotlightOpacity, value))
                {
                    // The UI shows a percentage and the backend takes a fraction. For example, 75
                    // is sent as 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SpotlightOpacity, value / 100, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    RaisePropertyChanged("IsOpacityRevertable");
                }
            }
        }

        /// <summary>
        /// The percentage focus of the spotlight which represents the area in the spotlight that is not affected by the focus.  A value of 100 indicates that the whole area is focus.
        /// </summary>
        public double Spotlight_Focus
        {
            get { return _spotlightFocus; }
            set
            {
                if (SetProperty(ref _spotlightFocus, value))
                {
                    // Same percentage-to-fraction scaling as opacity. For example, 100 (whole area
                    // in focus) is sent as 1.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SpotlightFocus, value / 100, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    RaisePropertyChanged("IsFocusRevertable");
                }
            }
        }

        /// <summary>
        /// The brightness of the spotlight light, sent to the backend divided by 10.
        /// </summary>
        public double Spotlight_Brightness
        {
            get { return _spotlightBrightness; }
            set
            {
                if (SetProperty(ref _spotlightBrightness, value))
                {
                    // Brightness is sent as a tenth of the UI value. For example, 25 is sent as
                    // 2.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SpotlightBrightness, value / 10, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    RaisePropertyChanged("IsBrightnessRevertable");
                }
            }
        }

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Ease values are addressed by the effect name "Spotlight" rather than by a
                    // PropertyType, and are sent as they are.
                    _propertiesPanel.ChangeEffectEaseIn("Spotlight", _easeIn);
                    RaisePropertyChanged("IsEaseInRevertable");
                }
            }
        }
        /// <summary>
        /// Computed from the current value rather than stored, so it always reflects EaseIn against
        /// its default of 0.
        /// </summary>
        public bool IsEaseInRevertable => !IsAlmostTheSame(EaseIn, defaultValue: EffectPropertiesDefines.EaseInDefault);

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("Spotlight", _easeOut);
                    RaisePropertyChanged("IsEaseOutRevertable");
                }
            }
        }
        public bool IsEaseOutRevertable => !IsAlmostTheSame(EaseOut, defaultValue: EffectPropertiesDefines.EaseOutDefault);

        /// <summary>
        /// A tolerance of 1E-8 keeps tiny floating-point leftovers from showing a value as changed
        /// from its default.
        /// </summary>
        private bool IsAlmostTheSame(double value, double defaultValue)
        {
            return Math.Abs(value - defaultValue) < 1E-8;
        }

        public bool IsBrightnessRevertable
        {
            get { return _isBrightnessRevertable; }
            set { SetProperty(ref _isBrightnessRevertable, value); }
        }

        public bool IsColorRevertable
        {
            get { return _isColorRevertable; }
            set { SetProperty(ref _isColorRevertable, value); }
        }

        public bool IsFocusRevertable
        {
            get { return _isFocusRevertable; }
            set { SetProperty(ref _isFocusRevertable, value); }
        }

        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set { SetProperty(ref _isOpacityRevertable, value); }
        }

        /// <summary>
        /// Shows the editor's values: the colour from its four channels (0..1), opacity and focus as percentages, brightness in tenths.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            if (doubleProps.ContainsKey(PropertyType.SpotlightColor_R))
                Spotlight_Color = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.SpotlightColor_A], doubleProps[PropertyType.SpotlightColor_R],
                                                                   doubleProps[PropertyType.SpotlightColor_G], doubleProps[PropertyType.SpotlightColor_B]);
            if (doubleProps.TryGetValue(PropertyType.SpotlightOpacity, out var opacity)) Spotlight_Opacity = opacity * 100;
            if (doubleProps.TryGetValue(PropertyType.SpotlightFocus, out var focus)) Spotlight_Focus = focus * 100;
            if (doubleProps.TryGetValue(PropertyType.SpotlightBrightness, out var brightness)) Spotlight_Brightness = brightness * 10;
        }

        /// <summary>
        /// Updates the bool value of each properties of this class. Used to update the IsRaverableProperty based on whether this property can be revert. Properties is revertable if it is currently in effect and different from tentative global value of the PropertiesPanel.
        /// </summary>
        /// <param name="revertableProperties">A list of property types to check if it is revertable. This list is filled in the calculate stage of the typeReader when the timeline item is selected and changed and in manual update after user changes the property through the properties panel.</param>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Any one of the listed types present makes the matching flag true; an empty sequence
            // clears every flag.
            IsBrightnessRevertable = revertableProperties.Contains(PropertyType.SpotlightBrightness);
            // Color counts as revertable if at least one of its four channels is in the list.
            IsColorRevertable = revertableProperties.Intersect(SpotlightColorComponents()).Any();
            IsFocusRevertable = revertableProperties.Contains(PropertyType.SpotlightFocus);
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.SpotlightOpacity);
        }

        /// <summary>
        /// Goes through the setters, so a value that differs from the current one is also sent back
        /// to the backend through ChangeEffectEaseIn or ChangeEffectEaseOut.
        /// </summary>
        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            EaseIn = args.SpotlightEaseIn;
            EaseOut = args.SpotlightEaseOut;
        }

        /// <summary>
        /// Revert all revert property will revert the value of this properties (color, focus, opacity, brightness) of the spotlight to the global effect value.
        /// </summary>
        private void RevertAll()
        {
            // Covers opacity, focus, brightness and the four color channels. Ease in and ease out
            // are not included and have their own revert commands.
            var spotlightProperties = new List<PropertyType> { PropertyType.SpotlightOpacity, PropertyType.SpotlightFocus, PropertyType.SpotlightBrightness }.Concat(SpotlightColorComponents());
            _propertiesPanel.RevertEffect("Spotlight", spotlightProperties, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperties(IEnumerable<PropertyType> propertyTypes)
        {
            foreach (var propertyType in propertyTypes)
            {
                // Each channel is reverted in its own call, with a fresh revert setter fetched
                // every time.
                _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
            }
        }

        /// <summary>
        /// Commands are created on first access and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new DelegateCommand(RevertAll));

        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new DelegateCommand(() => RevertProperty(PropertyType.SpotlightOpacity)));
        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new DelegateCommand(() => RevertProperties(SpotlightColorComponents())));
        public ICommand RevertFocusCommand => _revertFocusCommand ?? (_revertFocusCommand = new DelegateCommand(() => RevertProperty(PropertyType.SpotlightFocus)));
        public ICommand RevertBrightnessCommand => _revertBrightnessCommand ?? (_revertBrightnessCommand = new DelegateCommand(() => RevertProperty(PropertyType.SpotlightBrightness)));

        public ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertEffectEaseIn("Spotlight");
        }));

        public ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertEffectEaseOut("Spotlight");
        }));

        public ICommand ChangeSpotlightColorCommand => _changeSpotlightColorCommand ?? (_changeSpotlightColorCommand = new DelegateCommand(ChangeSpotlightColor));
    }
}
