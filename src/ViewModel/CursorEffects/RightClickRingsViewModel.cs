/*
 * Backs the settings panel for the right-click rings cursor effect. Each bindable value keeps a
 * local copy, and when SetProperty reports a change it pushes that value to the properties panel
 * through the constant-value property setter. Color is split into three channels, opacity is
 * scaled before sending, and the frame-number property is derived from a nullable flag. Revert
 * commands are built lazily and hand property types to the panel with the revert setter.
 * UpdateRevertableProperties turns the panel's list of revertable property types into the
 * Is…Revertable flags.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using Theming.Colors;
using WPFCommonFiles.Effects;
using System.Windows.Media;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	/// <summary>
	/// HistoryFreezer fulfils IHistoryFreezerProvider, and the injected services are exposed as
	/// read-only properties that are set once in the constructor.
	/// </summary>
	public class RightClickRingsViewModel : BindableBase, IRightClickRingsViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;
		/// <summary>
		/// This is the only flag that starts true, and nothing in this class changes it; only a
		/// write to ShouldShowColorSwatch does.
		/// </summary>
		private bool _shouldShowColorSwatch = true;
		private Color _color;
		private bool _isColorRevertable;
		private double _opacity;
		private bool _isOpacityRevertable;
		private double _size;
		private bool _isSizeRevertable;
		private double _width;
		private bool _isWidthRevertable;
		private double _duration;
		private bool _isDurationRevertable;
		/// <summary>
		/// A null write is stored and raises change notification, but nothing is sent to the panel.
		/// </summary>
		private bool? _shouldShowBefore; // 25 or 100.
		private bool _isShouldShowBeforeRevertable;
		private ICommand _revertAllCommand;
		private ICommand _revertColorCommand;
		private ICommand _revertOpacityCommand;
		private ICommand _revertSizeCommand;
		private ICommand _revertWidthCommand;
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

		public RightClickRingsViewModel(
			IPropertiesPanel propertiesPanel,
			IGetPropertySetterProvider getPropertySetterProvider,
			IEffectModifier effectModifier,
			ITimelineSelectionState timelineSelectionState,
			IThemeColorPaletteFactory themeColorPaletteFactory,
			IColorPickerStateViewModel colorPickerStateViewModel,
			IHistoryFreezer historyFreezer,
			IPresetableEffectViewModel presetableEffectViewModel)
		{
			// Each dependency is checked up front, so a missing one fails at construction rather
			// than at the first setter or command.
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

			// This must follow the null checks because it needs _propertiesPanel; EffectDef is a
			// fixed getter, so reading it inside the constructor is valid.
			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
			PropertiesExpander = new PropertiesExpander();
		}

		/// <summary>
		/// Returns the shared rings definition on every read instead of storing a copy.
		/// </summary>
		public EffectDef EffectDef { get { return EffectCollections.RightClickRingsDef; } }

		public Color Color
		{
			get
			{
				return _color;
			}

			set
			{
				// Only a changed colour is sent; setting the same colour again raises nothing and
				// writes nothing.
				if (SetProperty(ref _color, value))
				{
					// Each byte channel becomes a fraction of 255, e.g. R 255 gives 1.0 and R 128
					// gives about 0.502; the alpha byte is not included.
					var colorDictionary = new Dictionary<PropertyType, double> { { PropertyType.RightClickRingsR, value.R / 255.0 }, { PropertyType.RightClickRingsG, value.G / 255.0 }, { PropertyType.RightClickRingsB, value.B / 255.0 } };
					// All three channels go to the panel in one call rather than as three separate
					// writes.
					_propertiesPanel.ChangeEffectDoublePropertyValues(colorDictionary, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool ShouldShowColorSwatch
		{
			get { return _shouldShowColorSwatch; }

			set { SetProperty(ref _shouldShowColorSwatch, value); }
		}

		public bool IsColorRevertable
		{
			get
			{
				return _isColorRevertable;
			}

			set
			{
				SetProperty(ref _isColorRevertable, value);
			}
		}

		public double Opacity
		{
			get
			{
				return _opacity;
			}

			set
			{
				if (SetProperty(ref _opacity, value))
				{
					// Opacity is held as a percentage and sent as a fraction: 50 becomes 0.5, and
					// 100 becomes 1.0.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsOpacity, _opacity / 100D, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool IsOpacityRevertable
		{
			get
			{
				return _isOpacityRevertable;
			}

			set
			{
				SetProperty(ref _isOpacityRevertable, value);
			}
		}

		public double Size
		{
			get
			{
				return _size;
			}

			set
			{
				if (SetProperty(ref _size, value))
				{
					// Size, Width and Duration are sent unscaled, exactly as bound.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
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

		public double Width
		{
			get
			{
				return _width;
			}

			set
			{
				if (SetProperty(ref _width, value))
				{
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsWidth, _width, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
				}
			}
		}

		public bool IsWidthRevertable
		{
			get
			{
				return _isWidthRevertable;
			}

			set
			{
				SetProperty(ref _isWidthRevertable, value);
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
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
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
				// When the value is null, the effect keeps its previous frame number until true or
				// false is chosen.
				if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
				{
					// true writes 25 and false writes 100 to the frame-number property; the int is
					// widened to double for the call.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsShowBeforeFrameNumber, _shouldShowBefore.Value ? 25 : 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ConstantValue));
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

		/// <summary>
		/// Builds a new list on each call and is shared by RevertAll, RevertColorCommand and
		/// UpdateRevertableProperties, so the colour is always handled as its three channel
		/// properties.
		/// </summary>
		private IEnumerable<PropertyType> ColorProperties()
		{
			return new List<PropertyType> { PropertyType.RightClickRingsR, PropertyType.RightClickRingsG, PropertyType.RightClickRingsB };
		}

		private void RevertAll()
		{
			// Lists the five single-value properties and then appends the three colour channels,
			// eight in total; Concat yields them lazily.
			var revertibleProperties = new List<PropertyType> { PropertyType.RightClickRingsOpacity, PropertyType.RightClickRingsSize, PropertyType.RightClickRingsWidth, PropertyType.RightClickRingsDuration, PropertyType.RightClickRingsShowBeforeFrameNumber }.Concat(ColorProperties());
			// The effect name string and this property list go to the panel with the revert setter
			// rather than the constant-value setter.
			_propertiesPanel.RevertEffect("RightClickRings", revertibleProperties, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		public ICommand RevertAllCommand
		{
			get
			{
				// Created on first read and then cached; the can-execute delegate always returns
				// true, so the command stays enabled whether or not anything is revertable.
				return _revertAllCommand ?? (_revertAllCommand = new DelegateCommand(RevertAll, () => true));
			}
		}

		public ICommand RevertColorCommand
		{
			get
			{
				// Reverts all three channels in one call, matching how the Color setter writes
				// them together.
				return _revertColorCommand ?? (_revertColorCommand = new DelegateCommand(() => _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertOpacityCommand
		{
			get
			{
				// The revert setter is fetched each time the command executes, not when the
				// command is created.
				return _revertOpacityCommand ?? (_revertOpacityCommand = new DelegateCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsOpacity, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertSizeCommand
		{
			get
			{
				return _revertSizeCommand ?? (_revertSizeCommand = new DelegateCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsSize, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertWidthCommand
		{
			get
			{
				return _revertWidthCommand ?? (_revertWidthCommand = new DelegateCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsWidth, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertDurationCommand
		{
			get
			{
				return _revertDurationCommand ?? (_revertDurationCommand = new DelegateCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsDuration, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		public ICommand RevertShouldShowBeforeCommand
		{
			get
			{
				return _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new DelegateCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsShowBeforeFrameNumber, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
			}
		}

		/// <summary>
		/// Every flag is set on each call, so a property missing from the list switches its flag
		/// back to false; the sequence is enumerated once per flag.
		/// </summary>
		public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
		{
			// Colour counts as revertable if any one channel is, e.g. a list that holds only
			// RightClickRingsG still enables the colour revert.
			IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
			IsOpacityRevertable = revertableProperties.Contains(PropertyType.RightClickRingsOpacity);
			IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickRingsDuration);
			IsWidthRevertable = revertableProperties.Contains(PropertyType.RightClickRingsWidth);
			IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickRingsSize);
			IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickRingsShowBeforeFrameNumber);
		}
	}
}
