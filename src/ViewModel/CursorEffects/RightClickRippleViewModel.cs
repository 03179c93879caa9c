/*
 * Backs the settings panel for the right-click ripple cursor effect, using the same pattern as the
 * rings view model but without colour, opacity or width. Size, Intensity and Duration are pushed
 * unscaled to the properties panel through the constant-value setter whenever SetProperty reports
 * a change. ShouldShowBefore is turned into a frame number. Lazily built RelayCommand instances
 * revert one property or the whole effect with the revert setter. UpdateRevertableProperties maps
 * the panel's revertable list onto four flags.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using Prism.Mvvm;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using System.Linq;
using System.Windows;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using System.Windows.Input;
using Theming.Colors;
using WPFCommonFiles.Effects;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	/// <summary>
	/// Change notification comes from ViewModelBase, and the HistoryFreezer property fulfils
	/// IHistoryFreezerProvider.
	/// </summary>
	public class RightClickRippleViewModel : ViewModelBase, IRightClickRippleViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;
		private double _size;
		private bool _isSizeRevertable;
		private double _intensity;
		private bool _isIntensityRevertable;
		private double _duration;
		private bool _isDurationRevertable;
		/// <summary>
		/// A null value is stored and raises notification but, as the setter shows, is never sent
		/// to the panel.
		/// </summary>
		private bool? _shouldShowBefore; // 25 or 100.
		private bool _isShouldShowBeforeRevertable;
		private ICommand _revertAllCommand;
		private ICommand _revertSizeCommand;
		private ICommand _revertIntensityCommand;
		private ICommand _revertDurationCommand;
		private ICommand _revertShouldShowBeforeCommand;

		public IEffectModifier EffectModifier { get; }
		public ITimelineSelectionState TimelineSelectionState { get; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
		public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
		public IHistoryFreezer HistoryFreezer { get; }
		public IBypassableEffectViewModel BypassableEffectViewModel { get; }
		public IPropertiesExpander PropertiesExpander { get; }
		public IPresetableEffectViewModel PresetableEffectViewModel { get; }

		public RightClickRippleViewModel(
			IPropertiesPanel propertiesPanel,
			IGetPropertySetterProvider getPropertySetterProvider,
			IEffectModifier effectModifier,
			ITimelineSelectionState timelineSelectionState,
			IThemeColorPaletteFactory themeColorPaletteFactory,
			IColorPickerStateViewModel colorPickerStateViewModel,
			IHistoryFreezer historyFreezer,
			IPresetableEffectViewModel presetableEffectViewModel)
		{
			// A null dependency throws ArgumentNullException immediately, naming the missing
			// parameter.
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

			// This needs _propertiesPanel already assigned, so it follows the checks; EffectDef is
			// a getter and is valid to read here.
			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
			PropertiesExpander = new PropertiesExpander();
		}

		/// <summary>
		/// Returns the shared ripple definition on every read; BypassableEffectViewModel receives
		/// this same definition.
		/// </summary>
		public EffectDef EffectDef { get { return EffectCollections.RightClickRippleDef; } }

		public double Size
		{
			get
			{
				return _size;
			}

			set
			{
				// Only a change reaches the panel; repeating the current size writes nothing.
				if (SetProperty(ref _size, value))
				{
					// The value is sent as bound with no scaling, unlike the rings opacity, which
					// is divided by 100.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool IsSizeRevertable
		{
			get
			{
				return _isSizeRevertable;
			}

			set
			{
				SetProperty(ref _isSizeRevertable, value);
			}
		}

		public double Intensity
		{
			get
			{
				return _intensity;
			}

			set
			{
				if (SetProperty(ref _intensity, value))
				{
					// Intensity is also passed to the panel unscaled.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleIntensity, _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool IsIntensityRevertable
		{
			get
			{
				return _isIntensityRevertable;
			}

			set
			{
				SetProperty(ref _isIntensityRevertable, value);
			}
		}

		public double Duration
		{
			get
			{
				return _duration;
			}

			set
			{
				if (SetProperty(ref _duration, value))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool IsDurationRevertable
		{
			get
			{
				return _isDurationRevertable;
			}

			set
			{
				SetProperty(ref _isDurationRevertable, value);
			}
		}

		public bool? ShouldShowBefore
		{
			get
			{
				return _shouldShowBefore;
			}

			set
			{
				// Because of the HasValue check, clearing the choice to null is recorded locally
				// but leaves the effect's frame number as it was.
				if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
				{
					// true sends 25 and false sends 100; for example, unchecking writes 100 to
					// RightClickRippleShowBeforeFrameNumber.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleShowBeforeFrameNumber, _shouldShowBefore.Value ? 25 : 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool IsShouldShowBeforeRevertable
		{
			get
			{
				return _isShouldShowBeforeRevertable;
			}

			set
			{
				SetProperty(ref _isShouldShowBeforeRevertable, value);
			}
		}

		private void RevertAll()
		{
			// Four properties, one for each editable value; unlike rings, there are no colour
			// channels to append.
			var revertibleProperties = new List<PropertyType> { PropertyType.RightClickRippleSize, PropertyType.RightClickRippleIntensity, PropertyType.RightClickRippleDuration, PropertyType.RightClickRippleShowBeforeFrameNumber };
			// The effect is named by a literal string and passed along with the property list and
			// the revert setter.
			_propertiesPanel.RevertEffect("RightClickRipple", revertibleProperties, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		public ICommand RevertAllCommand
		{
			get
			{
				// Built on first access and then reused; can-execute is always true, so the
				// command stays enabled even when nothing is revertable.
				return _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));
			}
		}

		public ICommand RevertSizeCommand
		{
			get
			{
				// The revert setter is fetched when the command executes, not when the command is
				// created.
				return _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleSize, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertIntensityCommand
		{
			get
			{
				return _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleIntensity, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertDurationCommand
		{
			get
			{
				return _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleDuration, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertShouldShowBeforeCommand
		{
			get
			{
				return _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleShowBeforeFrameNumber, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		/// <summary>
		/// All four flags are written on each call, so a type absent from the list resets its flag
		/// to false; other types in the list are ignored.
		/// </summary>
		public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
		{
			IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickRippleSize);
			IsIntensityRevertable = revertableProperties.Contains(PropertyType.RightClickRippleIntensity);
			IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickRippleDuration);
			IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickRippleShowBeforeFrameNumber);
		}
	}
}
