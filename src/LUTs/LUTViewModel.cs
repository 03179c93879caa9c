/*
 * Backs the panel for the colour lookup-table effect: a list of LUT sources, an intensity
 * percentage and revert commands. User edits go to the properties panel through setters from the
 * property-setter provider. The list holds the populated LUT files, then separators and two
 * command entries, import and remove. Picking a file writes its name to the effect, and picking a
 * command runs it. The panel reports its state back through the Update methods, and blending-range
 * work is handed to a BlendingRangeViewModel keyed by "LutEffect".
 */
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using PropertyPanel.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.LUTs;
using WPFPropertiesPanel.BlendingRange;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Interfaces;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using WPFSharedFiles.Extensions;
using IHistoryFreezer = InteropDependencies.Project.IHistoryFreezer;

namespace WPFPropertiesPanel.LUTs
{
    public class LUTViewModel : BindableBase, ILUTViewModel, IHistoryFreezerProvider, ILivePreviewable
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly ILUTFileSourcePopulator _fileSourcePopulator;
        private readonly ILUTFileImporter _lutFileImporter;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILUTFileRemover _lutFileRemover;

        public ObservableCollection<ILUTSource> Sources { get; } = new ObservableCollection<ILUTSource>();

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IBlendingRangeViewModel BlendingRangeViewModel { get; }

        private double _intensity;
        private bool _isIntensityRevertable;
        private ILUTSource _source;
        private bool _isSourceRevertable;
        /// <summary>
        /// Empty means the effect's file was found in Sources. A non-empty value names a file the
        /// list lacks, and it drives IsSourceMissing.
        /// </summary>
        private string _missingSourceName = string.Empty;

        private ICommand _revertAllCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertSourceCommand;

        public LUTViewModel(IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel,
            IHistoryFreezer historyFreezer,
            IProgramInfoGate programInfoGate,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider,
            ILUTFileSourcePopulator fileSourcePopulator,
            ILUTFileImporter lutFileImporter,
            IEventAggregator eventAggregator,
            ILUTFileRemover lutFileRemover)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            // The gate is checked here but not stored; it is only passed on to the
            // BlendingRangeViewModel below.
            if (programInfoGate == null) throw new ArgumentNullException(nameof(programInfoGate));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            _fileSourcePopulator = fileSourcePopulator ?? throw new ArgumentNullException(nameof(fileSourcePopulator));
            _lutFileImporter = lutFileImporter ?? throw new ArgumentNullException(nameof(lutFileImporter));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _lutFileRemover = lutFileRemover ?? throw new ArgumentNullException(nameof(lutFileRemover));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
            // "LutEffect" matches the effect name that RevertAll uses for the blending-range
            // parameters.
            BlendingRangeViewModel = new BlendingRangeViewModel("LutEffect", _propertiesPanel, _propertySetterProvider, programInfoGate, HistoryFreezer, true);
            
            // Source is still null here, so the first build ends in SetSourceNull and raises a
            // Source change.
            PopulateSources();

