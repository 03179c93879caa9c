/*
 * Backs the color tint effect panel: it keeps the light and dark tone colors, desaturation,
 * intensity, ease in/out and their revertable flags for binding. Changes flow both ways through
 * the same property setters. A set from the UI pushes the value to the properties panel (colors as
 * four 0..1 channels, desaturation as a fraction, intensity via the blending range). The Update*
 * methods feed editor values into those same setters, so a value is pushed back only when it
 * differs from the stored one, since SetProperty returns false when unchanged. Blending range,
 * ease and revert calls all share the "Tonal" key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.ViewModel;
using InteropDependencies.PropertiesPanel;
using IPropertiesPanel = InteropDependencies.PropertiesPanel.IPropertiesPanel;
using Theming.Colors;
using WPFPropertiesPanel.Helpers;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    /// <summary>
    /// Also exposes its HistoryFreezer through IHistoryFreezerProvider; the same freezer instance
    /// is handed to the blending range view model.
    /// </summary>
    public class ColorTintViewModel : ViewModelBase, IColorTintViewModel, IHistoryFreezerProvider
    {
        #region Private Members

        /// <summary>
        /// Supplies the PropertyCategory.Image setter that is passed with every color and
        /// desaturation change sent to the properties panel.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IPropertiesPanel _propertiesPanel;

        /// <summary>
        /// Starts as Black, so an incoming Black tone on first update makes SetProperty return
        /// false and nothing is pushed to the panel.
        /// </summary>
        private Color _lightToneColor = Colors.Black;
        private bool _isLightToneColorRevertable;
        private bool _showLightToneColorSwatch = true;

        private Color _darkToneColor = Colors.Black;
        private bool _showDarkToneColorSwatch = true;
        private bool _isDarkToneColorRevertable;

        /// <summary>
        /// Held on the 0..100 percentage scale, because UpdateColorTintDoubleProperties multiplies
        /// the editor's fraction by 100.
        /// </summary>
        private double _intensity;
        private double _desaturate;
        private bool _isIntensityRevertable;
        private bool _isDesaturateRevertable;

        /// <summary>
        /// Both ease values start at 0; IsEaseInRevertable and IsEaseOutRevertable compare them
        /// with the defaults, not with this initial value.
        /// </summary>
        private double _easeIn;
        private double _easeOut;

        /// <summary>
        /// Created on first access of RevertColorTintCommand and reused afterwards.
        /// </summary>
        private ICommand _revertColorTintCommand;

        #endregion

        #region Constructor

        public ColorTintViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel, IHistoryFreezer historyFreezer,
            IProgramInfoGate programInfoGate, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel,
            IPropertyReverter propertyReverter)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));

            // The gate is not stored; it is only passed on to the blending range view model.
            if (programInfoGate == null)
                throw new ArgumentNullException(nameof(programInfoGate));

            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            PropertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));

            // EffectDef is a computed property, so reading it here in the constructor already
            // yields ColorTintDef.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // "Tonal" is the same key used for ease in/out and revert, so all of them address one
            // effect.
            BlendingRangeViewModel = new BlendingRangeViewModel("Tonal", 
                _propertiesPanel, 
                _getPropertySetterProvider, 
                programInfoGate,
                HistoryFreezer,
                true);
        }

        #endregion

        #region Public Properties

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IBlendingRangeViewModel BlendingRangeViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IPropertyReverter PropertyReverter { get; }

        /// <summary>
        /// Recomputed on each read but always returns the same definition object.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.ColorTintDef;

        public Color LightToneColor
        {
            get { return _lightToneColor; }
            set
            {
                // Each channel is scaled from 0..255 to 0..1, for example R = 128 gives 128 /
                // 255.0 ≈ 0.502; L1..L4 carry R, G, B, A in that order.
                if (SetProperty(ref _lightToneColor, value))
                {
                    var propertyValueDictionary = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.TintColorL1, value.R / 255.0},
                        {PropertyType.TintColorL2, value.G / 255.0},
                        {PropertyType.TintColorL3, value.B / 255.0},
                        {PropertyType.TintColorL4, value.A / 255.0}
                    };

                    // All four channels go out in one call instead of one call per channel.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyValueDictionary, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Image));
                }
            }
        }

        public bool ShowLightToneColorSwatch
        {
            get {return _showLightToneColorSwatch;}
            set { SetProperty(ref _showLightToneColorSwatch, value); }
        }

        public bool IsLightToneColorRevertable
        {
            get { return _isLightToneColorRevertable; }
            set { SetProperty(ref _isLightToneColorRevertable, value); }
        }

        public Color DarkToneColor
        {
            get { return _darkToneColor; }
            set
            {
                // Same scaling as the light tone, with D1..D4 holding R, G, B, A of the dark tone.
                if (SetProperty(ref _darkToneColor, value))
                {
                    var propertyValueDictionary = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.TintColorD1, value.R / 255.0},
                        {PropertyType.TintColorD2, value.G / 255.0},
                        {PropertyType.TintColorD3, value.B / 255.0},
                        {PropertyType.TintColorD4, value.A / 255.0}
                    };

                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyValueDictionary, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Image));
                }
            }
        }

        public bool ShowDarkToneColorSwatch
        {
            get { return _showDarkToneColorSwatch; }
            set { SetProperty(ref _showDarkToneColorSwatch, value); }
        }

        public bool IsDarkToneColorRevertable
        {
            get { return _isDarkToneColorRevertable; }
            set { SetProperty(ref _isDarkToneColorRevertable, value); }
        }

        public double Intensity
        {
            get { return _intensity; }
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Intensity is not written to the panel here; the blending range view model
                    // receives the percentage value and handles it.
                    BlendingRangeViewModel.UpdateIntensityParameter(value);
                }
            }
        }

        public double Desaturate
        {
            get { return _desaturate; }
            set
            {
                if (SetProperty(ref _desaturate, value))
                {
                    // The UI percentage is turned into a fraction for the panel, for example 40
                    // becomes 0.4.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.TintDesaturate, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Image));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public bool IsDesaturateRevertable
        {
            get { return _isDesaturateRevertable; }
            set { SetProperty(ref _isDesaturateRevertable, value); }
        }

        /// <summary>
        /// Shows the editor's values: each tone from its four channels (0..1), desaturation and intensity as percentages.
        /// </summary>
        public void UpdateColorTintDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // Only L1 is tested, so its presence is taken to mean L2, L3 and L4 are present too; a
            // missing one would throw KeyNotFoundException. FromARGB takes alpha first, hence L4
            // leads.
            if (doubleProps.ContainsKey(PropertyType.TintColorL1))
                LightToneColor = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.TintColorL4], doubleProps[PropertyType.TintColorL1],
                                                                  doubleProps[PropertyType.TintColorL2], doubleProps[PropertyType.TintColorL3]);
            // The dark tone follows the same rule: D1 being present implies D2..D4 exist.
            if (doubleProps.ContainsKey(PropertyType.TintColorD1))
                DarkToneColor = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.TintColorD4], doubleProps[PropertyType.TintColorD1],
                                                                 doubleProps[PropertyType.TintColorD2], doubleProps[PropertyType.TintColorD3]);
            // Fraction to percentage, for example 0.4 becomes 40; the setter then sends 0.4 back
            // to the panel only if 40 differs from the stored value.
            if (doubleProps.TryGetValue(PropertyType.TintDesaturate, out var desaturate)) Desaturate = desaturate * 100;
            // For example 0.75 becomes 75, which the setter forwards to the blending range when it
            // changed.
            if (doubleProps.TryGetValue(PropertyType.TintIntensity, out var intensity)) Intensity = intensity * 100;
        }

        public void UpdateColorTintRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Every flag is recomputed on each call, so a property missing from the list clears
            // its flag; the sequence is enumerated several times.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.TintIntensity);
            IsDesaturateRevertable = revertableProperties.Contains(PropertyType.TintDesaturate);
            // A tone counts as revertable if any one of its channel properties is revertable.
            IsLightToneColorRevertable = revertableProperties.Intersect(PropertyComponentsProvider.ColorTintLightToneColorProperties).Any();
            IsDarkToneColorRevertable = revertableProperties.Intersect(PropertyComponentsProvider.ColorTintDarkToneColorProperties).Any();
            BlendingRangeViewModel.UpdateRevertableProperties(revertableProperties);
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            // Only the blending range tracks indeterminate values; the tint's own properties
            // ignore them.
            BlendingRangeViewModel.UpdateIndeterminateProperties(indeterminateProperties);
        }

        #endregion

        #region Blending Range

        /// <summary>
        /// Pass-through so callers can reach the blending range through this view model.
        /// </summary>
        public void UpdateBlendingRangeChannelParameters(int value)
        {
            BlendingRangeViewModel.UpdateChannelParameter(value);
        }

        public void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value)
        {
            BlendingRangeViewModel.UpdateBrightnessParameter(propertyType, value);
        }

        public void UpdateBlendingRangePreset()
        {
            BlendingRangeViewModel.UpdatePreset();
        }

        #endregion

        #region Ease In

        /// <summary>
        /// Computed on every read, so the EaseIn setter has to raise the change notification for
        /// it.
        /// </summary>
        public bool IsEaseInRevertable => EaseIn != EffectPropertiesDefines.EaseInDefault;

        public double EaseIn
        {
            get { return _easeIn; }
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Sends the new value under the "Tonal" key only when SetProperty saw a
                    // change.
                    _propertiesPanel.ChangeEffectEaseIn("Tonal", _easeIn);
                    // Without this, bindings to the computed revertable flag would not refresh.
                    OnPropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }

        #endregion

        #region Ease Out

        /// <summary>
        /// Same pattern as IsEaseInRevertable, checked against the ease-out default.
        /// </summary>
        public bool IsEaseOutRevertable => EaseOut != EffectPropertiesDefines.EaseOutDefault;

        public double EaseOut
        {
            get { return _easeOut; }
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    // Pushes the changed ease-out value under the shared "Tonal" key.
                    _propertiesPanel.ChangeEffectEaseOut("Tonal", _easeOut);
                    OnPropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }

        /// <summary>
        /// Ease in is assigned before ease out, and each changed value is pushed to the panel
        /// separately.
        /// </summary>
        public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            EaseIn = args.ColorTintEaseIn;
            EaseOut = args.ColorTintEaseOut;
        }

        #endregion

        /// <summary>
        /// Reverts the whole effect by its "Tonal" key rather than individual properties.
        /// </summary>
        public ICommand RevertColorTintCommand => _revertColorTintCommand ?? (_revertColorTintCommand = new RelayCommand(() =>
            PropertyReverter.RevertEffect("Tonal")));
    }
}
