/*
 * Connects the left-click sound effect's controls to the properties panel. FileName and Volume
 * store a value and, when it changes, send it through the mouse-effects property setter. The
 * revert commands reset the file path, the volume, or both through the revert setter, and
 * UpdateRevertableProperties sets the two Is...Revertable flags from the list it is given. Preview
 * builds a full path from the sound-effects media folder and the current FileName, then plays it
 * at the current Volume.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using FeatureSwitching;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public class LeftClickSoundViewModel : ViewModelBase, ILeftClickSoundViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Used only by Preview, to find the sound-effects media folder.
        /// </summary>
        private readonly IProgramInfoGate _programInfoGate;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }
        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickSoundViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IProgramInfoGate programInfoGate,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IColorPickerStateViewModel colorPickerStateViewModel, IHistoryFreezer historyFreezer,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every dependency is required; the first null one throws ArgumentNullException naming
            // that parameter.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException(nameof(colorPickerStateViewModel));
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // _propertiesPanel is already checked here, and EffectDef only reads a static
            // definition.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
            // Created once, holding two entries in this order: mouse click, then laptop click.
            ClickSounds = new List<ClickSound>() { new ClickSound(ClickSoundType.MouseClick), new ClickSound(ClickSoundType.LaptopClick) };
        }

        public EffectDef EffectDef => EffectCollections.LeftClickSoundDef;

        public IEnumerable<ClickSound> ClickSounds { get; }

        private string _fileName;
        public string FileName
        {
            get => _fileName;
            set
            {
                // The panel is only written when the name actually changes.
                if (SetProperty(ref _fileName, value))
                {
                    // The string write sits between StartControlEdit and EndControlEdit with the
                    // same freeze type. Keep any added write between the two calls so it falls
                    // inside the same edit.
                    HistoryFreezer.StartControlEdit(FreezeType.TextboxChangedProperties);
                    _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.ClickSoundFilePath, _fileName, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                    HistoryFreezer.EndControlEdit(FreezeType.TextboxChangedProperties, false);
                }
            }
        }

        private bool _isFileNameRevertable;
        public bool IsFileNameRevertable
        {
            get => _isFileNameRevertable;
            set => SetProperty(ref _isFileNameRevertable, value);
        }

        private double _volume;
        public double Volume
        {
            get => _volume;
            set
            {
                if (SetProperty(ref _volume, value))
                {
                    // Percent becomes a fraction, so 80 is sent as 0.8.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.ClickSoundVolume, _volume / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.MouseEffects));
                }
            }
        }

        private bool _isVolumeRevertable;
        public bool IsVolumeRevertable
        {
            get => _isVolumeRevertable;
            set => SetProperty(ref _isVolumeRevertable, value);
        }

        private void RevertAll()
        {
            // Only these two properties are reverted, under the effect's name string.
            List<PropertyType> revertableProperties = new List<PropertyType> { PropertyType.ClickSoundVolume, PropertyType.ClickSoundFilePath };
            _propertiesPanel.RevertEffect("LeftClickSound", revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Each command is created on first read and cached. Its CanExecute always returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => { return true; }));

        private ICommand _revertFileNameCommand;
        public ICommand RevertFileNameCommand => _revertFileNameCommand ?? (_revertFileNameCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.ClickSoundFilePath, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private ICommand _revertVolumeCommand;
        public ICommand RevertVolumeCommand => _revertVolumeCommand ?? (_revertVolumeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.ClickSoundVolume, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; }));

        private void Preview()
        {
            // Path.Combine returns FileName unchanged when it is an absolute path. It throws
            // ArgumentNullException while FileName is still null.
            string mediaPath = Path.Combine(_programInfoGate.GetMediaFolderForSoundFX(), FileName);
            // Volume is scaled the same way as in its setter, so 50 plays at 0.5. Preview reads
            // the view model's values, not the values the panel holds.
            _propertiesPanel.PreviewClickSound(mediaPath, Volume / 100.0);
        }

        private ICommand _previewCommand;
        /// <summary>
        /// Cached on first read, like the revert commands, and always executable.
        /// </summary>
        public ICommand PreviewCommand => _previewCommand ?? (_previewCommand = new RelayCommand(Preview, () => { return true; }));

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Both flags are recomputed on each call, so a property missing from the list clears
            // its flag.
            IsFileNameRevertable = revertableProperties.Contains(PropertyType.ClickSoundFilePath);
            IsVolumeRevertable = revertableProperties.Contains(PropertyType.ClickSoundVolume);
        }
    }
}
