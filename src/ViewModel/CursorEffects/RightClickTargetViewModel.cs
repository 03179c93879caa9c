/*
 * Connects the settings of one cursor effect, a right-click target, to the properties panel. Each
 * value setter stores the new value and, only when SetProperty reports a change, converts it and
 * writes it to the panel through a setter obtained from the provider for the Effect category.
 * Revert commands send property types to the panel with the provider's revert setter instead. The
 * Is...Revertable flags are not computed here: an outside caller refreshes them through
 * UpdateRevertableProperties. The injected services are only null-checked and passed through as
 * public properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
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
  public class RightClickTargetViewModel : ViewModelBase, IRightClickTargetViewModel, IHistoryFreezerProvider
  {
    /// <summary>
    /// Every write and revert below goes to this panel, and each call takes a setter freshly
    /// fetched from the provider at that moment.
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
    /// Each of the eight dependencies is null-checked and throws ArgumentNullException naming the
    /// parameter, so a missing service fails at construction rather than at the first edit.
    /// </summary>
    public RightClickTargetViewModel(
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

      // These two are built here rather than injected. EffectDef can be read this early because it
      // is computed from EffectCollections, not from a field assigned later.
      BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
      PropertiesExpander = new PropertiesExpander();
    }

    public EffectDef EffectDef => EffectCollections.RightClickTargetDef;

    /// <summary>
    /// Starts at true and is purely local: changing it raises a change notification but writes
    /// nothing to the panel.
    /// </summary>
    private bool _shouldShowColorSwatch = true;
    public bool ShouldShowColorSwatch
    {
      get => _shouldShowColorSwatch;
      set => SetProperty(ref _shouldShowColorSwatch, value);
    }


    private Color _color;
    public Color Color
    {
      get => _color;
      set
      {
        // Red, green and blue are scaled from 0–255 to 0.0–1.0, so R = 128 becomes 128 / 255.0 ≈
        // 0.502. Alpha is not sent.
        if (SetProperty(ref _color, value))
        {
          var dictionary = new Dictionary<PropertyType, double>
          {
            { PropertyType.RightClickTargetRed, value.R / 255.0},
            { PropertyType.RightClickTargetGreen, value.G / 255.0},
            { PropertyType.RightClickTargetBlue, value.B / 255.0},
          };
          // All three channels go in one call, so a single colour change reaches the panel as one
          // update rather than three separate ones.
          _propertiesPanel.ChangeEffectDoublePropertyValues(
            dictionary,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }
      }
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
          // The control works in percent and the panel takes a fraction, so an opacity of 75 is
          // sent as 0.75.
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickTargetOpacity,
            _opacity / 100,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
          // Size is passed through unscaled, unlike opacity.
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickTargetSize,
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

    private int _rings;
    public int Rings
    {
      get => _rings;
      set
      {
        if (SetProperty(ref _rings, value))
        {
          // The integer ring count is widened to double because the panel call only takes doubles.
          // For example, 3 is sent as 3.0.
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickTargetRings,
            _rings,
            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }
      }
    }

    private bool _isRingsRevertable;
    public bool IsRingsRevertable
    {
      get => _isRingsRevertable;
      set => SetProperty(ref _isRingsRevertable, value);
    }

    private double _duration;
    public double Duration
    {
      get => _duration;
      set
      {
        if (SetProperty(ref _duration, value))
        {
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickTargetDuration,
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
        // A null value is stored and announced, but nothing is written to the panel, which keeps
        // its previous z-order.
        if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
        {
          // true is sent as 25 and false as 100.
          _propertiesPanel.ChangeEffectDoublePropertyValue(
            PropertyType.RightClickTargetZOrder,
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

    /// <summary>
    /// Builds a new list on each call. RevertAll, RevertColorCommand and UpdateRevertableProperties
    /// all use it, so the three channels are always treated as one colour setting.
    /// </summary>
    private IEnumerable<PropertyType> ColorProperties()
    {
      return new List<PropertyType>
      {
        PropertyType.RightClickTargetRed,
        PropertyType.RightClickTargetGreen,
        PropertyType.RightClickTargetBlue
      };
    }

    private void RevertAll()
    {
      // The five scalar properties come first, followed by the three colour channels, giving eight
      // property types in all.
      var properties = new List<PropertyType>
      {
        PropertyType.RightClickTargetOpacity,
        PropertyType.RightClickTargetSize,
        PropertyType.RightClickTargetRings,
        PropertyType.RightClickTargetDuration,
        PropertyType.RightClickTargetZOrder
      }.Concat(ColorProperties());

      // The effect is named by this literal string, which must stay in step with whatever name the
      // panel expects for this effect.
      _propertiesPanel.RevertEffect(
        "RightClickTarget",
        properties,
        _getPropertySetterProvider.GetRevertPropertySetter());
    }

    private ICommand _revertAllCommand;
    /// <summary>
    /// Built on first access and cached, so bindings always receive the same command instance. Its
    /// can-execute check always returns true.
    /// </summary>
    public ICommand RevertAllCommand => _revertAllCommand ??
      (_revertAllCommand = new RelayCommand(RevertAll, () => true));

    private ICommand _revertColorCommand;
    public ICommand RevertColorCommand => _revertColorCommand ??
      (_revertColorCommand = new RelayCommand(() =>
      {
        // Reverts all three colour channels together, to match how Color writes them.
        _propertiesPanel.RevertPropertyValues(
          ColorProperties(),
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertOpacityCommand;
    public ICommand RevertOpacityCommand => _revertOpacityCommand ??
      (_revertOpacityCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickTargetOpacity,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertSizeCommand;
    public ICommand RevertSizeCommand => _revertSizeCommand ??
      (_revertSizeCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickTargetSize,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertRingsCommand;
    public ICommand RevertRingsCommand => _revertRingsCommand ??
      (_revertRingsCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickTargetRings,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertDurationCommand;
    public ICommand RevertDurationCommand => _revertDurationCommand ??
      (_revertDurationCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickTargetDuration,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    private ICommand _revertShouldShowBeforeCommand;
    public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
      (_revertShouldShowBeforeCommand = new RelayCommand(() =>
      {
        _propertiesPanel.RevertPropertyValue(
          PropertyType.RightClickTargetZOrder,
          _getPropertySetterProvider.GetRevertPropertySetter());
      }, () => true));

    /// <summary>
    /// Throws ArgumentNullException from LINQ if the sequence is null. Each check enumerates the
    /// sequence again.
    /// </summary>
    public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
      // Colour counts as revertable if any one of its three channels is listed. For example, a
      // list holding only RightClickTargetGreen sets this flag to true.
      IsColorRevertable = ColorProperties().Intersect(revertableProperties).Any();
      IsOpacityRevertable = revertableProperties.Contains(PropertyType.RightClickTargetOpacity);
      IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickTargetDuration);
      IsRingsRevertable = revertableProperties.Contains(PropertyType.RightClickTargetRings);
      IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickTargetSize);
      IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickTargetZOrder);
    }
  }
}
