/*
 * Holds the remix line section of the properties panel: border thickness, color and opacity,
 * stroke style, left and right line ends, their option lists, and revert flags.
 * UpdateRemixLineSectionProperties fills all of this from RemixLineEventArgs. User edits through
 * the setters go to IPropertiesPanel under CalloutType.RemixLine, using the setter that
 * IGetPropertySetterProvider returns for PropertyCategory.PanelPopulation. The revert commands
 * pass the provider's revert setter to the panel instead. The four revertable flags feed the
 * computed IsRemixLineRevertable, which each flag re-announces when it changes. RevertRemixLine
 * uses the same flags to choose which property groups to revert.
 */
using System;
using System.Collections.ObjectModel;
using InteropDependencies.Annotations;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using Theming.PickerControl;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using WPFSharedFiles.Extensions;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
	public class RemixArrowAndLineViewModel : ViewModelBase, IRemixArrowAndLineViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IGetPropertySetterProvider _getPropertySetterProvider;
		private CalloutStyle _remixLineStyle;
		private double _remixLineBorderThickness;
		private System.Windows.Input.ICommand _revertRemixLineBorderThicknessCommand;
		private System.Windows.Media.Color _remixLineBorderColor;
		private System.Windows.Input.ICommand _revertRemixLineBorderCommand;
		/// <summary>
		/// Held on a scale 100 times larger than the value the setter sends to the panel.
		/// </summary>
		private double _remixLineBorderOpacity;
		private System.Windows.Input.ICommand _revertRemixLineBorderOpacityCommand;
		private RemixCalloutStrokeStyle _currentRemixLineRemixStrokeStyle;
		private RemixLineEnds _currentRemixLineLeftEnd;
		private RemixLineEnds _currentRemixLineRightEnd;
		private bool _isRemixLineStyleRevertable;
		private bool _isRemixLineBorderThicknessRevertable;
		private bool _isRemixLineBorderColorRevertable;
		private bool _isRemixLineBorderOpacityRevertable;
		private System.Windows.Input.ICommand _revertRemixLineStyleCommand;
		private System.Windows.Input.ICommand _revertRemixLineCommand;
		/// <summary>
		/// Starts true, so the swatch shows until UpdateRemixLineSectionProperties reports an
		/// indeterminate border color.
		/// </summary>
		private bool _showRemixLineBorderColorSwatch = true;

		public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
		public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
		public IHistoryFreezer HistoryFreezer { get; }
		public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
		public ITimelineSelectionState TimelineSelectionState {get;}
		public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get;}

		public ObservableCollection<RemixCalloutStrokeStyle> AvailableRemixLineRemixStrokeStyles { get; }  = new ObservableCollection<RemixCalloutStrokeStyle>();

		public ObservableCollection<RemixLineEnds> AvailableRemixLineEnds { get; } = new ObservableCollection<RemixLineEnds>();

		public RemixArrowAndLineViewModel(IPropertiesPanel propertiesPanel, 
											IGetPropertySetterProvider getPropertySetterProvider,
											IThemePickerFactory themePickerFactory,
											IThemeColorPaletteFactory themeColorPaletteFactory,
											IHistoryFreezer historyFreezer,
											IColorPickerStateViewModel colorPickerStateViewModel,
											ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
											ITimelineSelectionState timelineSelectionState,
											IPresetableAnnotationViewModel presetableAnnotationViewModel)
		{
			if (propertiesPanel == null) { throw new ArgumentNullException(nameof(propertiesPanel)); }
			if (getPropertySetterProvider == null) { throw new ArgumentNullException(nameof(getPropertySetterProvider)); }
			if (themeColorPaletteFactory == null) { throw new ArgumentNullException(nameof(themeColorPaletteFactory)); }
			if (historyFreezer == null) { throw new ArgumentNullException(nameof(historyFreezer)); }
			if (colorPickerStateViewModel == null) { throw new ArgumentNullException(nameof(colorPickerStateViewModel)); }
			if (calloutSelectionStateViewModel == null) { throw new ArgumentNullException(nameof(calloutSelectionStateViewModel)); }
			if (timelineSelectionState == null) { throw new ArgumentNullException(nameof(timelineSelectionState)); }
			if (presetableAnnotationViewModel == null) { throw new ArgumentNullException(nameof(presetableAnnotationViewModel)); }
			if (themePickerFactory == null) { throw new ArgumentNullException(nameof(themePickerFactory)); }

			_propertiesPanel = propertiesPanel;
			_getPropertySetterProvider = getPropertySetterProvider;

			// themePickerFactory is used only here, to create the callout theme picker, and is not
			// kept.
			CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
			ThemeColorPaletteFactory = themeColorPaletteFactory;
			HistoryFreezer = historyFreezer;
			ColorPickerStateViewModel = colorPickerStateViewModel;
			CalloutSelectionStateViewModel = calloutSelectionStateViewModel;
			TimelineSelectionState = timelineSelectionState;
			PresetableAnnotationViewModel = presetableAnnotationViewModel;
		}

		public CalloutStyle RemixLineStyle
		{
			get { return _remixLineStyle; }
			set
			{
				// A changed style raises a notification for AvailableRemixLineEnds so bindings
				// re-read that collection. The collection itself is not altered here.
				if (!SetProperty(ref _remixLineStyle, value)) { return; }

				OnPropertyChanged("AvailableRemixLineEnds");
			}
		}

		public double RemixLineBorderThickness
		{
			get { return _remixLineBorderThickness; }
			set
			{
				// Only a changed thickness is sent on, together with the setter the provider gives
				// for PropertyCategory.PanelPopulation.
				if (!SetProperty(ref _remixLineBorderThickness, value)) { return; }

				_propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixLine,
					PropertyType.CalloutArrow32BorderWidth,
					_remixLineBorderThickness,
					_getPropertySetterProvider.GetPropertySetter(PropertyCategory.PanelPopulation));
			}
		}

		public System.Windows.Input.ICommand RevertRemixLineBorderThicknessCommand
		{
			get
			{
				// Created once on first read. Its can-execute check always returns true, so the
				// command is never disabled; the other revert commands follow the same pattern.
				return _revertRemixLineBorderThicknessCommand ?? (_revertRemixLineBorderThicknessCommand = new RelayCommand(() =>
				{
					_propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutArrow32BorderWidth, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter());
				}, () => true));
			}
		}

		public System.Windows.Media.Color RemixLineBorderColor
		{
			get { return _remixLineBorderColor; }
			set
			{
				if (!SetProperty(ref _remixLineBorderColor, value)) { return; }

				_propertiesPanel.ChangeAnnotationColorProperty(CalloutType.RemixLine,
					CalloutPropertyType.BorderColor,
					_remixLineBorderColor,
					_getPropertySetterProvider.GetPropertySetter(PropertyCategory.PanelPopulation));
			}
		}

		public bool ShowRemixLineBorderColorSwatch
		{
			get { return _showRemixLineBorderColorSwatch; }
			set { SetProperty(ref _showRemixLineBorderColorSwatch, value); }
		}

		public System.Windows.Input.ICommand RevertRemixLineBorderCommand
		{
			get
			{
				return _revertRemixLineBorderCommand ?? (_revertRemixLineBorderCommand = new RelayCommand(() =>
				{
					// Reverts the whole RemixLineData.ColorPropertyTypes group in one call, using
					// the provider's revert setter rather than the PanelPopulation setter used for
					// edits.
					_propertiesPanel.RevertCalloutSectionPropertyValues(RemixLineData.ColorPropertyTypes,
						CalloutType.RemixLine,
						_getPropertySetterProvider.GetRevertPropertySetter());
				}, () => true));
			}
		}

		public double RemixLineBorderOpacity
		{
			get { return _remixLineBorderOpacity; }
			set
			{
				if (!SetProperty(ref _remixLineBorderOpacity, value)) { return; }

				// The panel receives a fraction: an opacity of 75 is sent as 0.75.
				_propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.RemixLine,
					PropertyType.CalloutArrowBorderOpacity,
					_remixLineBorderOpacity / 100,
					_getPropertySetterProvider.GetPropertySetter(PropertyCategory.PanelPopulation));
			}
		}

		public System.Windows.Input.ICommand RevertRemixLineBorderOpacityCommand
		{
			get
			{
				return _revertRemixLineBorderOpacityCommand ?? (_revertRemixLineBorderOpacityCommand = new RelayCommand(() =>
				{
					_propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutArrowBorderOpacity, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter());
				}, () => true));
			}
		}

		public RemixCalloutStrokeStyle CurrentRemixLineRemixStrokeStyle
		{
			get { return _currentRemixLineRemixStrokeStyle; }
			set
			{
				// Unlike the SetProperty-based setters, this setter raises its notification on
				// every assignment, even an unchanged one, so bound controls re-read it. Only a
				// real change is converted with StrokeStyleToString and sent to the panel.
				if (_currentRemixLineRemixStrokeStyle != value)
				{
					_currentRemixLineRemixStrokeStyle = value;
					_propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixLine,
						PropertyType.CalloutArrowXrayRecordedSplineShape,
						CalloutConverter.StrokeStyleToString(_currentRemixLineRemixStrokeStyle));
				}

				OnPropertyChanged("CurrentRemixLineRemixStrokeStyle");
			}
		}

		public RemixLineEnds CurrentRemixLineLeftEnd
		{
			get { return _currentRemixLineLeftEnd; }
			set
			{
				// Same pattern as the stroke style: the panel hears only of a real change, while
				// the notification below fires on every assignment.
				if (_currentRemixLineLeftEnd != value)
				{
					_currentRemixLineLeftEnd = value;
					_propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixLine,
						PropertyType.CalloutArrowXrayRecordedSplineLineEndLeft,
						CalloutConverter.LineEndToString(_currentRemixLineLeftEnd));
				}

				OnPropertyChanged("CurrentRemixLineLeftEnd");
			}
		}

		public RemixLineEnds CurrentRemixLineRightEnd
		{
			get { return _currentRemixLineRightEnd; }
			set
			{
				if (_currentRemixLineRightEnd != value)
				{
					_currentRemixLineRightEnd = value;
					_propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.RemixLine,
						PropertyType.CalloutArrowXrayRecordedSplineLineEndRight,
						CalloutConverter.LineEndToString(_currentRemixLineRightEnd));
				}

				OnPropertyChanged("CurrentRemixLineRightEnd");
			}
		}

		public bool IsRemixLineStyleRevertable
		{
			get { return _isRemixLineStyleRevertable; }
			set
			{
				// Each of the four revertable flags re-raises IsRemixLineRevertable when it
				// changes. That property is computed and has no setter to raise its own
				// notification.
				if (!SetProperty(ref _isRemixLineStyleRevertable, value)) { return; }

				OnPropertyChanged("IsRemixLineRevertable");
			}
		}

		public bool IsRemixLineBorderThicknessRevertable
		{
			get { return _isRemixLineBorderThicknessRevertable; }
			set
			{
				if (!SetProperty(ref _isRemixLineBorderThicknessRevertable, value)) { return; }

				OnPropertyChanged("IsRemixLineRevertable");
			}
		}

		public bool IsRemixLineBorderColorRevertable
		{
			get { return _isRemixLineBorderColorRevertable; }
			set
			{
				if (!SetProperty(ref _isRemixLineBorderColorRevertable, value)) { return; }

				OnPropertyChanged("IsRemixLineRevertable");
			}
		}

		public bool IsRemixLineBorderOpacityRevertable
		{
			get { return _isRemixLineBorderOpacityRevertable; }
			set
			{
				if (!SetProperty(ref _isRemixLineBorderOpacityRevertable, value)) { return; }

				OnPropertyChanged("IsRemixLineRevertable");
			}
		}

		/// <summary>
		/// True when any one of the four groups can be reverted; for example, opacity alone being
		/// revertable still gives true.
		/// </summary>
		public bool IsRemixLineRevertable => IsRemixLineBorderOpacityRevertable ||
		                                     IsRemixLineBorderColorRevertable ||
		                                     IsRemixLineBorderThicknessRevertable ||
		                                     IsRemixLineStyleRevertable;

		public System.Windows.Input.ICommand RevertRemixLineStyleCommand
		{
			get
			{
				return _revertRemixLineStyleCommand ?? (_revertRemixLineStyleCommand = new RelayCommand(() =>
				{
					_propertiesPanel.RevertCalloutSectionPropertyValues(RemixLineData.StylePropertyTypes, CalloutType.RemixLine, _getPropertySetterProvider.GetRevertPropertySetter());
				}, () => true));
			}
		}

		public System.Windows.Input.ICommand RevertRemixLineCommand
		{
			get
			{
				return _revertRemixLineCommand ?? (_revertRemixLineCommand = new RelayCommand(RevertRemixLine, () => true));
			}
		}

		/// <summary>
		/// Reverts only the groups whose flags are set, gathering their property types into one
		/// list for a single RevertCallout call. With no flag set the list is empty, and the call
		/// is still made.
		/// </summary>
		private void RevertRemixLine()
		{
			var propertyTypes = new System.Collections.Generic.List<PropertyType>();
			if (IsRemixLineBorderColorRevertable)
			{
				propertyTypes.AddRange(AnnotationComponentData.BorderColorProperties);
			}
			if (IsRemixLineBorderOpacityRevertable)
			{
				propertyTypes.Add(PropertyType.CalloutArrowBorderOpacity);
			}
			if (IsRemixLineBorderThicknessRevertable)
			{
				propertyTypes.Add(PropertyType.CalloutArrow32BorderWidth);
			}
			if (IsRemixLineStyleRevertable)
			{
				propertyTypes.AddRange(RemixLineData.StylePropertyTypes);
			}

			_propertiesPanel.RevertCallout(false, propertyTypes, _getPropertySetterProvider.GetRevertPropertySetter(), CalloutType.RemixLine);
		}

		/// <summary>
		/// Loads the section from panel event args. Each value is assigned through its public
		/// setter, so any value that differs from the current one is also sent back to the panel.
		/// </summary>
		public void UpdateRemixLineSectionProperties(RemixLineEventArgs args)
		{
			RemixLineBorderColor = args.BorderColor;
			RemixLineBorderOpacity = args.BorderOpacity;
			ShowRemixLineBorderColorSwatch = !args.BorderColorIsIndeterminate;
			// The cast truncates toward zero, so a thickness of 2.7 is stored and sent as 2.
			RemixLineBorderThickness = (int)args.BorderThickness;

			// The option lists are refilled before the current stroke style and ends are assigned
			// below, so those values are set only after their options exist for the bound
			// controls.
			AvailableRemixLineRemixStrokeStyles.Clear();
			AvailableRemixLineRemixStrokeStyles.AddRange(RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(args.Style));

			AvailableRemixLineEnds.Clear();
			AvailableRemixLineEnds.AddRange(RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(args.Style));

			CurrentRemixLineRemixStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);

			CurrentRemixLineLeftEnd = CalloutConverter.StringToLineEnd(args.AnchorStyle);
			CurrentRemixLineRightEnd = CalloutConverter.StringToLineEnd(args.TailStyle);

			// The flags are set last; each one that changes raises IsRemixLineRevertable.
			IsRemixLineBorderOpacityRevertable = args.BorderOpacityIsRevertable;
			IsRemixLineBorderColorRevertable = args.BorderColorIsRevertable;
			IsRemixLineBorderThicknessRevertable = args.BorderThicknessIsRevertable;
			IsRemixLineStyleRevertable = args.LineStyleIsRevertable;
		}
	}
}
