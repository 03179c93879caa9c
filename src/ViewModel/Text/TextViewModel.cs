/*
 * Mirrors the text formatting of the current selection and sends user edits back to the properties
 * panel. Each setter returns early on an unchanged value. Otherwise it calls the matching panel or
 * font style method only when the panel is ready and not in a UI update, then stores the value.
 * Values applied by UpdateTextProperties while the panel reports IsUIUpdating therefore change
 * local state without being sent back. The font family list starts empty, is filled by Initialize
 * and is rebuilt whenever the theming font collection changes. Family matching in
 * UpdateTextProperties depends on that list being filled first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Theming;
using WPFSharedFiles.Extensions;
using InteropDependencies.Text;

namespace WPFPropertiesPanel.ViewModel.Text
{
	public class TextViewModel : ViewModelBase, ITextViewModel, IHistoryFreezerProvider
	{
		private readonly IPropertiesPanel _propertiesPanel;
		private readonly IAvailableFontStyles _availableFontStyles;
		private readonly IThemingFontsCollection _themingFontsCollection;
		private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;
		private FontFamilyMenuItemViewModel _fontFamily;
		private FontStyleComboxItem _fontStyle;
		/// <summary>
		/// The font size starts at 16 until UpdateTextProperties supplies the selection's size.
		/// </summary>
		private int _fontSize = 16;

		public IHistoryFreezer HistoryFreezer { get; }
		public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
		public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

		public TextViewModel(IPropertiesPanel propertiesPanel, IAvailableFontStyles availableFontStyles, IColorPickerStateViewModel colorPickerStateViewModel,
			IHistoryFreezer historyFreezer, IThemeColorPaletteFactory themeColorPaletteFactory, IThemingFontsCollection themingFontsCollection, IFontFamilyCollectionExtender fontFamilyCollectionExtender)
		{
			_propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
			_availableFontStyles = availableFontStyles ?? throw new ArgumentNullException(nameof(availableFontStyles));
			_themingFontsCollection = themingFontsCollection ?? throw new ArgumentNullException(nameof(themingFontsCollection));
			_fontFamilyCollectionExtender = fontFamilyCollectionExtender ?? throw new ArgumentNullException(nameof(fontFamilyCollectionExtender));
			ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
			HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
			ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));

			// FontFamilyCollection will change out from under us
			_themingFontsCollection.CollectionChanged += ThemingFontsCollectionChanged;
		}

		public void Initialize()
		{
			GenerateFontFamilyDropDownCollection();
		}

		private void ThemingFontsCollectionChanged(object sender, EventArgs e)
		{
			GenerateFontFamilyDropDownCollection();
		}

		private void GenerateFontFamilyDropDownCollection()
		{
			// Each generated menu item receives a callback that assigns FontFamily. Picking an
			// item therefore goes through the setter and can reach the panel.
			var newCollection = _fontFamilyCollectionExtender.GetAvailableFontFamilyMenuItemCollection(_themingFontsCollection.SubCollection, fontFamilyMenuItemViewModel =>
			{
				FontFamily = fontFamilyMenuItemViewModel;
			});

			// The list is refilled in place so bindings keep the same collection instance.
			// FontFamily is not reassigned, so it keeps the item from the previous list until the
			// next update.
			AvailableFontFamilyMenuItems.Clear();
			AvailableFontFamilyMenuItems.AddRange(newCollection);
		}

		public ObservableCollection<FontFamilyMenuItemViewModel> AvailableFontFamilyMenuItems { get; } = new ObservableCollection<FontFamilyMenuItemViewModel>();

		public FontFamilyMenuItemViewModel FontFamily
		{
			get => _fontFamily;
			set
			{
				if (_fontFamily == value)
				{
					return;
				}

				// An empty StringVal marks the default item, which is never sent. Other names are
				// converted to their English family name before being passed to the panel.
				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady && !string.IsNullOrEmpty(value.StringVal) /*value is not default item*/)
				{
					var fontFamilyName = FontFamilyNameConverter.ToEnglishFontFamily(value.StringVal);
					_propertiesPanel.SetSelectionFontName(fontFamilyName);
				}

				// ShowFontNameToolTip is derived from FontFamily, so both change notifications are
				// raised.
				_fontFamily = value;
				OnPropertyChanged(nameof(ShowFontNameToolTip));
				OnPropertyChanged(nameof(FontFamily));
			}
		}

		public bool ShowFontNameToolTip => !string.IsNullOrEmpty(FontFamily?.StringVal);

		public IEnumerable<FontStyleComboxItem> AvailableFontStylesCollection => AvailableFontStyles.AvailableFontStylesCollection;

		public FontStyleComboxItem FontStyle
		{
			get => _fontStyle;
			set
			{
				if (_fontStyle == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					// The style is applied through the font styles service rather than through a
					// panel method.
					_availableFontStyles.SetFontStyle(value.textFontStyle);
				}
				SetProperty(ref _fontStyle, value);
			}
		}

		public int FontSize
		{
			get => _fontSize;
			set
			{
				if (_fontSize == value)
				{
					return;
				}

				// A size of -1 is stored locally but never sent to the panel.
				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady && value != -1)
				{
					_propertiesPanel.SetSelectionFontSize(value);
				}
				SetProperty(ref _fontSize, value);
			}
		}

		private bool _textSelectionUnderline;

		public bool TextSelectionUnderline
		{
			get => _textSelectionUnderline;
			set
			{
				if (_textSelectionUnderline == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionUnderline(value);
				}
				SetProperty(ref _textSelectionUnderline, value);
			}
		}

		private bool _textSelectionStrikethrough;

		public bool TextSelectionStrikethrough
		{
			get => _textSelectionStrikethrough;
			set
			{
				if (_textSelectionStrikethrough == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionStrikethrough(value);
				}
				SetProperty(ref _textSelectionStrikethrough, value);
			}
		}

		/// <summary>
		/// The text colour starts as white.
		/// </summary>
		private System.Windows.Media.Color _textSelectionColor = Colors.White;

		public System.Windows.Media.Color TextSelectionColor
		{
			get => _textSelectionColor;
			set
			{
				if (_textSelectionColor == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionColor(value);
				}
				SetProperty(ref _textSelectionColor, value);
			}
		}

		private bool _showTextSelectionColorSwatch = true;

		public bool ShowTextSelectionColorSwatch
		{
			get => _showTextSelectionColorSwatch;
			set => SetProperty(ref _showTextSelectionColorSwatch, value);
		}

		private FontHorizontalAlignment _textSelectionHAlign;

		public FontHorizontalAlignment TextSelectionHAlign
		{
			get => _textSelectionHAlign;
			set
			{
				if (_textSelectionHAlign == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionHAlign(value);
				}
				SetProperty(ref _textSelectionHAlign, value);
			}
		}

		private FontVerticalAlignment _textSelectionVAlign;

		public FontVerticalAlignment TextSelectionVAlign
		{
			get => _textSelectionVAlign;
			set
			{
				if (_textSelectionVAlign == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionVAlign(value);
				}
				SetProperty(ref _textSelectionVAlign, value);
			}
		}

		private bool _showHorizontalSpacing;

		public bool ShowHorizontalSpacing
		{
			get => _showHorizontalSpacing;
			set => SetProperty(ref _showHorizontalSpacing, value);
		}

		private double _horizontalSpace;

		public double HorizontalSpace
		{
			get => _horizontalSpace;
			set
			{
				// This is an exact double comparison, so any tiny difference counts as a change.
				if (_horizontalSpace == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionHorizontalSpace(value);
				}

				SetProperty(ref _horizontalSpace, value);
			}
		}

		private bool _showVerticalSpacing;

		public bool ShowVerticalSpacing
		{
			get => _showVerticalSpacing;
			set => SetProperty(ref _showVerticalSpacing, value);
		}

		private double _verticalSpace;

		public double VerticalSpace
		{
			get => _verticalSpace;
			set
			{
				if (_verticalSpace == value)
				{
					return;
				}

				if (!_propertiesPanel.IsUIUpdating() && _propertiesPanel.IsReady)
				{
					_propertiesPanel.SetSelectionVerticalSpace(value);
				}

				SetProperty(ref _verticalSpace, value);
			}
		}

		public void UpdateTextProperties(TextUpdateEventArgs args)
		{
			// An indeterminate style clears the selection, so no combo item is shown.
			if (args.TextStyleIsIndeterminate)
			{
				FontStyle = null;
			}
			else
			{
				FontStyle = _availableFontStyles.GetFontStyle(args.IsBold, args.IsItalic);
			}

			TextSelectionUnderline = args.IsUnderline;
			TextSelectionStrikethrough = args.IsStrikethrough;
			TextSelectionHAlign = args.HAlign;
			TextSelectionVAlign = args.VAlign;
			HorizontalSpace = args.HorizontalSpace;
			VerticalSpace = args.VerticalSpace;
			ShowHorizontalSpacing = args.ShowHorizontalSpace;
			ShowVerticalSpacing = args.ShowVerticalSpace;

			// The panel's family name is converted to its UI form and matched by StringVal. With
			// no match, FirstOrDefault yields null. A null or empty family also yields null.
			var UIName = FontFamilyNameConverter.ToUIFontFamily(args.FontFamily);
			FontFamily = string.IsNullOrEmpty(args.FontFamily) ? null : AvailableFontFamilyMenuItems.FirstOrDefault(x => x.StringVal == UIName);

			FontSize = args.FontSize;

			// Incoming colours are ignored while the picker is open, so an edit in progress is not
			// overwritten.
			if (!ColorPickerStateViewModel.IsColorPickerOpen)
			{
				TextSelectionColor = args.FontColor;
			}

			// The swatch is hidden when the selection mixes colours.
			ShowTextSelectionColorSwatch = !args.FontColorIsIndeterminate;
		}
	}
}
