/*
 * Holds the right-click sound cursor effect's two settings, the sound file name and its volume,
 * and passes each change to IPropertiesPanel through the setter the provider returns for
 * PropertyCategory.Cursor. The file name change is bracketed by calls to the history freezer, and
 * the volume goes out as a fraction of 100. Revert commands send the property types back with the
 * provider's revert setter. The preview command joins the file name to the sound media folder and
 * plays it at the current volume. UpdateRevertableProperties sets the flags that tell the view
 * which revert buttons apply.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.Project;

using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using InteropDependencies.PropertiesPanel;

using Theming.Colors;

using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

using PropType = InteropDependencies.PropertiesPanel.PropertyType;

#endregion

namespace WPFPropertiesPanel.ViewModel.CursorEffects {
    public class RightClickSoundViewModel : ViewModelBase, IRightClickSoundViewModel, IHistoryFreezerProvider {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IProgramInfoGate _programInfoGate;

        /// <summary>
        /// Each setting has a backing field and a revertable flag, and the flag is set from
        /// UpdateRevertableProperties.
        /// </summary>
        private string _fileName;
        private bool _isFileNameRevertable;

        private double _volume;
        private bool _isVolumeRevertable;
    
        public RightClickSoundViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IProgramInfoGate programInfoGate, IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory, IColorPickerStateViewModel colorPickerStateViewModel,
            IHistoryFreezer historyFreezer, IPresetableEffectViewModel presetableEffectViewModel) {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException("propertiesPanel");
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException("getPropertySetterProvider");
            // Only Preview uses this gate, to find the folder that sound files are resolved
            // against.
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException("programInfoGate");

            EffectModifier = effectModifier ?? throw new ArgumentNullException("effectModifier");
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException("timelineSelectionState");
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException("themeColorPaletteFactory");
            ColorPickerStateViewModel = colorPickerStateViewModel ?? throw new ArgumentNullException("colorPickerStateViewModel");
            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException("historyFreezer");
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException("presetableEffectViewModel");

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
            // A fixed list of two click sound choices built once per instance and never changed
            // afterward.
            ClickSounds = new List<ClickSound>(){ 
                new ClickSound(ClickSoundType.MouseClick),
                new ClickSound(ClickSoundType.LaptopClick)
            };
        }

        public EffectDef EffectDef => EffectCollections.RightClickSoundDef;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IColorPickerStateViewModel ColorPickerStateViewModel { get; }

        public IEnumerable<ClickSound> ClickSounds { get; }

        public string FileName {
            get => _fileName;
            set {
                if (SetProperty(ref _fileName, value)) {
                    // The string change is sent between StartControlEdit and EndControlEdit for
                    // FreezeType.FileName; the volume setter makes no such calls.
                    HistoryFreezer.StartControlEdit(FreezeType.FileName);
                    _propertiesPanel.ChangeEffectStringPropertyValue(PropType.ClickSoundPath, _fileName, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                    HistoryFreezer.EndControlEdit(FreezeType.FileName, false);
                }
            }
        }
        public bool IsFileNameRevertable {
            get => _isFileNameRevertable;
            set => SetProperty(ref _isFileNameRevertable, value);
        }

        public double Volume {
            get => _volume;
            set {
                if (SetProperty(ref _volume, value)) {
                    // The view works in percent and the panel gets a fraction, so 80 is sent as
                    // 0.8.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropType.RightClickSoundVolume, _volume / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Cursor));
                }
            }
        }
        public bool IsVolumeRevertable {
            get => _isVolumeRevertable;
            set => SetProperty(ref _isVolumeRevertable, value);
        }

        public IHistoryFreezer HistoryFreezer { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        private ICommand _revertAllCommand;
        private ICommand _revertFileNameCommand;
        private ICommand _revertVolumeCommand;

        /// <summary>
        /// Resets both settings together under the effect name "RightClickSound".
        /// </summary>
        private void RevertAll() {
            List<PropType> properties = new List<PropType>() {  
                    PropType.RightClickSoundVolume, 
                    PropType.ClickSoundPath
                };

            _propertiesPanel.RevertEffect("RightClickSound", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertAllCommand {
            get {
                return _revertAllCommand ??
                    (_revertAllCommand = new RelayCommand(
                        () => RevertAll(),
                        () => true));
            }
        }

        public ICommand RevertFileNameCommand {
            get {
                return _revertFileNameCommand ??
                    (_revertFileNameCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValue(PropType.ClickSoundPath, _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        public ICommand RevertVolumeCommand {
            get {
                return _revertVolumeCommand ??
                    (_revertVolumeCommand = new RelayCommand(
                        () => _propertiesPanel.RevertPropertyValue(PropType.RightClickSoundVolume, _getPropertySetterProvider.GetRevertPropertySetter()),
                        () => true));
            }
        }

        private ICommand _previewCommand;
        private void Preview() {
            // FileName is taken as relative to the sound media folder; Path.Combine throws if it
            // is null and returns it unchanged if it is rooted.
            var fullFileName = Path.Combine(_programInfoGate.GetMediaFolderForSoundFX(), FileName);
            // Uses the same percent-to-fraction scale as the Volume setter, so a volume of 50
            // previews at 0.5.
            _propertiesPanel.PreviewClickSound(fullFileName, Volume / 100);
        }

        public ICommand PreviewCommand {
            get {
                return _previewCommand ??
                    (_previewCommand = new RelayCommand(
                        () => Preview(),
                        () => true));
            }
        }

        /// <summary>
        /// Each flag follows whether its property type is in the given set; a null argument throws
        /// from Contains.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropType> revertableProperties) {
            IsFileNameRevertable = revertableProperties.Contains(PropType.ClickSoundPath);
            IsVolumeRevertable = revertableProperties.Contains(PropType.RightClickSoundVolume);
        }
    }
}
