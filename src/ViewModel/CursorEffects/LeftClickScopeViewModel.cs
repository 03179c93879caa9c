/*
 * Connects the left-click scope effect's controls to the properties panel. Color, Opacity, Size,
 * Duration and ShouldShowBefore each store a value and, when it changes, convert it and send it
 * through the mouse-effects property setter. The revert commands go the other way: they ask the
 * panel, through the revert setter, to reset one property, the three color channels together, or
 * all seven scope properties at once. UpdateRevertableProperties maps the list it is given onto
 * the Is...Revertable flags that the view binds to. The constructor builds the bypass and expander
 * helpers; the other injected services are only stored and exposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using FeatureSwitching;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    /// <summary>
    /// View model for the left-click scope settings. Each setter forwards a changed value to the
    /// properties panel using the mouse-effects setter, and the Is...Revertable flags are pushed in
    /// from outside through UpdateRevertableProperties.
    /// </summary>
    public class LeftClickScopeViewModel : ViewModelBase, ILeftClickScopeViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Receives every value change and revert request made by this view model.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the mouse-effects setter for edits and a separate setter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickScopeViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer, IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every dependency is required; the first null one throws ArgumentNullException naming
            // that parameter.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // _propertiesPanel is assigned above, so the bypass helper gets the checked panel.
            // EffectDef only reads a static collection, so it can be used here before construction
            // ends.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Each read returns the left-click scope definition from EffectCollections.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.LeftClickScopeDef;

        private Color _color;
        public Color Color
        {
            get => _color;
            set
            {
                // The panel is only written when SetProperty returns true, so assigning the same
                // color again sends nothing.
                if (SetProperty(ref _color, value))
                {
                    // Each 0–255 channel is scaled to 0–1, for example R = 128 gives 128 / 255 ≈
                    // 0.502. Alpha is not sent. All three channels go to the panel in one call.
                    Dictionary<PropertyType, double> colorValues = new Dictionary<PropertyType, double>()
                    {
                        { PropertyType.RedColorProperty, value.R / 255.0 },
                        { PropertyType.GreenColorProperty, value.G / 255.0 },
                        { PropertyType.BlueColorProperty, value.B / 255.0 }
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(colorValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                }
            }
        }

        /// <summary>
        /// Starts true, unlike the other flags, which default to false; nothing in this class
        /// changes it.
        /// </summary>
        private bool _shouldShowColorSwatch = true;
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        private bool _isColorRevertable;
        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        private double _opacity;
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The control works in percent and the panel takes a fraction, so 75 is sent
                    // as 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickScopeOpacity, _opacity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                }
            }
        }

        private bool _isOpacityRevertable;
        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        private double _size;
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent without scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.Size, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                }
            }
        }

        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is sent without scaling, under LcDuration.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LcDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                }
            }
        }

        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // A null value is stored but sends nothing, so the panel keeps its previous
                // before/after value.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // true is sent as 25.0 and false as 100.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickIndicatorBeforeAfter, _shouldShowBefore.Value ? 25.0 : 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                }
            }
        }

        private bool _isShouldShowBeforeRevertable;
        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        /// <summary>
        /// Builds a new list on each call. The three channels are always reverted and checked for
        /// revertability as one group.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType> { PropertyType.RedColorProperty, PropertyType.GreenColorProperty, PropertyType.BlueColorProperty };
        }

        private void RevertAll()
        {
            // Four single properties plus the three color channels, seven in all, are reverted in
            // one RevertEffect call under the effect's name string.
            IEnumerable<PropertyType> revertableProperties = new List<PropertyType> { PropertyType.LeftClickScopeOpacity, PropertyType.Size, PropertyType.LcDuration, PropertyType.LeftClickIndicatorBeforeAfter }.Concat(ColorProperties());
            // Reverts use GetRevertPropertySetter rather than the mouse-effects setter used for
            // edits.
            _propertiesPanel.RevertEffect("LeftClickScope", revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is created on first read and then cached. Its CanExecute always returns
        /// true, so the command itself never disables reverting.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => { return true; }));

        private ICommand _revertColorCommand;
        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new RelayCommand(() =>
        {
            // Resets all three channels in one call, matching how Color writes them.
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickScopeOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.Size, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LcDuration, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickIndicatorBeforeAfter, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Color counts as revertable if any one of its channels is listed, so a list holding
            // only BlueColorProperty is enough. Every flag is recomputed on each call, so a
            // property missing from the list clears its flag. A null list throws from the LINQ
            // calls.
            IsColorRevertable = ColorProperties().Intersect(revertableProperties).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.LeftClickScopeOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LcDuration);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.Size);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickIndicatorBeforeAfter);
        }
    }
}
