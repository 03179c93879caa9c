/*
 * Backs the audio section of the properties panel. It mirrors the selected media's audio state and
 * pushes user edits to IPropertiesPanel, and it exposes commands for Audiate editing, linking,
 * unlinking and help. UpdateAudioProperties loads state through the same setters the UI uses, so
 * any value that differs from the current one is also sent back to the panel. Audiate availability
 * is recomputed from the metadata flag, the selection state and the link state. It is refreshed by
 * the gate's metadata events and by the aggregator's link-state event, both subscribed in the
 * constructor.
 */
using EditionConstantsCS;
using FeatureSwitching;
using InteropDependencies;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.PropertiesPanel;
using Prism.Events;
using System;
using System.Windows.Input;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class AudioPropertiesViewModel : ViewModelBase, IAudioPropertiesViewModel
    {
        /// <summary>
        /// Unity gain. Volume shows gain times 100, so the default reads as 100.
        /// </summary>
        private const double GainDefault = 1.0;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IAudiateIntegration _audiateIntegration;
        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IEditorInterop _editorInterop;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICamtasiaFeatureManager _camtasiaFeatureManager;
        private readonly IEditionConstantsWrapper _editionConstantsWrapper;

        public AudioPropertiesViewModel(IPropertiesPanel propertiesPanel, IAudiateIntegration audiateIntegration, 
                                        ITimelineSelectionState timelineSelectionState, IAudiateIntegrationGate audiateIntegrationGate, 
                                        IUrlLauncherGate urlLauncherGate, IEditorInterop editorInterop, IEventAggregator eventAggregator,
                                        ICamtasiaFeatureManager camtasiaFeatureManager, IEditionConstantsWrapper editionConstantsWrapper)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _audiateIntegration = audiateIntegration ?? throw new ArgumentNullException(nameof(audiateIntegration));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException(nameof(audiateIntegrationGate));
            // Added and removed metadata events share one handler that re-reads the flag from the
            // gate.
            _audiateIntegrationGate.AudiateMetaDataAdded += AudiateIntegrationGate_AudiateMetaDataChanged;
            _audiateIntegrationGate.AudiateMetaDataRemoved += AudiateIntegrationGate_AudiateMetaDataChanged;
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _camtasiaFeatureManager = camtasiaFeatureManager ?? throw new ArgumentNullException(nameof(camtasiaFeatureManager));
            _editionConstantsWrapper = editionConstantsWrapper ?? throw new ArgumentNullException(nameof(editionConstantsWrapper));

            _eventAggregator.GetEvent<AudiateLinkStateChangedEvent>().Subscribe(AudiateLinkStateChangedHandler);
        }

        private void AudiateIntegrationGate_AudiateMetaDataChanged(object sender, EventArgs e)
        {
            SingleSelectedMediaHasAudiateMetadata = _audiateIntegrationGate.SingleMediaSelectedHasMetadata();
        }

        private bool _ShowMixToMono;
        public bool ShowMixToMono
        {
            get => _ShowMixToMono;
            set => SetProperty(ref _ShowMixToMono, value);
        }

        private bool? _MixToMono;
        public bool? MixToMono
        {
            get => _MixToMono;
            set
            {
                // Equal values, including null to null, return before anything is sent to the
                // panel or raised.
                if (_MixToMono == value)
                {
                    return;
                }

                _MixToMono = value;
                // A null value is stored and raised but not sent to the panel, which takes only a
                // definite bool.
                if (_MixToMono != null)
                {
                    _propertiesPanel.ChangeMixToMono(_MixToMono.Value);
                }
                OnPropertyChanged("MixToMono");
            }
        }

        private bool? _shouldApplyLoudnessNormalization = null;
        public bool? ShouldApplyLoudnessNormalization
        {
            get => _shouldApplyLoudnessNormalization;
            set
            {
                // The panel is told only when SetProperty reports a change and the new value is
                // non-null.
                if (SetProperty(ref _shouldApplyLoudnessNormalization, value) && _shouldApplyLoudnessNormalization != null)
                {
                    _propertiesPanel.SetShouldApplyLoudnessNormalization(_shouldApplyLoudnessNormalization.Value);
                }
            }
        }

        private bool _isLoudnessNormalizable;
        public bool IsLoudnessNormalizable
        {
            get => _isLoudnessNormalizable;
            set => SetProperty(ref _isLoudnessNormalizable, value);
        }

        /// <summary>
        /// Computed on every read by asking the panel; this class raises no change notification for
        /// it.
        /// </summary>
        public bool CanApplyLoudnessNormalization => _propertiesPanel.CanSetShouldApplyLoudnessNormalization();

        private double _Volume;
        public double Volume
        {
            get => _Volume;
            set
            {
                // Exact double comparison. Skipping equal values keeps UpdateAudioProperties from
                // resending the same gain.
                if (_Volume == value)
                {
                    return;
                }
                _Volume = value;
                // Volume is a percentage of gain, so 150 sends a gain of 1.5 to the panel.
                _propertiesPanel.ChangeGain(value / 100.0);
                OnPropertyChanged("Volume");
                // The revert-button visibility is derived from Volume, so it is raised alongside
                // it.
                OnPropertyChanged("ShowAudioVolumeRevertButton");
            }
        }

        /// <summary>
        /// Compared at zero decimal places. 100.4 formats as "100" and hides the button, while
        /// 100.6 formats as "101" and shows it.
        /// </summary>
        public bool ShowAudioVolumeRevertButton => !ValuesComparer.AreValuesCloseEnough(Volume, GainDefault * 100.0);
        public double VolumeSliderMaxValue => Math.Sqrt(250.0);

        void RevertAudioVolume()
        {
            // Only the panel's gain changes here. Volume and the revert-button state keep their
            // values until UpdateAudioProperties sets Volume again.
            _propertiesPanel.ChangeGain(GainDefault);
        }

        ICommand _RevertAudioVolumeCommand;
        public ICommand RevertAudioVolumeCommand
        {
            get
            {
                return _RevertAudioVolumeCommand ?? (_RevertAudioVolumeCommand = new RelayCommand(() => RevertAudioVolume(), () => true));
            }
        }

        public void UpdateAudioProperties(AudioEventArgs args)
        {
            MixToMono = args.MixToMonoApplied;
            ShowMixToMono = args.CanMixToMono;
            Volume = args.Gain * 100.0;
            ShouldApplyLoudnessNormalization = args.ShouldApplyLoudnessNormalization;
            IsLoudnessNormalizable = args.IsLoudnessNormalizable;
            SingleSelectedMediaHasAudiateMetadata = args.SingleSelectedMediaHasAudiateMetadata;
            // Both values are computed from other objects rather than stored, so they are raised
            // unconditionally to make the view re-read them.
            OnPropertyChanged("CanInteractWithAudiate");
            OnPropertyChanged("IsEditingInAudiate");
        }

        private bool _SingleSelectedMediaHasAudiateMetadata;
        public bool SingleSelectedMediaHasAudiateMetadata
        {
            get => _SingleSelectedMediaHasAudiateMetadata;
            set
            {
                // CanInteractWithAudiate depends on this flag, so it is raised only when the flag
                // actually changes.
                if (SetProperty(ref _SingleSelectedMediaHasAudiateMetadata, value))
                {
                    OnPropertyChanged("CanInteractWithAudiate");
                }
            }
        }

        private ICommand _EditInAudiateCommand;
        public ICommand EditInAudiateCommand => _EditInAudiateCommand ?? (_EditInAudiateCommand = new RelayCommand(EditInAudiate, CanEditInAudiate));

        private void EditInAudiate()
        {
            // Edit info is fetched from the gate when the command runs, giving the file name,
            // object ID and video flag passed on to Audiate.
            AudiateEditInfo editInfo = _audiateIntegrationGate.GetAudiateEditInfo();
            _audiateIntegration.EditInAudiate(editInfo.FileName, editInfo.ObjectID, editInfo.HasVideo);
        }

        private bool CanEditInAudiate()
        {
            // Allowed only for a single audio selection that is not placeholder media. The same
            // check also feeds CanInteractWithAudiate.
            return _timelineSelectionState.AudioMediaSelected && !_timelineSelectionState.Multiselect && !_timelineSelectionState.PlaceholderMediaSelected;
        }

        /// <summary>
        /// True when the edition offers Audiate integration and either the selection already has
        /// Audiate metadata, or it passes CanEditInAudiate and is not already being edited. A
        /// single audio clip without metadata that is not being edited gives true.
        /// </summary>
        public bool CanInteractWithAudiate => _editionConstantsWrapper.IsAudiateIntegrationAvailable && (SingleSelectedMediaHasAudiateMetadata || (CanEditInAudiate() && !IsEditingInAudiate));
        
        private ICommand _OpenAudiateHelpLinkCommand;
        public ICommand OpenAudiateHelpLinkCommand => _OpenAudiateHelpLinkCommand ?? (_OpenAudiateHelpLinkCommand = new RelayCommand(OpenAudiateHelpLink, () => true));

        private void OpenAudiateHelpLink()
        {
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.AudiateIntegrationMore);
        }

        public bool IsEditingInAudiate => _audiateIntegrationGate.IsEditingInAudiate();

        /// <summary>
        /// The bool argument is not used; the handler only tells the view to re-read
        /// IsEditingInAudiate from the gate.
        /// </summary>
        private void AudiateLinkStateChangedHandler(bool obj)
        {
            OnPropertyChanged("IsEditingInAudiate");
        }

        private ICommand _continueInAudiateCommand;
        public ICommand ContinueInAudiateCommand => _continueInAudiateCommand ?? (_continueInAudiateCommand = new RelayCommand(ContinueEditingInAudiate, () => true));

        public void ContinueEditingInAudiate()
        {
            _audiateIntegration.LaunchAudiateFromLinking();
        }

        private ICommand _unlinkFromAudiateCommand;
        public ICommand UnlinkFromAudiateCommand => _unlinkFromAudiateCommand ?? (_unlinkFromAudiateCommand = new RelayCommand(UnlinkFromAudiate, () => true));

        public void UnlinkFromAudiate()
        {
            // The metadata is removed before the project is saved, so the saved project no longer
            // carries the Audiate link.
            _audiateIntegrationGate.RemoveAudiateMetaData();
            _editorInterop.SaveProject();
        }

        /// <summary>
        /// Read from the feature manager on every access; no change notification is raised for it.
        /// </summary>
        public bool IsSingleMediaLockingOn => _camtasiaFeatureManager.IsFeatureEnabled(FeatureSwitchNames.AudiateSyncSingleMediaLocking);
    }
}