            // Both events lead to UpdateSources, which rebuilds the list and forces a UI refresh.
            _eventAggregator.GetEvent<ImportLUTFilesFinishedEvent>().Subscribe(UpdateSources);
            _eventAggregator.GetEvent<LUTsMigrated>().Subscribe(UpdateSources);
        }

        public EffectDef EffectDef => EffectCollections.ColorLUTDef;

        #region Sources

        private void PopulateSources()
        {
            // The selection is captured because the rebuilt list holds new entry objects. The old
            // selection is matched afterwards by DisplayName.
            var source = Source;
            Sources.Clear();
            Sources.AddRange(_fileSourcePopulator.PopulateAll());
            // Each command entry, when chosen, goes through the Source setter and so to
            // ExecuteCommand. The remove entry is enabled only while the populator reports at
            // least one user LUT.
            Sources.AddRange(
                new ObservableCollection<ILUTSource>
                {
                    new Separator(),
                    new LUTCommandSource(
                        WPFElementsRes.Properties.Resources.IDS_LUT_File_Import,
                        new DelegateCommand(ImportFiles)),
                    new Separator(),
                    new LUTCommandSource(
                        WPFElementsRes.Properties.Resources.IDS_LUT_Remove_File,
                        new DelegateCommand(RemoveFiles, () => _fileSourcePopulator.PopulateUser().Any()))
                });

            // A match is reselected through the Source setter, so a file entry, being a new
            // reference, writes its file name to the effect again. When nothing matches, the
            // selection is cleared.
            var match = source != null ? Sources.FirstOrDefault(s => s.DisplayName == source.DisplayName) : null;
            if (match != null)
                Source = match;
            else
                SetSourceNull();
        }

        private void RemoveFiles()
        {
            // The list is rebuilt only when the remover reports that something was removed.
            if (_lutFileRemover.Remove())
            {
                PopulateSources();
            }
        }

        private void UpdateFileSourceInModel(LUTFileSource fileSource)
        {
            // The reference comparison skips the panel write when the same entry object is chosen
            // again. The notification below still fires, so the view can resynchronise.
            if (!ReferenceEquals(_source, fileSource))
            {
                _source = fileSource;
                _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.LutFileName, fileSource.FileName, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }

            // During live preview the effect is still written, but the view is not told.
            if (!IsLivePreviewActive)
            {
                RaisePropertyChanged(nameof(Source));
            }
        }

        private void ExecuteCommand(ICommand command)
        {
            // A pool thread hands the command to the UI dispatcher, so the command runs after the
            // Source setter that picked it has returned. _source is never set to a command entry.
            Task.Run(() =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() => command.Execute(null));
            });
        }

        #endregion

        #region Properties

        /// <summary>
        /// The value is held as a percentage, while the effect stores a fraction, so 75 is written
        /// as 0.75. The panel write and the blending-range update happen only when the value
        /// actually changes.
        /// </summary>
        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LutIntensity, value / 100, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    BlendingRangeViewModel.UpdateIntensityParameter(value);
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        public ILUTSource Source
        {
            get => _source;
            set
            {
                // Any other value, including null or a separator, leaves the selection unchanged.
                if (value is LUTFileSource fileSource)
                {
                    UpdateFileSourceInModel(fileSource);
                }
                if (value is LUTCommandSource commandSource)
                {
                    ExecuteCommand(commandSource.Command);
                }
            }
        }

        public bool IsSourceRevertable
        {
            get => _isSourceRevertable;
            set
            {
                _isSourceRevertable = value;
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(IsSourceRevertable));
                }
            }
        }

        #endregion

        #region Sync

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            // An indeterminate file name clears the selection, so no single file shows as chosen.
            if (indeterminateProperties.Contains(PropertyType.LutFileName))
            {
                UpdateIndeterminateFileSource();
            }
            BlendingRangeViewModel.UpdateIndeterminateProperties(indeterminateProperties);
        }

        /// <summary>
        /// Shows the editor's intensity fraction as a percentage.
        /// </summary>
        public void UpdateDoubleProperties(IReadOnlyDictionary<PropertyType, double> doubleProps)
        {
            // The reverse of the Intensity setter: 0.75 becomes 75. Assigning through the property
            // writes back to the panel only when the percentage differs.
            if (doubleProps.TryGetValue(PropertyType.LutIntensity, out var intensity)) Intensity = intensity * 100;
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The flags are derived again on each call, so any type missing from the list turns
            // its flag off.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.LutIntensity);
            IsSourceRevertable = revertableProperties.Contains(PropertyType.LutFileName);
            BlendingRangeViewModel.UpdateRevertableProperties(revertableProperties);
        }

        private void UpdateIndeterminateFileSource()
        {
            SetSourceNull();
        }

        private void SetSourceNull()
        {
            _source = null;
            if (!IsLivePreviewActive)
            {
                RaisePropertyChanged(nameof(Source));
            }
        }

        public void UpdateFileSource(string fileName)
        {
            // File names are compared with ordinal, case-sensitive equality.
            if (Sources.OfType<LUTFileSource>().Any(s => s.FileName.Equals(fileName)))
            {
                Source = Sources.OfType<LUTFileSource>().First(s => s.FileName.Equals(fileName));
                MissingSourceName = string.Empty;
            }
            else
            {
                // The name is kept without its folder or extension, so "Warm.cube" gives "Warm".
                // The selection is then cleared.
                MissingSourceName = Path.GetFileNameWithoutExtension(fileName);
                SetSourceNull();
            }
        }

        /// <summary>
        /// This property has no setter; its change notification is raised by the MissingSourceName
        /// setter.
        /// </summary>
        public bool IsSourceMissing => !string.IsNullOrWhiteSpace(MissingSourceName);

        public string MissingSourceName
        {
            get => _missingSourceName;
            set
            {
                _missingSourceName = value;

                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(MissingSourceName));
                    RaisePropertyChanged(nameof(IsSourceMissing));
                }
            }
        }

        public void UpdateBlendingRangeChannelParameters(int value)
        {
            BlendingRangeViewModel.UpdateChannelParameter(value);
        }

        public void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value)
        {
            BlendingRangeViewModel.UpdateBrightnessParameter(propertyType, value);
        }

        public void UpdateBlendingRangePreset()
        {
            BlendingRangeViewModel.UpdatePreset();
        }

        #endregion

        #region Reset commands

        private void RevertAll()
        {
            // The blending-range parameters for "LutEffect" are appended, so one revert resets the
            // whole effect.
            var parameters = new List<PropertyType>
                {
                    PropertyType.LutIntensity,
                    PropertyType.LutFileName,
                }
                .Concat(EffectHelper.GetBlendingRangeParameters("LutEffect"));
            _propertiesPanel.RevertEffect("LutEffect", parameters, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each command is created on first access and then cached.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new DelegateCommand(RevertAll));
        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new DelegateCommand(() => RevertProperty(PropertyType.LutIntensity)));
        public ICommand RevertSourceCommand => _revertSourceCommand ?? (_revertSourceCommand = new DelegateCommand(() => RevertProperty(PropertyType.LutFileName)));

        #endregion

        #region LivePreview

        /// <summary>
        /// When true, the setters for Source, IsSourceRevertable and MissingSourceName skip their
        /// notifications, as does SetSourceNull. Intensity still notifies.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }

        public void RunLivePreview(object livePreviewItem)
        {
            // Only file entries are previewed, so a command entry passed here is never run. A
            // preview goes through the Source setter and writes the file to the effect.
            if (livePreviewItem is LUTFileSource source)
            {
                Source = source;
            }
        }

        public void SyncLiveProperties()
        {
            // Called after preview, because several setters stayed silent while it was active.
            _propertiesPanel.ForceUIUpdate();
        }

        #endregion

        #region Events

        private void ImportFiles()
        {
            _lutFileImporter.ImportFilesWithImportDialog();
        }

        private void UpdateSources()
        {
            PopulateSources();
            _propertiesPanel.ForceUIUpdate();
        }

        #endregion
    }
}
