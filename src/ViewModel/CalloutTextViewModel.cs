/*
 * Holds the callout text options shown in the properties panel: the auto-rotate, auto-resize and
 * font ligature flags, each with its own revertable flag, plus whether the callout text itself is
 * revertable. Values arrive through UpdateTextProperties and UpdateAutoRotateAndResizeProperties.
 * Both assign the same setters a bound control uses, so a changed, non-null value is also
 * forwarded to the properties panel. For auto-resize, this happens only once the panel reports
 * IsReady. The four revertable flags feed IsCalloutTextSectionRevertable, which is raised by name
 * whenever any of them changes.
 */
using InteropDependencies.Annotations;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Windows.Input;
using Theming.Colors;
using Theming.PickerControl;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel.Annotations;
using WPFPropertiesPanel.ViewModel.Text;

namespace WPFPropertiesPanel.ViewModel
{
    public class CalloutTextViewModel : BindableBase, ICalloutTextViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;

        public IHistoryFreezer HistoryFreezer { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IHeaderTitleViewModel HeaderTitleViewModel { get; }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        public ITextViewModel TextViewModel { get; }

        public CalloutTextViewModel(ITimelineSelectionState timelineSelectionState,
                                    IPropertiesPanel propertiesPanel,
                                    IHistoryFreezer historyFreezer,
                                    IHeaderTitleViewModel headerTitleViewModel,
                                    ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
                                    IThemePickerFactory themePickerFactory,
                                    IThemeColorPaletteFactory themeColorPaletteFactory,
                                    IPresetableAnnotationViewModel presetableAnnotationViewModel,
                                    ITextViewModel textViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            TextViewModel = textViewModel ?? throw new ArgumentNullException(nameof(textViewModel));

            // The factory is only used here to build the callout theme picker and is not kept. It
            // is checked by hand so that a null gives an ArgumentNullException rather than failing
            // on the call below.
            if (null == themePickerFactory) { throw new ArgumentNullException(nameof(themePickerFactory)); }
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        /// <summary>
        /// Null means no value: assigning null stores it and raises the change, but sends nothing
        /// to the panel.
        /// </summary>
        private bool? _autoRotateText;
        public bool? AutoRotateText
        {
            get { return _autoRotateText; }
            set
            {
                // Compared by hand instead of through SetProperty. An equal value, including null
                // to null, returns before the panel is called or any change is raised.
                if (_autoRotateText == value) { return; }

                _autoRotateText = value;
                if (_autoRotateText.HasValue)
                {
                    _propertiesPanel.ChangeAutoRotateText(_autoRotateText.Value);
                }
                RaisePropertyChanged(nameof(AutoRotateText));
            }
        }

        private bool _isAutoRotateTextRevertable;
        public bool IsAutoRotateTextRevertable
        {
            get { return _isAutoRotateTextRevertable; }
            set
            {
                if (SetProperty(ref _isAutoRotateTextRevertable, value))
                {
                    // IsCalloutTextSectionRevertable has no setter and no field, so it is raised
                    // by name whenever one of its four inputs actually changes.
                    RaisePropertyChanged("IsCalloutTextSectionRevertable");
                }
            }
        }

        private bool? _enableFontLigatures;
        public bool? EnableFontLigatures
        {
            get { return _enableFontLigatures; }
            set
            {
                // The panel is told only when SetProperty reports a real change, so re-sending the
                // current value does nothing.
                if (SetProperty(ref _enableFontLigatures, value))
                {
                    if (_enableFontLigatures.HasValue)
                    {
                        _propertiesPanel.ChangeEnableFontLigatures(_enableFontLigatures.Value);
                    }
                }
            }
        }

        private bool _isEnableFontLigaturesRevertable;
        public bool IsEnableFontLigaturesRevertable
        {
            get { return _isEnableFontLigaturesRevertable; }
            set
            {
                if (SetProperty(ref _isEnableFontLigaturesRevertable, value))
                {
                    RaisePropertyChanged("IsCalloutTextSectionRevertable");
                }
            }
        }

        private bool? _autoResizeText;
        public bool? AutoResizeText
        {
            get { return _autoResizeText; }
            set
            {
                // Unlike the other two flags, auto-resize is forwarded only while the panel
                // IsReady. A value set before that is stored and shown but never sent, and setting
                // the same value again later will not resend it because SetProperty then returns
                // false.
                if (SetProperty(ref _autoResizeText, value) && _propertiesPanel.IsReady)
                {
                    if (value.HasValue)
                    {
                        _propertiesPanel.ChangeAutoResizeText(value.Value);
                    }
                }
            }
        }

        private bool _isAutoResizeTextRevertable;
        public bool IsAutoResizeTextRevertable
        {
            get { return _isAutoResizeTextRevertable; }
            set
            {
                if (SetProperty(ref _isAutoResizeTextRevertable, value))
                {
                    RaisePropertyChanged("IsCalloutTextSectionRevertable");
                }
            }
        }

        /// <summary>
        /// True if any one of the four flags is true; for example, with only ligatures revertable
        /// the whole section shows as revertable.
        /// </summary>
        public bool IsCalloutTextSectionRevertable
        {
            get
            {
                return IsCalloutTextRevertable ||
                       IsAutoRotateTextRevertable ||
                       IsAutoResizeTextRevertable ||
                       IsEnableFontLigaturesRevertable;
            }
        }

        private bool _isCalloutTextRevertable;
        public bool IsCalloutTextRevertable
        {
            get { return _isCalloutTextRevertable; }
            set
            {
                SetProperty(ref _isCalloutTextRevertable, value);
                // Raised even when SetProperty found no change, unlike the other revertable
                // setters, which raise it only on a change.
                RaisePropertyChanged("IsCalloutTextSectionRevertable");
            }
        }

        private ICommand _revertCalloutTextCommand;
        public ICommand RevertCalloutTextCommand
        {
            get
            {
                // Built on first read and cached, so bindings always get the same instance; it can
                // always execute and leaves the actual revert to the panel.
                return _revertCalloutTextCommand ?? (_revertCalloutTextCommand = new DelegateCommand(
                () => { _propertiesPanel.RevertCalloutText(); },
                () => true
                ));
            }
        }

        private bool _hasAutoRotateText;
        public bool HasAutoRotateText
        {
            get { return _hasAutoRotateText; }
            set { SetProperty(ref _hasAutoRotateText, value); }
        }

        /// <summary>
        /// The text itself is handed to TextViewModel, while this class keeps only the revertable
        /// state that the section flag depends on.
        /// </summary>
        public void UpdateTextProperties(TextUpdateEventArgs args)
        {
            TextViewModel.UpdateTextProperties(args);
            IsCalloutTextRevertable = args.IsRevertable;
        }

        /// <summary>
        /// Each value here goes through its public setter, so incoming values that differ from the
        /// current ones are pushed back to the panel under the same rules as user edits, including
        /// the IsReady check for auto-resize.
        /// </summary>
        public void UpdateAutoRotateAndResizeProperties(RemixCalloutEventArgs args)
        {
            EnableFontLigatures = args.EnableFontLigatures;
            IsEnableFontLigaturesRevertable = args.EnableFontLigaturesRevertable;

            HasAutoRotateText = args.HasAutoRotateText;
            AutoRotateText = args.AutoRotateText;
            IsAutoRotateTextRevertable = args.IsAutoRotateRevertable;

            AutoResizeText = args.AutoResizeText;
            IsAutoResizeTextRevertable = args.AutoResizeTextRevertable;
        }
    }
}
