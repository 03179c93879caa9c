/*
 * Keeps the list of device frame videos found on disk and tracks which of them the current
 * selection uses, matching the editor's frame name against each entry's file name without regard
 * to case. The editor pushes its state in through SetDeviceFrame, IsDeviceFrameTypeIndeterminate
 * and UpdateDeviceFrameRevertableProperties. A user's pick goes out through
 * SetSelectedDeviceFrameCommand as a string property. The last known name is kept in
 * _deviceFrameNameInModel, so the selection can be found again whenever the disk list is rebuilt
 * by Initialize, an import or a removal. The constructor neither subscribes to imports nor loads
 * the list; Initialize does both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.Effects;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// The device frames on disk, the one on the selected media, import results and removal.
    /// The editor knows a frame by its file name.
    /// </summary>
    public class DeviceFramesViewModel : BindableBase, IDeviceFramesViewModel
    {
        #region Private Variables
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly IDeviceFramePopulator _deviceFramePopulator;
        private readonly IDeviceFrameImporter _deviceFrameImporter;
        private readonly IDeviceFrameDialogDisplayer _deviceFrameDialogDisplayer;
        /// <summary>
        /// Starts empty, so FindDeviceFrame and CanRemoveDeviceFrames work before Initialize fills
        /// it. On each reload it is replaced as a whole rather than edited.
        /// </summary>
        private ObservableCollection<DeviceFrameViewModel> _deviceFramesOnDisk = new ObservableCollection<DeviceFrameViewModel>();
        private DeviceFrameViewModel _selectedDeviceFrame;
        /// <summary>
        /// The frame name last reported by the editor or picked by the user. It is kept apart from
        /// SelectedDeviceFrame because a name can have no matching file on disk, and a reload needs
        /// the name to find the new entry.
        /// </summary>
        private string _deviceFrameNameInModel;
        private bool _isDeviceFrameTypeIndeterminate;
        private bool _shouldShowRevertDeviceFrameType;
        private string _importResultMessage;
        private ICommand _setSelectedDeviceFrameCommand;
        private ICommand _revertDeviceFrameCommand;
        private DelegateCommand _removeDeviceFramesCommand;
        #endregion

        public DeviceFramesViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider propertySetterProvider,
            IDeviceFramePopulator deviceFramePopulator, IDeviceFrameImporter deviceFrameImporter, IDeviceFrameDialogDisplayer deviceFrameDialogDisplayer)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            _deviceFramePopulator = deviceFramePopulator ?? throw new ArgumentNullException(nameof(deviceFramePopulator));
            _deviceFrameImporter = deviceFrameImporter ?? throw new ArgumentNullException(nameof(deviceFrameImporter));
            _deviceFrameDialogDisplayer = deviceFrameDialogDisplayer ?? throw new ArgumentNullException(nameof(deviceFrameDialogDisplayer));
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectCollections.DeviceFrameDef);
        }

        #region Properties
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public ObservableCollection<DeviceFrameViewModel> DeviceFramesOnDisk
        {
            get => _deviceFramesOnDisk;
            private set => SetProperty(ref _deviceFramesOnDisk, value, "DeviceFramesOnDisk");
        }

        public DeviceFrameViewModel SelectedDeviceFrame
        {
            get => _selectedDeviceFrame;
            private set => SetProperty(ref _selectedDeviceFrame, value, "SelectedDeviceFrame");
        }

        /// <summary>
        /// Mixed frames show no frame as chosen.
        /// </summary>
        public bool IsDeviceFrameTypeIndeterminate
        {
            get => _isDeviceFrameTypeIndeterminate;
            set
            {
                // The selection is recomputed on every set, even when the value did not change.
                // True makes it null; false looks up the entry for the stored name again.
                SetProperty(ref _isDeviceFrameTypeIndeterminate, value, "IsDeviceFrameTypeIndeterminate");
                SelectedDeviceFrame = FindDeviceFrame(_deviceFrameNameInModel);
            }
        }

        public bool ShouldShowRevertDeviceFrameType
        {
            get => _shouldShowRevertDeviceFrameType;
            private set => SetProperty(ref _shouldShowRevertDeviceFrameType, value, "ShouldShowRevertDeviceFrameType");
        }

        public string LastDeviceFrameName { get; private set; }

        /// <summary>
        /// The message of the last import that asks for its result to be shown.
        /// </summary>
        public string ImportResultMessage
        {
            get => _importResultMessage;
            private set => SetProperty(ref _importResultMessage, value, "ImportResultMessage");
        }

        public ICommand SetSelectedDeviceFrameCommand => _setSelectedDeviceFrameCommand ??
            (_setSelectedDeviceFrameCommand = new RelayCommand<DeviceFrameViewModel>(SetSelectedDeviceFrame));

        public ICommand RevertDeviceFrameCommand => _revertDeviceFrameCommand ?? (_revertDeviceFrameCommand = new DelegateCommand(RevertDeviceFrame));

        public ICommand RemoveDeviceFramesCommand => _removeDeviceFramesCommand ??
            (_removeDeviceFramesCommand = new DelegateCommand(RemoveDeviceFrames, CanRemoveDeviceFrames));
        #endregion

        public void Initialize()
        {
            _deviceFrameImporter.ImportFinished += DeviceFrameImporter_ImportFinished;
            PopulateDeviceFrames();
        }

        public void PopulateDeviceFrames()
        {
            // A new collection is built from the populator's result and assigned whole, so views
            // get a single change notice for DeviceFramesOnDisk. The old SelectedDeviceFrame
            // points into the replaced list, so it is looked up again by name.
            DeviceFramesOnDisk = new ObservableCollection<DeviceFrameViewModel>(_deviceFramePopulator.PopulateDeviceFrames());
            SelectedDeviceFrame = FindDeviceFrame(_deviceFrameNameInModel);
            // Null-conditional because the command only exists once RemoveDeviceFramesCommand has
            // been read. The set of removable frames may have changed, so the remove button is
            // told to re-check.
            _removeDeviceFramesCommand?.RaiseCanExecuteChanged();
        }

        public void UpdateDeviceFrameRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            ShouldShowRevertDeviceFrameType = revertableProperties.Contains(PropertyType.DeviceFrameType);
        }

        /// <summary>
        /// The frame the editor reports for the selection; nothing is sent back.
        /// </summary>
        public void SetDeviceFrame(string deviceFrameNameInModel)
        {
            _deviceFrameNameInModel = deviceFrameNameInModel;
            // Example: the editor reports "Phone.mp4" and the disk list holds "phone.mp4"; the
            // case-insensitive match selects that entry. With no match, or while the type is
            // indeterminate, SelectedDeviceFrame becomes null but the name is still kept.
            SelectedDeviceFrame = FindDeviceFrame(deviceFrameNameInModel);
        }

        public void SetLastDeviceFrameName(string lastDeviceFrameName)
        {
            LastDeviceFrameName = lastDeviceFrameName;
        }

        public void RemoveDeviceFrames()
        {
            // The dialog is given the whole list and returns a bool; the list is reloaded from
            // disk only when it returns true.
            if (_deviceFrameDialogDisplayer.ShowRemoveDeviceFramesDialog(DeviceFramesOnDisk))
            {
                PopulateDeviceFrames();
            }
        }

        /// <summary>
        /// True as soon as one entry is not a default frame; an empty list gives false.
        /// </summary>
        public bool CanRemoveDeviceFrames() => DeviceFramesOnDisk.Any(f => f.IsRemovable);

        private void SetSelectedDeviceFrame(DeviceFrameViewModel deviceFrame)
        {
            // Order matters. The name is stored before the indeterminate flag is cleared, because
            // that setter looks the frame up by the stored name. The direct assignment after it
            // then sets the chosen entry itself.
            _deviceFrameNameInModel = deviceFrame.FileName;
            IsDeviceFrameTypeIndeterminate = false;
            SelectedDeviceFrame = deviceFrame;
            SetLastDeviceFrameName(deviceFrame.FileName);
            // Sent with the EffectsControl setter, not the Effect setter used for effect values.
            // Only the file name is sent, without its folder.
            _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.DeviceFrameType, deviceFrame.FileName,
                _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectsControl));
        }

        private void RevertDeviceFrame()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.DeviceFrameType, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void DeviceFrameImporter_ImportFinished(object sender, ImportFinishedEventArgs e)
        {
            // The list is reloaded after every import, whatever its outcome. The message is set
            // only when the event asks for it; otherwise the previous message stays.
            PopulateDeviceFrames();
            if (e.ShowImportResultMessage)
            {
                ImportResultMessage = e.Message;
            }
        }

        private DeviceFrameViewModel FindDeviceFrame(string deviceFrameNameInModel) =>
            IsDeviceFrameTypeIndeterminate ? null :
            DeviceFramesOnDisk.FirstOrDefault(f => string.Equals(f.FileName, deviceFrameNameInModel, StringComparison.OrdinalIgnoreCase));
    }
}
