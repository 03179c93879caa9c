/*
 * Holds the services that every DynamicEffectViewModel needs and builds one view model for each
 * effect definition passed to Create. The constructor rejects any null service with
 * ArgumentNullException, so a missing dependency fails when the factory is built rather than at
 * the first Create. Each created view model receives the same service instances, including one
 * shared IPresetableEffectViewModel, so state kept in those services is seen by every effect view
 * model made here. A null effectDef passed to Create is rejected by the DynamicEffectViewModel
 * constructor.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.Effects
{
    public class DynamicEffectViewModelFactory : IDynamicEffectViewModelFactory
    {
        private readonly IPropertiesPanel _propertiesPanelGate;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IEffectModifier _effectModifier;
        private readonly IColorPickerStateViewModel _colorPickerStateViewModel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly IPresetableEffectViewModel _presetableEffectViewModel;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;

        public DynamicEffectViewModelFactory(IPropertiesPanel propertiesPanelGate, ITimelineSelectionState timelineSelectionState,
                                             IHistoryFreezer historyFreezer, IEffectModifier effectModifier,
                                             IColorPickerStateViewModel colorPickerStateViewModel, IGetPropertySetterProvider propertySetterProvider,
                                             IPresetableEffectViewModel presetableEffectViewModel, IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            _propertiesPanelGate = propertiesPanelGate ?? throw new ArgumentNullException(nameof(propertiesPanelGate));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _effectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _colorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            _presetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
        }

        /// <summary>
        /// Returns a new instance on every call; nothing is cached per definition, so two calls
        /// with the same effectDef give two independent view models.
        /// </summary>
        public DynamicEffectViewModel Create(PropertiesEffectDef effectDef)
        {
            return new DynamicEffectViewModel(effectDef, _propertiesPanelGate, _timelineSelectionState, _historyFreezer, _effectModifier,
                                              _colorPickerStateViewModel, _propertySetterProvider, _presetableEffectViewModel, _themeColorPaletteFactory);
        }
    }
}
