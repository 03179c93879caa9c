/*
 * Backs a dialog where the user chooses which quick properties show for the selected media. Editor
 * items move between an available list and a visible list, and neighbouring visible items can be
 * merged into one linked item or split apart again. Both lists are built from the gate when first
 * read, and the constructor reads them. Every change to either list re-runs the linking service's
 * check over the visible list, so each item's link-to-above flag follows adds, removes, links and
 * unlinks. Saving passes the visible list to the gate.
 */
using InteropDependencies;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.QuickProperties;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.QuickProperties;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;
using Res = WPFElementsRes.Properties.Resources;

namespace WPFPropertiesPanel.QuickProperties
{
    public class QuickPropertyEditorViewModel : ReusableDialogViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
        private readonly IQuickPropertyLinkingService _linkingService;
        private readonly IUrlLauncherGate _urlLauncherGate;
        
        /// <summary>
        /// Each list is built by its initializer on first read of AvailableProperties or
        /// VisibleProperties, so the gate is queried during construction.
        /// </summary>
        private readonly Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>> _availableProperties;
        private readonly Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>> _visibleProperties;

        private ICommand _addPropertyCommand;
        private ICommand _removePropertyCommand;
        private ICommand _linkObjectsCommand;
        private ICommand _unlinkObjectsCommand;

        public QuickPropertyEditorViewModel(IQuickProperties quickPropertiesGate,
            IQuickPropertyViewModelCreator quickPropertyViewModelCreator,
            IQuickPropertyLinkingService linkingService,
            IUrlLauncherGate urlLauncherGate)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            _linkingService = linkingService ?? throw new ArgumentNullException(nameof(linkingService));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            
            _availableProperties = new Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>>(OnInitializeAvailableProperties);
            _visibleProperties = new Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>>(OnInitializeVisibleProperties);

            PrimaryButtonText = Res.IDS_Save;
            SecondaryButtonText = Res.IDS_Cancel;
            HeaderText = Res.IDS_Quick_Property_Editor;
            ShowHelpButton = true;

            // The initial items raise no CollectionChanged, so the explicit EvaluateLinkability
            // call below is what sets the starting flags; the first visible item, for example,
            // gets false.
            AvailableProperties.CollectionChanged += AvailableProperties_CollectionChanged;
            VisibleProperties.CollectionChanged += VisibleProperties_CollectionChanged;
            _linkingService.EvaluateLinkability(VisibleProperties);
        }

        
        private ObservableCollection<IQuickPropertyEditorQuickProperty> OnInitializeAvailableProperties()
        {
            // The available items are the gate's unused quick properties for the selected media,
            // with the default name list passed in.
            var quickPropertyViewModels = _quickPropertiesGate.GetUnusedQuickPropertiesForSelectedMedia(DefaultQuickPropertyNamesProvider.DefaultNames).ToList();
            return _quickPropertyViewModelCreator.CreateEditorViewModels(quickPropertyViewModels).ToObservableCollection();
        }

        private ObservableCollection<IQuickPropertyEditorQuickProperty> OnInitializeVisibleProperties()
        {
            var visibleProperties = _quickPropertiesGate.GetQuickPropertiesForSelectedMedia().ToList();
            return _quickPropertyViewModelCreator.CreateEditorViewModels(visibleProperties).ToObservableCollection();
        }

        public ObservableCollection<IQuickPropertyEditorQuickProperty> AvailableProperties => _availableProperties.Value;

        public ObservableCollection<IQuickPropertyEditorQuickProperty> VisibleProperties => _visibleProperties.Value;

        /// <summary>
        /// ??= builds the command on first read and returns that same instance on every later read.
        /// </summary>
        public ICommand AddPropertyCommand => _addPropertyCommand ??= new RelayCommand<IQuickPropertyEditorQuickProperty>(AddProperty);

        private void AddProperty(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // Removing and then adding raises two change events, and each one re-evaluates
            // linkability. After the add, the moved item's flag is judged against the item above
            // it at the end of the visible list.
            AvailableProperties.Remove(quickPropertyViewModel);
            VisibleProperties.Add(quickPropertyViewModel);
        }

        public ICommand RemovePropertyCommand => _removePropertyCommand ??= new RelayCommand<IQuickPropertyEditorQuickProperty>(RemoveProperty);

        private void RemoveProperty(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            VisibleProperties.Remove(quickPropertyViewModel);
            AvailableProperties.Add(quickPropertyViewModel);
            // Once in the available list, a linked item is split there: an item with three object
            // ids is replaced by the gate's unlinked items, while one with one id or none stays as
            // it is.
            _linkingService.UnlinkObjects(AvailableProperties, quickPropertyViewModel);
        }

        protected override void PrimaryButtonHandler()
        {
            // Only the visible list is passed to the gate; items left in AvailableProperties are
            // not saved.
            DialogResult = true;
            _quickPropertiesGate.UpdateQuickProperties(VisibleProperties);
        }

        public bool HasAvailableProperties => AvailableProperties.Any();

        public bool HasVisibleProperties => VisibleProperties.Any();

        private void AvailableProperties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The visible flags are re-evaluated even though only the available list changed, and
            // then the Has flag is raised.
            _linkingService.EvaluateLinkability(VisibleProperties); 
            OnPropertyChanged(nameof(HasAvailableProperties));
        }

        private void VisibleProperties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _linkingService.EvaluateLinkability(VisibleProperties);
            OnPropertyChanged(nameof(HasVisibleProperties));
        }

        public ICommand LinkObjectsCommand => _linkObjectsCommand ??= new RelayCommand<IQuickPropertyEditorQuickProperty>(LinkObjects);

        private void LinkObjects(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // The removals and insert inside LinkObjects raise
            // VisibleProperties_CollectionChanged; this call evaluates once more on the finished
            // list.
            _linkingService.LinkObjects(VisibleProperties, quickPropertyViewModel);
            _linkingService.EvaluateLinkability(VisibleProperties);
        }

        public ICommand UnlinkObjectsCommand => _unlinkObjectsCommand ??= new RelayCommand<IQuickPropertyEditorQuickProperty>(UnlinkObjects);

        private void UnlinkObjects(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // The split happens inside the visible list, so the separated items take the linked
            // one's place.
            _linkingService.UnlinkObjects(VisibleProperties, quickPropertyViewModel);
            _linkingService.EvaluateLinkability(VisibleProperties);
        }

        protected override void ShowHelp()
        {
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.QUICK_PROPERTIES);
        }
    }
}
