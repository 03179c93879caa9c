/*
 * Holds the editable settings of the right-click scope cursor effect (color, opacity, size,
 * duration and a nullable show-before choice) for a properties panel, and passes each change to
 * IPropertiesPanel through the setter that the provider returns for PropertyCategory.Cursor. The
 * view values are converted on the way out: color channels become fractions, opacity is divided by
 * 100, and show-before becomes one of two numbers. Revert commands send property types back to the
 * panel with the provider's revert setter. The panel's caller reports which properties differ from
 * their defaults through UpdateRevertableProperties, which sets the Is…Revertable flags the view
 * binds to.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

using InteropDependencies.Effects;
using InteropDependencies.Project;

using Prism.Commands;

using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using InteropDependencies.PropertiesPanel;

using Theming.Colors;

using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

using PropType = InteropDependencies.PropertiesPanel.PropertyType;

#endregion

namespace WPFPropertiesPanel.ViewModel.CursorEffects {
    public class RightClickScopeViewModel : ViewModelBase, IRightClickScopeViewModel, IHistoryFreezerProvider {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each editable value has its own backing field and a matching revertable flag; the value
        /// fields change only through their setters, which forward to the panel.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;

        private double _opacity;
        private bool _isOpacityRevertable;

        private double _size;
        private bool _isSizeRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Starts true, and within this class only its own setter changes it.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        public RightClickScopeViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, 
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory, 
            IColorPickerStateViewModel colorPickerStateViewModel, 
            IHistoryFreezer historyFreezer, IPresetableEffectViewModel presetableEffectViewModel) {
            // Every dependency is required: a null argument throws ArgumentNullException with the
            // parameter name before any later member is built.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException("propertiesPanel");
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException("getPropertySetterProvider");

            EffectModifier = effectModifier ?? throw new ArgumentNullException("effectModifier");
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException("timelineSelectionState");
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException("themeColorPaletteFactory");
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException("colorPickerStateViewModel");
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException("historyFreezer");
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException("presetableEffectViewModel");

            // EffectDef is a fixed lookup in EffectCollections and does not depend on instance
            // state, so it can already be read here to build the bypass view model.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public EffectDef EffectDef => EffectCollections.RightClickScopeDef;

        public Color Color {
            get => _color;
            set {
                if (SetProperty(ref _color, value)) {
                    // Each WPF byte channel is scaled to the range 0 to 1, for example R = 255
                    // gives 1.0 and R = 128 gives about 0.502; alpha is not sent.
                    var rgbParams = new Dictionary<PropType, double>() {
                       { PropType.red, value.R / 255d },
                       { PropType.green, value.G / 255d },
                       { PropType.blue, value.B / 255d }
                   };
                    // All three channels go to the panel in one call, and only when SetProperty
                    // reports that the color changed.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(rgbParams, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                }
            }
        }

        public bool ShouldShowColorSwatch {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        public bool IsColorRevertable {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        public double Opacity {
            get => _opacity;
            set {
                if (SetProperty(ref _opacity, value)) {
                    // The view works in percent while the panel receives a fraction, so an opacity
                    // of 50 is sent as 0.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropType.MouseClickOpacity, _opacity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                }
            }
        }

        public bool IsOpacityRevertable {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        public double Size {
            get => _size;
            set {
                if (SetProperty(ref _size, value)) {
                    // Size is sent unscaled, unlike opacity.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropType.MouseClickSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                }
            }
        }


        public bool IsSizeRevertable {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public double Duration {
            get => _duration;
            set { 
                if (SetProperty(ref _duration, value)) {
                    // Duration is also sent unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropType.MouseClickDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                }
            }
        }


        public bool IsDurationRevertable {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        public bool? ShouldShowBefore {
            get => _shouldShowBefore;
            set {
                // A null value is stored but nothing is sent to the panel; true is sent as 25 and
                // false as 100.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue) {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropType.ShowBefore, _shouldShowBefore.Value ? 25d : 100d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                }
            }
        }


        public bool IsShouldShowBeforeRevertable {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        public IHistoryFreezer HistoryFreezer { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        /// <summary>
        /// Returns a new list on each call, so callers may hold or enumerate it freely.
        /// </summary>
        private IEnumerable<PropType> ColorProperties() {
            return new List<PropType>() { PropType.red, PropType.green, PropType.blue };
        }

        private void RevertAll() {
            // Reverts the four scalar properties plus red, green and blue as a whole effect, so
            // the color is reverted along with the rest.
            IEnumerable<PropType> properties = new List<PropType>() { 
                    PropType.MouseClickOpacity, 
                    PropType.MouseClickSize, 
                    PropType.MouseClickDuration,
                    PropType.ShowBefore
                }.Concat(ColorProperties());

            _propertiesPanel.RevertEffect("RightClickScope", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertAllCommand {
            get {
                // Each command is built on first read and cached in its field, and it can always
                // execute.
                return _revertAllCommand ??
                    (_revertAllCommand = new RelayCommand(
                        () => RevertAll(),
                        () => true));
            }
        }


        /// <summary>
        /// Color spans three property types, so it goes through RevertPropertyValues instead of the
        /// single-value RevertPropertyValue the other commands use.
        /// </summary>
        public ICommand RevertColorCommand {
            get {
                return _revertColorCommand ??
                    (_revertColorCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        public ICommand RevertOpacityCommand {
            get {
                return _revertOpacityCommand ??
                    (_revertOpacityCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValue(PropType.MouseClickOpacity, _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        public ICommand RevertSizeCommand {
            get {
                return _revertSizeCommand ??
                    (_revertSizeCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValue(PropType.MouseClickSize, _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        public ICommand RevertDurationCommand {
            get {
                return _revertDurationCommand ??
                    (_revertDurationCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValue(PropType.MouseClickDuration, _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        public ICommand RevertShouldShowBeforeCommand {
            get {
                return _revertShouldShowBeforeCommand ??
                    (_revertShouldShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValue(PropType.ShowBefore, _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        /// <summary>
        /// Sets each revertable flag from whether its property type is in the given set; a null
        /// argument throws from the LINQ calls before any flag is set.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropType> revertableProperties) {
            // Color counts as revertable when any one channel is listed, for example a set holding
            // only blue still enables the color revert.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropType.MouseClickOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropType.MouseClickDuration);
            IsSizeRevertable = revertableProperties.Contains(PropType.MouseClickSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropType.ShowBefore);
        }
    }
}
