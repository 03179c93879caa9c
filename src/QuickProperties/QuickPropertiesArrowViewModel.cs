/*
 * View model for an arrow quick property. It holds stroke color, width and style, and exposes the
 * color picker state, history freezer and palette factory that the view binds to. Only a style
 * change is sent to the project, through the quick-properties gate, as a string produced by
 * CalloutConverter. Width and color are set at construction or by CopyProperties, and they only
 * raise change notification.
 */
using System;
using System.Windows.Media;
using InteropDependencies.Project;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using Theming.Colors;

namespace WPFPropertiesPanel.QuickProperties {
	public class QuickPropertiesArrowViewModel : BaseQuickPropertyViewModel, IHistoryFreezerProvider {
		#region Private Members

		private readonly IQuickProperties _quickPropertiesGate;
		private RemixCalloutStrokeStyle _selectedArrowStyle;

		#endregion

		#region Construction

		public QuickPropertiesArrowViewModel(IQuickProperties quickPropertiesGate,
			IColorPickerStateViewModel colorPickerStateViewModel,
			IHistoryFreezer historyFreezer,
			IThemeColorPaletteFactory themeColorPaletteFactory,
			int index,
			string label,
			Color strokeColor,
			double strokeWidth,
			string style, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker) :
			base(index, label, editingAnalyticsEventTrackerTracker) {
			_quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
			_strokeColor = strokeColor;
			_strokeColorAlpha = strokeColor.A;
			// Going through the setter means the gate is already told of the style during
			// construction whenever the converted style differs from the field's default.
			SelectedArrowStyle = CalloutConverter.StringToStrokeStyle(style);
			StrokeWidth = strokeWidth;
		}

		#endregion

		#region Public Methods

		public IHistoryFreezer HistoryFreezer { get; }
		public IColorPickerStateViewModel ColorPickerStateViewModel { get; private set; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; private set; }

		#region SelectedArrowStyle

		/// <summary>
		/// The gate is called directly here rather than through UpdateProperty, so it is called on
		/// every change, including changes made inside CopyProperties.
		/// </summary>
		public RemixCalloutStrokeStyle SelectedArrowStyle {
			get { return _selectedArrowStyle; }
			set {
				if (SetProperty(ref _selectedArrowStyle, value)) {
					_quickPropertiesGate.ChangeQuickPropertiesStrokeStyle(Index, CalloutConverter.StrokeStyleToString(_selectedArrowStyle));

				}
			}
		}

		#endregion

		#region StrokeWidth

		private double _strokeWidth;
		public double StrokeWidth {
			get { return _strokeWidth; }
			private set { SetProperty(ref _strokeWidth, value); }
		}

		#endregion

		#region StrokeColor

		private byte _strokeColorAlpha;
		private Color _strokeColor;
		public Color StrokeColor {
			get { return _strokeColor; }
			private set { SetProperty(ref _strokeColor, value); }
		}

		#endregion
		/// <summary>
		/// vm must be a QuickPropertiesArrowViewModel, or the cast throws InvalidCastException.
		/// Index and Label are copied before the arrow values.
		/// </summary>
		public override void CopyProperties(BaseQuickPropertyViewModel vm) {
			CopyPropertiesWithUIUpdating(() => {
				CopyBaseProperties(vm);

				var quickProperty = (QuickPropertiesArrowViewModel) vm;

				_strokeColorAlpha = quickProperty.StrokeColor.A;
				StrokeWidth = quickProperty.StrokeWidth;
				StrokeColor = quickProperty.StrokeColor;
				SelectedArrowStyle = quickProperty.SelectedArrowStyle;
			});
		}
		#endregion
	}
}
