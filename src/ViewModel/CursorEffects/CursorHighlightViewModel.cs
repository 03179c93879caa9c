/*
 * Backs the cursor highlight settings. Each setter that sees a changed value pushes it to the
 * properties panel through the cursor-category property setter, scaling UI values to the stored
 * range: colour becomes three channels in 0–1, and opacity and softness are divided by 100. Revert
 * commands only pass property lists or defaults to the panel and leave local fields unchanged.
 * UpdateRevertableProperties and UpdateEaseInOutProperties are the inbound path that refreshes the
 * revertable flags and the ease values. Ease in and ease out use a separate panel call keyed by
 * the effect name string rather than a PropertyType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using WPFCommonFiles;
using InteropDependencies.PropertiesPanel;
using Theming;
using WPFPropertiesPanel.Effects;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	/// <summary>
	/// Exposes HistoryFreezer through IHistoryFreezerProvider and composes the bypass, expander and
	/// preset sub view models that the panel binds to alongside these properties.
	/// </summary>
	public class CursorHighlightViewModel : ViewModelBase, ICursorHighlightViewModel, IHistoryFreezerProvider
	{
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

		public CursorHighlightViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, IEffectModifier effectModifier, 
			ITimelineSelectionState timelineSelectionState, IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel, 
			IHistoryFreezer historyFreezer, IPresetableEffectViewModel presetableEffectViewModel)
		{
			// Every dependency is required. The first null argument, checked in this order, throws
			// ArgumentNullException, so no partly built instance escapes.
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
			EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
			TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

			// EffectDef is an expression-bodied property that reads a static definition and no
			// instance state, so it is usable here before construction finishes.
			BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
			PropertiesExpander = new PropertiesExpander();

		}

		public EffectDef EffectDef => EffectCollections.CursorHighlightDef;

		private System.Windows.Media.Color _color;

		public System.Windows.Media.Color Color
		{
			get => _color;
			set
			{
				// SetProperty returns true only when the value actually changed, so reassigning
				// the same colour sends nothing to the panel.
				if (SetProperty(ref _color, value))
				{
					// Each channel is divided by 255. For example, R=255, G=128, B=0 gives 1.0,
					// about 0.502 and 0.0. The red channel is stored under the
					// CursorHighlightColor key.
					Dictionary<PropertyType, double> dictionary = new Dictionary<PropertyType, double>
					{
						{ PropertyType.CursorHighlightColor, ((double) value.R) / ((double) byte.MaxValue) },
						{ PropertyType.CursorHighlightGreen, ((double) value.G) / ((double) byte.MaxValue) },
						{ PropertyType.CursorHighlightBlue, ((double) value.B) / ((double) byte.MaxValue) } };

					// All three channels go to the panel in one call, so they are applied together
					// rather than as three separate changes.
					_propertiesPanel.ChangeEffectDoublePropertyValues(dictionary, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));

				}
			}
		}

		/// <summary>
		/// The swatch is shown until something sets this to false.
		/// </summary>
		private bool _shouldShowColorSwatch = true;

		public bool ShouldShowColorSwatch
		{
			get { return _shouldShowColorSwatch; }
			set { SetProperty(ref _shouldShowColorSwatch, value); }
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
			get { return _opacity; }
			set
			{
				if (SetProperty(ref _opacity, value))
				{
					// The UI percentage is scaled to 0–1, so an opacity of 75 is sent as 0.75.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorHighlightOpacity, _opacity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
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
			get { return _size; }
			set
			{
				if (SetProperty(ref _size, value))
				{
					// Unlike opacity and softness, size is sent unscaled.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorHighlightSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
				}
			}
		}

		private bool _isSizeRevertable;

		public bool IsSizeRevertable
		{
			get => _isSizeRevertable;
			set => SetProperty(ref _isSizeRevertable, value);
		}

		private double _softness;

		public double Softness
		{
			get { return _softness; }
			set
			{
				if (SetProperty(ref _softness, value))
				{
					// Same scaling as opacity: a softness of 40 is sent as 0.4.
					_propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorHighlightSoftness, _softness / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));

				}
			}
		}

		private bool _isSoftnessRevertable;

		public bool IsSoftnessRevertable
		{
			get => _isSoftnessRevertable;
			set => SetProperty(ref _isSoftnessRevertable, value);
		}

		private double _easeIn;

		public double EaseIn
		{
			get { return _easeIn; }
			set
			{
				if (SetProperty(ref _easeIn, value))
				{
					// The effect is identified by the literal "CursorHilight". The same string
					// appears in RevertAll and in both ease revert commands, so it must be changed
					// in every place together.
					_propertiesPanel.ChangeEffectEaseIn("CursorHilight", _easeIn);
					// IsEaseInRevertable has no backing field and is computed from EaseIn, so its
					// change has to be raised here.
					OnPropertyChanged(nameof(IsEaseInRevertable));
				}
			}
		}

		/// <summary>
		/// True whenever EaseIn differs by exact double comparison from the shared default.
		/// </summary>
		public bool IsEaseInRevertable => EaseIn != EffectPropertiesDefines.EaseInDefault;

		private double _easeOut;

		public double EaseOut
		{
			get { return _easeOut; }
			set
			{
				if (SetProperty(ref _easeOut, value))
				{
					_propertiesPanel.ChangeEffectEaseOut("CursorHilight", _easeOut);
					OnPropertyChanged(nameof(IsEaseOutRevertable));
				}
			}
		}

		public bool IsEaseOutRevertable => EaseOut != EffectPropertiesDefines.EaseOutDefault;

		/// <summary>
		/// A new list is built on each call, holding the red, green and blue channel keys that the
		/// Color setter writes.
		/// </summary>
		private IEnumerable<PropertyType> ColorProperties() => new List<PropertyType>
			{ PropertyType.CursorHighlightColor, PropertyType.CursorHighlightGreen, PropertyType.CursorHighlightBlue };

		/// <summary>
		/// RevertAll covers opacity, size, softness and the three colour channels. Ease in and ease
		/// out are not part of it.
		/// </summary>
		private void RevertAll()
		{
			var revertableProperties = new List<PropertyType>
			{
				PropertyType.CursorHighlightOpacity,
				PropertyType.CursorHighlightSize,
				PropertyType.CursorHighlightSoftness
			}.Concat(ColorProperties());

			_propertiesPanel.RevertEffect("CursorHilight", revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
		}

		private System.Windows.Input.ICommand _revertAllCommand;

		/// <summary>
		/// Each command is created lazily on first read and cached. Its can-execute callback always
		/// returns true.
		/// </summary>
		public System.Windows.Input.ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(() => RevertAll(), () => true));

		private System.Windows.Input.ICommand _revertColorCommand;

		public System.Windows.Input.ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new RelayCommand(() =>
		{
			// The colour is reverted as a group of all three channels, matching how the Color
			// setter writes them.
			_propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
		}, () => true));
		
		private System.Windows.Input.ICommand _revertOpacityCommand;

		public System.Windows.Input.ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new RelayCommand(() =>
		{
			_propertiesPanel.RevertPropertyValue(PropertyType.CursorHighlightOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
		}, () => true));

		private System.Windows.Input.ICommand _revertSizeCommand;

		public System.Windows.Input.ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
		{
			_propertiesPanel.RevertPropertyValue(PropertyType.CursorHighlightSize, _getPropertySetterProvider.GetRevertPropertySetter());
		}, () => true));

		private System.Windows.Input.ICommand _revertSoftnessCommand;

		public System.Windows.Input.ICommand RevertSoftnessCommand => _revertSoftnessCommand ?? (_revertSoftnessCommand = new RelayCommand(() =>
		{
			_propertiesPanel.RevertPropertyValue(PropertyType.CursorHighlightSoftness, _getPropertySetterProvider.GetRevertPropertySetter());
		}, () => true));

		private System.Windows.Input.ICommand _revertEaseInCommand;

		public System.Windows.Input.ICommand RevertEaseInCommand => _revertEaseInCommand ?? (_revertEaseInCommand = new RelayCommand(() =>
		{
			// The default is sent to the panel instead of being assigned to EaseIn. The local
			// EaseIn and IsEaseInRevertable therefore keep their old values until
			// UpdateEaseInOutProperties delivers the new one.
			_propertiesPanel.ChangeEffectEaseIn("CursorHilight", EffectPropertiesDefines.EaseInDefault);
		}, () => true));

		private System.Windows.Input.ICommand _revertEaseOutCommand;

		public System.Windows.Input.ICommand RevertEaseOutCommand => _revertEaseOutCommand ?? (_revertEaseOutCommand = new RelayCommand(() =>
		{
			_propertiesPanel.ChangeEffectEaseOut("CursorHilight", EffectPropertiesDefines.EaseOutDefault);
		}, () => true));

		public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
		{
			// Materializes the sequence once so the four checks below do not enumerate it again.
			// An existing array is reused as is.
			var orderedRevertProperties = revertableProperties as PropertyType[] ?? revertableProperties.ToArray();

			// Colour counts as revertable if any one of its three channels is listed.
			IsColorRevertable = orderedRevertProperties.Intersect(ColorProperties()).Any();
			IsOpacityRevertable = orderedRevertProperties.Contains(PropertyType.CursorHighlightOpacity);
			IsSizeRevertable = orderedRevertProperties.Contains(PropertyType.CursorHighlightSize);
			IsSoftnessRevertable = orderedRevertProperties.Contains(PropertyType.CursorHighlightSoftness);
		}

		public void UpdateEaseInOutProperties(EaseInOutEventArgs args)
		{
			// These go through the setters. A value that differs from the current one is therefore
			// also sent back to the panel through ChangeEffectEaseIn and ChangeEffectEaseOut, and
			// the revertable flag is raised.
			EaseIn = args.CursorHighlightEaseIn;
			EaseOut = args.CursorHighlightEaseOut;
		}
	}
}
