/*
 * Connects the settings of a right-click warp cursor effect to the properties panel. Each setter
 * stores the new value and, only when SetProperty reports a change, writes it to the panel with a
 * setter obtained from the provider for the Effect category. Revert commands instead pass property
 * types with the provider's revert setter. The Is...Revertable flags are set from outside through
 * UpdateRevertableProperties. The injected services are null-checked and exposed unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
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
  public class RightClickWarpViewModel : ViewModelBase, IRightClickWarpViewModel, IHistoryFreezerProvider
  {
    /// <summary>
    /// Receives every write and revert below, and each call fetches a fresh setter from the
    /// provider.
    /// </summary>
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _getPropertySetterProvider;

    public IEffectModifier EffectModifier { get; }
    public ITimelineSelectionState TimelineSelectionState { get; }
    public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
    public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
    public IHistoryFreezer HistoryFreezer { get; }
    public IBypassableEffectViewModel BypassableEffectViewModel { get; }
    public IPropertiesExpander PropertiesExpander { get; }
    public IPresetableEffectViewModel PresetableEffectViewModel { get; }

    /// <summary>
    /// Each dependency is null-checked and throws ArgumentNullException with its parameter name.
    /// </summary>
    public RightClickWarpViewModel(
      IPropertiesPanel propertiesPanel,
      IGetPropertySetterProvider getPropertySetterProvider,
      IEffectModifier effectModifier,
      ITimelineSelectionState timelineSelectionState,
      IThemeColorPaletteFactory themeColorPaletteFactory,
      IColorPickerStateViewModel colorPickerStateViewModel,
      IHistoryFreezer historyFreezer,
      IPresetableEffectViewModel presetableEffectViewModel)
    {
      _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
      _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

      EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
      TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
      ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
      ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
      HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
      PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

      // Created here rather than injected. EffectDef is computed from EffectCollections, so it is
      // already usable inside the constructor.
      BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
      PropertiesExpander = new PropertiesExpander();
    }

    public EffectDef EffectDef => EffectCollections.RightClickWarpDef;

    private double _size;
    public double Size
    {
      get => _size;
      set
      {
        // Size is sent unscaled. If the value is unchanged, no write happens.
        if (SetProperty(ref _size, value))
        {
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickWarpSize,
            _size,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }
      }
    }

    private bool _isSizeRevertable;
    public bool IsSizeRevertable
    {
      get => _isSizeRevertable;
      set => SetProperty(ref _isSizeRevertable, value);
    }

    private double _intensity;
    public double Intensity
    {
      get => _intensity;
      set
      {
        // Intensity is forwarded as is, with no conversion to a fraction.
        if (SetProperty(ref _intensity, value))
        {
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickWarpIntensity,
            _intensity,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }
      }
    }

    private bool _isIntensityRevertable;
    public bool IsIntensityRevertable
    {
      get => _isIntensityRevertable;
      set => SetProperty(ref _isIntensityRevertable, value);
    }

    private double _duration;
    public double Duration
    {
      get => _duration;
      set
      {
        // Duration is forwarded unchanged once SetProperty reports a change.
        if (SetProperty(ref _duration, value))
        {
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickWarpDuration,
            _duration,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
        // A null value is kept and announced, but nothing is written, so the panel keeps its
        // previous z-order.
        if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
        {
          // true is sent as 25 and false as 100.
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickWarpZOrder,
            _shouldShowBefore.Value ? 25 : 100,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }
      }
    }

    private bool _isShouldShowBeforeRevertable;
    public bool IsShouldShowBeforeRevertable
    {
      get => _isShouldShowBeforeRevertable;
      set => SetProperty(ref _isShouldShowBeforeRevertable, value);
    }

    private void RevertAll()
    {
      // There is no colour in this effect, so four property types are reverted, in this order.
      var properties = new List<PropertyType>
      {
        PropertyType.RightClickWarpSize,
        PropertyType.RightClickWarpIntensity,
        PropertyType.RightClickWarpDuration,
        PropertyType.RightClickWarpZOrder
      };

      // The literal effect name passed here has to match the name the panel uses for this effect.
      _propertiesPanel.RevertEffect(
        "RightClickWarp",
        properties,
        _getPropertySetterProvider.GetRevertPropertySetter());
    }

    private ICommand _revertAllCommand;
    /// <summary>
    /// Lazily created and cached on first access. Can-execute always returns true.
    /// </summary>
    public ICommand RevertAllCommand => _revertAllCommand ??
      (_revertAllCommand = new RelayCommand(RevertAll, () => true));

    private ICommand _revertSizeCommand;
    public ICommand RevertSizeCommand => _revertSizeCommand ??
      (_revertSizeCommand = new RelayCommand(() =>
      {
        // Each single-property revert uses the revert setter, not the Effect-category setter used
        // for edits.
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickWarpSize,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertIntensityCommand;
    public ICommand RevertIntensityCommand => _revertIntensityCommand ??
      (_revertIntensityCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickWarpIntensity,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertDurationCommand;
    public ICommand RevertDurationCommand => _revertDurationCommand ??
      (_revertDurationCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickWarpDuration,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertShouldShowBeforeCommand;
    public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
      (_revertShouldShowBeforeCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickWarpZOrder,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    /// <summary>
    /// Each flag is a plain membership test, and a property type that is absent clears its flag to
    /// false. A null sequence throws ArgumentNullException from LINQ.
    /// </summary>
    public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
      IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickWarpSize);
      IsIntensityRevertable = revertableProperties.Contains(PropertyType.RightClickWarpIntensity);
      IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickWarpDuration);
      IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickWarpZOrder);
    }
  }
}
