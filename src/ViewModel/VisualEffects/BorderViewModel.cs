/*
 * Edits the Border effect's colour and thickness. Setting BorderColor splits the colour into four
 * channels scaled to 0..1 and sends them to the properties panel in one call. BorderThickness is
 * sent as a single value. Both use the property setter for PropertyCategory.Invalid. Values and
 * revertable state come in through UpdateBorderDoubleProperties and
 * UpdateBorderRevertableProperties, which assign the same setters, so a changed value is also sent
 * back to the panel. The revert commands restore the whole effect, just the colour channels or
 * just the thickness, using the revert setter.
 */
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Effects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Presets;
using WPFCommonFiles.ViewModel;
using System.Windows.Media;
using WPFPropertiesPanel.Helpers;

namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    public class BorderViewModel : ViewModelBase, IBorderViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IHistoryFreezer HistoryFreezer { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IEffectModifier EffectModifier { get; }

        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public BorderViewModel(ITimelineSelectionState timelineSelectionState,
                               IPropertiesPanel propertiesPanel,
                               IGetPropertySetterProvider getPropertySetterProvider,
                               IHistoryFreezer historyFreezer,
                               IColorPickerStateViewModel colorPickerStateViewModel,
                               IEffectModifier effectModifier,
                               IThemeColorPaletteFactory themeColorPaletteFactory,
                               IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef is a property that returns a static definition, so it can be read here
            // before the constructor finishes. The bypass view model and the expander are built
            // per instance rather than injected.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.BorderDef;

        /// <summary>
        /// Starts black. Because SetProperty skips equal values, a first incoming black colour is
        /// neither raised nor sent to the panel.
        /// </summary>
        private Color _borderColor = Colors.Black;
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                if (SetProperty(ref _borderColor, value))
                {
                    // Each byte channel is scaled into 0..1; for example, R 255 becomes 1.0 and R
                    // 128 becomes about 0.502.
                    var propertyValues = new Dictionary<PropertyType, double>
                    {
                        [PropertyType.BorderColorR] = value.R / 255.0,
                        [PropertyType.BorderColorG] = value.G / 255.0,
                        [PropertyType.BorderColorB] = value.B / 255.0,
                        [PropertyType.BorderColorA] = value.A / 255.0
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Invalid));
                }
            }
        }

        private bool _showBorderColorSwatch = true;
        public bool ShowBorderColorSwatch
        {
            get { return _showBorderColorSwatch; }
            set { SetProperty(ref _showBorderColorSwatch, value); }
        }

        private bool _borderColorRevertable;
        public bool BorderColorRevertable
        {
            get { return _borderColorRevertable; }
            set { SetProperty(ref _borderColorRevertable, value); }
        }

        private double _borderThickness;
        public double BorderThickness
        {
            get { return _borderThickness; }
            set
            {
                if (SetProperty(ref _borderThickness, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.BorderThickness, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Invalid));
                }
            }
        }

        private bool _borderThicknessRevertable;
        public bool BorderThicknessRevertable
        {
            get { return _borderThicknessRevertable; }
            set { SetProperty(ref _borderThicknessRevertable, value); }
        }

        /// <summary>
        /// Shows the editor's values: the colour from its four channels (0..1), the thickness as it is.
        /// </summary>
        public void UpdateBorderDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // The colour is rebuilt only when the R key is present. G, B and A are then read by
            // indexer, so they must be present as well, or a KeyNotFoundException is thrown.
            if (doubleProps.ContainsKey(PropertyType.BorderColorR))
                BorderColor = DoublesToColorConverter.FromARGB(doubleProps[PropertyType.BorderColorA], doubleProps[PropertyType.BorderColorR],
                                                               doubleProps[PropertyType.BorderColorG], doubleProps[PropertyType.BorderColorB]);
            // Thickness is optional and independent of the colour, so a dictionary holding only
            // thickness leaves the colour untouched.
            if (doubleProps.TryGetValue(PropertyType.BorderThickness, out var thickness)) BorderThickness = thickness;
        }

        public void UpdateBorderRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The colour shows as revertable if any one of its channels is; for example, only
            // BorderColorA being revertable is enough.
            BorderColorRevertable = revertableProperties.Intersect(BorderColorComponents()).Any();

            BorderThicknessRevertable = revertableProperties.Contains(PropertyType.BorderThickness);
        }

        /// <summary>
        /// Returns a new list on each call, in the order R, G, B, A, so callers cannot change a
        /// shared instance.
        /// </summary>
        public IEnumerable<PropertyType> BorderColorComponents()
        {
            return new List<PropertyType> { PropertyType.BorderColorR, PropertyType.BorderColorG, PropertyType.BorderColorB, PropertyType.BorderColorA };
        }

        private void RevertBorder()
        {
            // Thickness comes first, followed by the four colour channels; all five are reverted
            // together under the effect name "Border".
            var revertableProperties = new List<PropertyType>
            {
                PropertyType.BorderThickness
            }.Concat(BorderColorComponents());

            _propertiesPanel.RevertEffect("Border", revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertBorderCommand;
        /// <summary>
        /// Like the other two revert commands, this one is built on first read, cached and always
        /// executable.
        /// </summary>
        public ICommand RevertBorderCommand => _revertBorderCommand ?? (_revertBorderCommand = new RelayCommand(
            () => { RevertBorder(); },
            () => true
        ));

        private ICommand _revertBorderColorCommand;
        /// <summary>
        /// Reverts the four channels in one call, so the colour cannot be left half restored.
        /// </summary>
        public ICommand RevertBorderColorCommand => _revertBorderColorCommand ?? (_revertBorderColorCommand = new RelayCommand(
            () => { _propertiesPanel.RevertPropertyValues(BorderColorComponents(), _getPropertySetterProvider.GetRevertPropertySetter()); },
            () => true
        ));

        private ICommand _revertBorderThicknessCommand;
        public ICommand RevertBorderThicknessCommand => _revertBorderThicknessCommand ?? (_revertBorderThicknessCommand = new RelayCommand(
            () => { _propertiesPanel.RevertPropertyValue(PropertyType.BorderThickness, _getPropertySetterProvider.GetRevertPropertySetter()); },
            () => true
        ));
    }
}
