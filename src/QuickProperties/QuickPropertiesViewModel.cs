/*
 * Acts as the panel-level view model for quick properties. It owns the collection of per-property
 * view models, tab and section display state, and a theme picker built once through the injected
 * factory. It also holds a cached command that opens the quick property editor through the
 * launcher. Thumbnail load notifications are forwarded to every child, and each child decides
 * whether the result is its own.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using InteropDependencies.Thumbnail;
    using Prism.Commands;
    using System.Collections.ObjectModel;
    using System;
    using System.Windows.Input;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFElementsRes.Properties;
    using Theming.PickerControl;

    public class QuickPropertiesViewModel : ViewModelBase, IQuickPropertiesViewModel
    {
        private readonly IQuickPropertyEditorLauncher _quickPropertyEditorLauncher;
        private bool _multipleSelected;
        private object _TabHeaderToolTip;
        private object _TabContent;
        private string _sectionHeaderTitle;
        private bool _shouldShowContentView;
        private ICommand _launchQuickPropertyEditorCommand;
        public IThemePickerViewModel QuickPropertiesPropertiesPanelThemePickerViewModel { get; private set; }

        public ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels { get; } = new ObservableCollection<BaseQuickPropertyViewModel>();

        /// <summary>
        /// The factory is used only here to build the theme picker, so it is null-checked but not
        /// stored.
        /// </summary>
        public QuickPropertiesViewModel(IThemePickerFactory themePickerFactory, IQuickPropertyEditorLauncher quickPropertyEditorLauncher)
        {
            if(themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }
            _quickPropertyEditorLauncher = quickPropertyEditorLauncher ?? throw new ArgumentNullException(nameof(quickPropertyEditorLauncher));
            QuickPropertiesPropertiesPanelThemePickerViewModel = themePickerFactory.CreateQuickPropertiesThemePicker();
        }

        public bool MultipleSelected
        {
            get { return (_multipleSelected); }
            set { SetProperty(ref _multipleSelected, value); }
        }

        public object TabHeaderToolTip
        {
            get { return _TabHeaderToolTip; }
            set { SetProperty(ref _TabHeaderToolTip, value); }
        }

        public object TabContent
        {
            get { return _TabContent; }
            set { SetProperty(ref _TabContent, value); }
        }

        /// <summary>
        /// The setter formats the assigned value into the section header resource string, so the
        /// getter returns the formatted title rather than the raw value that was assigned.
        /// </summary>
        public string SectionHeaderTitle
        {
            get
            {
                return _sectionHeaderTitle;
            }
            set
            {
                SetProperty(ref _sectionHeaderTitle, string.Format(Resources.IDS_QuickProperties_SectionHeaderTitle, value));
            }
        }

        public bool ShouldShowContentView
        {
            get { return _shouldShowContentView; }
            set { SetProperty(ref _shouldShowContentView, value); }
        }

        /// <summary>
        /// Broadcasts to every child unconditionally. The visual quick property, for one, filters
        /// on request source and file path, so results meant for others are ignored there.
        /// </summary>
        public void ThumbnailLoaded(ThumbnailLoadedEventArgs thumbnailLoadedArgs)
        {
            foreach (var vm in QuickPropertyViewModels)
            {
                vm.ThumbnailLoaded(thumbnailLoadedArgs);
            }
        }

        /// <summary>
        /// Built lazily on first read and cached; executing it calls the launcher's Launch.
        /// </summary>
        public ICommand LaunchQuickPropertyEditorCommand
        {
            get { return _launchQuickPropertyEditorCommand ?? (_launchQuickPropertyEditorCommand = new RelayCommand(_quickPropertyEditorLauncher.Launch)); }
        }

    }
}
