/*
 * Exposes the right-click target and right-click sound settings as bindable properties, and builds
 * the revert commands for the cursor, cursor highlight, spotlight, magnify, left-click rings and
 * left-click ripple effects. Each value setter ignores an unchanged value, pushes the new value to
 * _propertiesPanel together with a setter for its category, and then raises change notifications
 * for the value and its revert-button flag. Each revert-button flag compares the current value
 * with a Default property that is assigned from outside this code. Every revert command is created
 * lazily on first get, can always execute, and sends default values through
 * GetRevertPropertySetter. A whole-effect revert gathers its property-to-default pairs into one
 * dictionary and hands it to RevertEffect in a single call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using System.Windows.Shapes;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.Services.Context;

namespace WPFPropertiesPanel.ViewModel {
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter {
        #region Right Click
        /// <summary>
        /// Bound size of the right-click target; the backing field holds the value the view shows,
        /// and the same value is forwarded unchanged to the panel.
        /// </summary>
        public double RightClickTargetSize {
            get { return _RightClickTargetSize; }
            set {
                // Exact equality check that stops a re-assignment of the same value from sending a
                // redundant panel change and two notifications, which also breaks any loop if the
                // panel pushes the value back in.
                if (_RightClickTargetSize == value) return;
                _RightClickTargetSize = value;
                // The panel is updated before the notifications are raised, so anything reacting
                // to PropertyChanged sees a panel that already holds the new value; the setter
                // comes from the RightClick category, which all the target properties share.
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickTargetSize, _RightClickTargetSize, GetPropertySetter(PropertyCategory.RightClick));
                OnPropertyChanged(nameof(RightClickTargetSize));
                // The revert flag is computed from this value, so it has to be re-announced here
                // or the revert button would keep its old visibility.
                OnPropertyChanged(nameof(ShowRightClickTargetSizeRevertButton));
            }
        }
        /// <summary>
        /// Reference value for the revert button; assigning it raises no notification, so the flag
        /// only refreshes on the next change to RightClickTargetSize.
        /// </summary>
        public double RightClickTargetSizeDefault { get; set; }
        /// <summary>
        /// Visible when the current size and the default are not close enough by ValuesCloseEnough
        /// with 0 as the third argument; duration below passes 2 instead.
        /// </summary>
        public bool ShowRightClickTargetSizeRevertButton => !ValuesCloseEnough(RightClickTargetSize, RightClickTargetSizeDefault, 0);

        /// <summary>
        /// Held as an int in the view model but sent through the double-valued panel method, so a
        /// count of 3 travels as 3.0.
        /// </summary>
        public int RightClickTargetRings {
            get { return _RightClickTargetRings; }
            set {
                if (_RightClickTargetRings == value) return;
                _RightClickTargetRings = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickTargetRings, _RightClickTargetRings, GetPropertySetter(PropertyCategory.RightClick));
                OnPropertyChanged(nameof(RightClickTargetRings));
                OnPropertyChanged(nameof(ShowRightClickTargetRingsRevertButton));
            }
        }
        /// <summary>
        /// Kept as a double although the property is an int, so the comparison below promotes the
        /// ring count to double.
        /// </summary>
        public double RightClickTargetRingsDefault { get; set; }
        /// <summary>
        /// Same test as the size flag, with 0 as the third argument, comparing the promoted ring
        /// count with this double default.
        /// </summary>
        public bool ShowRightClickTargetRingsRevertButton => !ValuesCloseEnough(RightClickTargetRings, RightClickTargetRingsDefault, 0);

        /// <summary>
        /// Duration forwarded unchanged to the panel under the RightClick category, like size and
        /// rings.
        /// </summary>
        public double RightClickTargetDuration {
            get { return _RightClickTargetDuration; }
            set {
                if (_RightClickTargetDuration == value) return;
                _RightClickTargetDuration = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickTargetDuration, _RightClickTargetDuration, GetPropertySetter(PropertyCategory.RightClick));
                OnPropertyChanged(nameof(RightClickTargetDuration));
                OnPropertyChanged(nameof(ShowRightClickTargetDurationRevertButton));
            }
        }
        public double RightClickTargetDurationDefault { get; set; }
        /// <summary>
        /// Uses 2 as the third argument to ValuesCloseEnough, unlike the 0 used for size and rings.
        /// </summary>
        public bool ShowRightClickTargetDurationRevertButton => !ValuesCloseEnough(RightClickTargetDuration, RightClickTargetDurationDefault, 2);

        /// <summary>
        /// Nullable checkbox state that the panel stores as a number: true is sent as 25.0 and
        /// false as 100.0, the same mapping the left-click rings and ripple reverts use.
        /// </summary>
        public bool? RightClickTargetShowBefore {
            get { return _RightClickTargetShowBefore; }
            set {
                if (_RightClickTargetShowBefore == value) return;
                _RightClickTargetShowBefore = value;
                // A null state updates the backing field and raises both notifications, but
                // nothing is sent to the panel, so the panel keeps its previous number.
                if (_RightClickTargetShowBefore.HasValue)
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickTargetShowBefore, _RightClickTargetShowBefore.Value ? 25.0 : 100.0, GetPropertySetter(PropertyCategory.RightClick));
                OnPropertyChanged(nameof(RightClickTargetShowBefore));
                OnPropertyChanged(nameof(ShowRightClickTargetShowBeforeRevertButton));
            }
        }
        /// <summary>
        /// Plain bool default; the revert flag below compares the nullable current value against
        /// it.
        /// </summary>
        public bool RightClickTargetShowBeforeDefault { get; set; }
        /// <summary>
        /// With a lifted comparison, a null current value differs from both true and false, so an
        /// indeterminate checkbox always shows the revert button.
        /// </summary>
        public bool ShowRightClickTargetShowBeforeRevertButton => RightClickTargetShowBefore != RightClickTargetShowBeforeDefault;

        /// <summary>
        /// Sound settings are shown when the right-click sound effect is in the current selection,
        /// or when every effect on the media is being shown and the selected media carries that
        /// effect.
        /// </summary>
        public bool ShowRightClickSoundProperties => RightClickSoundSelected || (ShowAllEffectsOnMedia && RightClickSoundOnSelectedMedia);

        /// <summary>
        /// These three properties are computed with no setters, so they only refresh in the view
        /// when this method is called after the selection dictionaries change.
        /// ShowRightClickSoundProperties is raised last so it is read after both of its inputs.
        /// </summary>
        private void UpdateRightClickSoundState() {
            OnPropertyChanged(nameof(RightClickSoundSelected));
            OnPropertyChanged(nameof(RightClickSoundOnSelectedMedia));
            OnPropertyChanged(nameof(ShowRightClickSoundProperties));
        }

        /// <summary>
        /// Membership test on the EffectsSelected dictionary; it only checks whether the key is
        /// present and ignores the stored value.
        /// </summary>
        public bool RightClickSoundSelected => EffectsSelected.ContainsKey(EffectType.RightClickSound);
        public bool RightClickSoundOnSelectedMedia => EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickSound);

        /// <summary>
        /// Choices for the sound picker; unlike the other properties, assigning this raises no
        /// change notification.
        /// </summary>
        public ObservableCollection<ClickSoundBoxItem> RightClickSoundOptions {
            get { return _RightClickSoundOptions; }
            private set { _RightClickSoundOptions = value; }
        }

        /// <summary>
        /// The chosen sound is sent as a string from ConvertClickSoundTypeToString through the
        /// string-valued panel method, with the RightClickSound category setter rather than the
        /// RightClick one.
        /// </summary>
        public ClickSoundType RightClickSoundType {
            get { return _RightClickSoundType; }
            set {
                if (_RightClickSoundType == value) return;
                _RightClickSoundType = value;
                _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.RightClickSound, ConvertClickSoundTypeToString(_RightClickSoundType), GetPropertySetter(PropertyCategory.RightClickSound));
                OnPropertyChanged(nameof(RightClickSoundType));
                OnPropertyChanged(nameof(ShowRightClickSoundTypeRevertButton));
            }
        }
        /// <summary>
        /// Enum default; the revert flag uses plain enum inequality, with no tolerance.
        /// </summary>
        public ClickSoundType RightClickSoundTypeDefault { get; set; }
        public bool ShowRightClickSoundTypeRevertButton => RightClickSoundType != RightClickSoundTypeDefault;

        /// <summary>
        /// Volume is held on the scale the view shows and divided by 100 on the way to the panel:
        /// for example 80 is sent as 0.8.
        /// </summary>
        public double RightClickSoundVolume {
            get { return _RightClickSoundVolume; }
            set {
                if (_RightClickSoundVolume == value) return;
                _RightClickSoundVolume = value;
                // Dividing by 100 (a double literal is not needed because the field is a double)
                // keeps fractional results, so 45 becomes 0.45 rather than 0.
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickSoundVolume, _RightClickSoundVolume / 100, GetPropertySetter(PropertyCategory.RightClickSound));
                OnPropertyChanged(nameof(RightClickSoundVolume));
                OnPropertyChanged(nameof(ShowRightClickSoundVolumeRevertButton));
            }
        }
        /// <summary>
        /// Plays a sound for preview without changing any stored property, taking the volume on the
        /// same 0-to-100 display scale as RightClickSoundVolume.
        /// </summary>
        private void PreviewClickSound(ClickSoundType type, double volume) {
            string soundFXFolder = _programInfoGate.GetMediaFolderForSoundFX();
            // The file name comes from the same conversion the RightClickSoundType setter uses,
            // joined to the sound-effects media folder with Path.Combine.
            string path = System.IO.Path.Combine(soundFXFolder, ConvertClickSoundTypeToString(type));
            // Scaled by 100 exactly as the volume setter does, so a preview at 80 plays at 0.8.
            _propertiesPanel.PreviewClickSound(path, volume / 100);
        }

        /// <summary>
        /// Held on the panel's scale, not the display scale, which is why the revert flag
        /// multiplies it by 100.
        /// </summary>
        public double RightClickSoundVolumeDefault { get; set; }
        /// <summary>
        /// Compares the display volume with the default rescaled to match: a default of 0.5 is
        /// compared against 50, so a slider at 50 hides the button.
        /// </summary>
        public bool ShowRightClickSoundVolumeRevertButton => !ValuesCloseEnough(RightClickSoundVolume, RightClickSoundVolumeDefault * 100, 0);
        #endregion

        #region Revert Commands
        /// <summary>
        /// Reverts the whole cursor category by property type alone; unlike the other reverts, no
        /// default values are supplied from this class.
        /// </summary>
        public ICommand RevertCursorPropertiesCommand {
            get {
                return _RevertCursorPropertiesCommand ?? (_RevertCursorPropertiesCommand = new RelayCommand(
                    () => {
                        // CursorPropertyTypes is evaluated on each execution, not cached with the
                        // command, and the setter comes from the revert variant rather than
                        // GetPropertySetter.
                        _propertiesPanel.RevertPropertyValues(CursorPropertyTypes(), GetRevertPropertySetter(PropertyCategory.Cursor));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Single-property revert for cursor opacity that passes only the property type, with no
        /// default value from this class.
        /// </summary>
        public ICommand RevertCursorOpacityCommand {
            get {
                return _RevertCursorOpacityCommand ?? (_RevertCursorOpacityCommand = new RelayCommand(
                    () => {
                        // Like every command here it goes straight to the panel and bypasses this
                        // class's property setters, so no backing field is assigned and no
                        // notification is raised here.
                        _propertiesPanel.RevertPropertyValue(PropertyType.CursorOpacity, GetRevertPropertySetter(PropertyCategory.Cursor));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorScaleCommand {
            get {
                return _RevertCursorScaleCommand ?? (_RevertCursorScaleCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.RevertPropertyValue(PropertyType.CursorScale, GetRevertPropertySetter(PropertyCategory.Cursor));
                    },
                    () => { return true; }));
            }
        }

        /// <summary>
        /// Builds one dictionary holding every cursor-highlight default and reverts the effect in a
        /// single RevertEffect call rather than one change per property.
        /// </summary>
        private void RevertCursorHighlight() {
            // Starts from the colour pairs and then adds the remaining defaults; the indexer
            // overwrites a key that is already present and adds one that is missing, so duplicate
            // keys cannot throw.
            var props = CursorHighlightColorDefaultValuePairs();
            props[PropertyType.CursorHighlightOpacity] = CursorHighlightColorOpacityDefault;
            props[PropertyType.CursorHighlightSize] = CursorHighlightSizeDefault;
            props[PropertyType.CursorHighlightSoftness] = CursorHighlightSoftnessDefault;
            // The effect type and the CursorHighlight revert setter travel with the full set of
            // defaults built above.
            _propertiesPanel.RevertEffect(EffectType.CursorHighlight, props, GetRevertPropertySetter(PropertyCategory.CursorHighlight));
        }
        /// <summary>
        /// Thin wrapper so the view can bind to the private whole-effect revert.
        /// </summary>
        public ICommand RevertCursorHighlightCommand {
            get {
                return _RevertCursorHighlightCommand ?? (_RevertCursorHighlightCommand = new RelayCommand(
                    () => {
                        RevertCursorHighlight();
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Resets only the colour components, using the same pairs the whole-effect revert starts
        /// from, but through ChangeEffectDoublePropertyValues instead of RevertEffect.
        /// </summary>
        public ICommand RevertCursorHighlightColorCommand {
            get {
                return _RevertCursorHighlightColorCommand ?? (_RevertCursorHighlightColorCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValues(CursorHighlightColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.CursorHighlight));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// The per-property highlight reverts each send one stored default through
        /// ChangeEffectDoublePropertyValue with the CursorHighlight revert setter.
        /// </summary>
        public ICommand RevertCursorHighlightOpacityCommand {
            get {
                return _RevertCursorHighlightOpacityCommand ?? (_RevertCursorHighlightOpacityCommand = new RelayCommand(
                    () => {
                        // Uses CursorHighlightColorOpacityDefault, the same value the whole-effect
                        // revert writes for CursorHighlightOpacity.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorHighlightOpacity, CursorHighlightColorOpacityDefault, GetRevertPropertySetter(PropertyCategory.CursorHighlight));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorHighlightSizeCommand {
            get {
                return _RevertCursorHighlightSizeCommand ?? (_RevertCursorHighlightSizeCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorHighlightSize, CursorHighlightSizeDefault, GetRevertPropertySetter(PropertyCategory.CursorHighlight));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorHighlightSoftnessCommand {
            get {
                return _RevertCursorHighlightSoftnessCommand ?? (_RevertCursorHighlightSoftnessCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorHighlightSoftness, CursorHighlightSoftnessDefault, GetRevertPropertySetter(PropertyCategory.CursorHighlight));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Ease-in is reset to the hard-coded value 0 rather than a stored default, and no property
        /// setter is passed, unlike the value reverts.
        /// </summary>
        public ICommand RevertCursorHighlightEaseInCommand {
            get {
                return _RevertCursorHighlightEaseInCommand ?? (_RevertCursorHighlightEaseInCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorHighlight, 0);
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Mirror of the ease-in revert: ease-out goes back to 0 for the highlight effect.
        /// </summary>
        public ICommand RevertCursorHighlightEaseOutCommand {
            get {
                return _RevertCursorHighlightEaseOutCommand ?? (_RevertCursorHighlightEaseOutCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorHighlight, 0);
                    },
                    () => { return true; }));
            }
        }

        /// <summary>
        /// Same pattern as the highlight revert: colour pairs first, then the five spotlight
        /// scalars, written into one dictionary.
        /// </summary>
        private void RevertCursorSpotlight() {
            var props = CursorSpotlightColorDefaultValuePairs();
            props[PropertyType.CursorSpotlightSize] = CursorSpotlightSizeDefault;
            props[PropertyType.CursorSpotlightSoftness] = CursorSpotlightSoftnessDefault;
            props[PropertyType.CursorSpotlightSaturation] = CursorSpotlightSaturationDefault;
            props[PropertyType.CursorSpotlightOpacity] = CursorSpotlightOpacityDefault;
            props[PropertyType.CursorSpotlightBlur] = CursorSpotlightBlurDefault;
            // One RevertEffect call carries all spotlight defaults with the CursorSpotlight revert
            // setter.
            _propertiesPanel.RevertEffect(EffectType.CursorSpotlight, props, GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
        }
        /// <summary>
        /// Binds the view to the private whole-spotlight revert.
        /// </summary>
        public ICommand RevertCursorSpotlightCommand {
            get {
                return _RevertCursorSpotlightCommand ?? (_RevertCursorSpotlightCommand = new RelayCommand(
                    () => {
                        RevertCursorSpotlight();
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Resets only the spotlight colour pairs, through the plural change method rather than
        /// RevertEffect.
        /// </summary>
        public ICommand RevertCursorSpotlightColorCommand {
            get {
                return _RevertCursorSpotlightColorCommand ?? (_RevertCursorSpotlightColorCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValues(CursorSpotlightColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// The single-property spotlight reverts below each send one stored default with the
        /// CursorSpotlight revert setter; each value matches what the whole-effect revert writes
        /// for that key.
        /// </summary>
        public ICommand RevertCursorSpotlightSizeCommand {
            get {
                return _RevertCursorSpotlightSizeCommand ?? (_RevertCursorSpotlightSizeCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightSize, CursorSpotlightSizeDefault, GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorSpotlightSoftnessCommand {
            get {
                return _RevertCursorSpotlightSoftnessCommand ?? (_RevertCursorSpotlightSoftnessCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightSoftness, CursorSpotlightSoftnessDefault, GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorSpotlightSaturationCommand {
            get {
                return _RevertCursorSpotlightSaturationCommand ?? (_RevertCursorSpotlightSaturationCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightSaturation, CursorSpotlightSaturationDefault, GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorSpotlightOpacityCommand {
            get {
                return _RevertCursorSpotlightOpacityCommand ?? (_RevertCursorSpotlightOpacityCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightOpacity, CursorSpotlightOpacityDefault, GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorSpotlightBlurCommand {
            get {
                return _RevertCursorSpotlightBlurCommand ?? (_RevertCursorSpotlightBlurCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSpotlightBlur, CursorSpotlightBlurDefault, GetRevertPropertySetter(PropertyCategory.CursorSpotlight));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Ease-in and ease-out for the spotlight go back to the fixed value 0, the same as for the
        /// highlight.
        /// </summary>
        public ICommand RevertCursorSpotlightEaseInCommand {
            get {
                return _RevertCursorSpotlightEaseInCommand ?? (_RevertCursorSpotlightEaseInCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorSpotlight, 0);
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorSpotlightEaseOutCommand {
            get {
                return _RevertCursorSpotlightEaseOutCommand ?? (_RevertCursorSpotlightEaseOutCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorSpotlight, 0);
                    },
                    () => { return true; }));
            }
        }

        /// <summary>
        /// Magnify has no colour helper, so its revert dictionary is built from scratch with
        /// exactly four entries.
        /// </summary>
        private void RevertCursorMagnify() {
            // A collection initializer throws on a duplicate key, so each PropertyType may appear
            // only once in this list.
            var props = new Dictionary<PropertyType, double>() {
                { PropertyType.CursorMagnifySize, CursorMagnifySizeDefault },
                { PropertyType.CursorMagnifyZoom, CursorMagnifyZoomDefault },
                { PropertyType.CursorMagnifyShadow, CursorMagnifyShadowDefault },
                { PropertyType.CursorMagnifySoftness, CursorMagnifySoftnessDefault },
            };
            // Reverts the magnify effect in one call with the CursorMagnify revert setter.
            _propertiesPanel.RevertEffect(EffectType.CursorMagnify, props, GetRevertPropertySetter(PropertyCategory.CursorMagnify));
        }
        /// <summary>
        /// Binds the view to the private whole-magnify revert.
        /// </summary>
        public ICommand RevertCursorMagnifyCommand {
            get {
                return _RevertCursorMagnifyCommand ?? (_RevertCursorMagnifyCommand = new RelayCommand(
                    () => {
                        RevertCursorMagnify();
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Single-property magnify reverts each send one stored default with the CursorMagnify
        /// revert setter.
        /// </summary>
        public ICommand RevertCursorMagnifySizeCommand {
            get {
                return _RevertCursorMagnifySizeCommand ?? (_RevertCursorMagnifySizeCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifySize, CursorMagnifySizeDefault, GetRevertPropertySetter(PropertyCategory.CursorMagnify));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorMagnifyZoomCommand {
            get {
                return _RevertCursorMagnifyZoomCommand ?? (_RevertCursorMagnifyZoomCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyZoom, CursorMagnifyZoomDefault, GetRevertPropertySetter(PropertyCategory.CursorMagnify));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorMagnifyShadowCommand {
            get {
                return _RevertCursorMagnifyShadowCommand ?? (_RevertCursorMagnifyShadowCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifyShadow, CursorMagnifyShadowDefault, GetRevertPropertySetter(PropertyCategory.CursorMagnify));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorMagnifySoftnessCommand {
            get {
                return _RevertCursorMagnifySoftnessCommand ?? (_RevertCursorMagnifySoftnessCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorMagnifySoftness, CursorMagnifySoftnessDefault, GetRevertPropertySetter(PropertyCategory.CursorMagnify));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Magnify ease-in and ease-out are likewise reset to 0 without a property setter.
        /// </summary>
        public ICommand RevertCursorMagnifyEaseInCommand {
            get {
                return _RevertCursorMagnifyEaseInCommand ?? (_RevertCursorMagnifyEaseInCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectEaseIn(EffectType.CursorMagnify, 0);
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertCursorMagnifyEaseOutCommand {
            get {
                return _RevertCursorMagnifyEaseOutCommand ?? (_RevertCursorMagnifyEaseOutCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectEaseOut(EffectType.CursorMagnify, 0);
                    },
                    () => { return true; }));
            }
        }

        /// <summary>
        /// Gathers the colour pairs plus opacity, size, width, duration and show-before into one
        /// dictionary for a single revert of the left-click rings effect.
        /// </summary>
        private void RevertLeftClickRings() {
            var props = LeftClickRingsColorDefaultValuePairs();
            props[PropertyType.LeftClickRingsOpacity] = LeftClickRingsOpacityDefault;
            props[PropertyType.LeftClickRingsSize] = LeftClickRingsSizeDefault;
            props[PropertyType.LeftClickRingsWidth] = LeftClickRingsWidthDefault;
            props[PropertyType.LeftClickRingsDuration] = LeftClickRingsDurationDefault;
            // The bool default is converted with the same mapping the RightClickTargetShowBefore
            // setter uses, true to 25 and false to 100, because the panel stores this value as a
            // number.
            props[PropertyType.LeftClickRingsShowBefore] = LeftClickRingsShowBeforeDefault ? 25 : 100;
            // All ring defaults go to the panel together with the LeftClickRings revert setter.
            _propertiesPanel.RevertEffect(EffectType.LeftClickRings, props, GetRevertPropertySetter(PropertyCategory.LeftClickRings));
        }
        /// <summary>
        /// Binds the view to the private whole-rings revert.
        /// </summary>
        public ICommand RevertLeftClickRingsCommand {
            get {
                return _RevertLeftClickRingsCommand ?? (_RevertLeftClickRingsCommand = new RelayCommand(
                    () => {
                        RevertLeftClickRings();
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Colour-only revert for the rings, reusing the pairs the whole-effect revert starts from.
        /// </summary>
        public ICommand RevertLeftClickRingsColorCommand {
            get {
                return _RevertLeftClickRingsColorCommand ?? (_RevertLeftClickRingsColorCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValues(LeftClickRingsColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.LeftClickRings));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Single-property ring reverts each send one stored default with the LeftClickRings revert
        /// setter.
        /// </summary>
        public ICommand RevertLeftClickRingsOpacityCommand {
            get {
                return _RevertLeftClickRingsOpacityCommand ?? (_RevertLeftClickRingsOpacityCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRingsOpacity, LeftClickRingsOpacityDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRings));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertLeftClickRingsSizeCommand {
            get {
                return _RevertLeftClickRingsSizeCommand ?? (_RevertLeftClickRingsSizeCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRingsSize, LeftClickRingsSizeDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRings));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertLeftClickRingsWidthCommand {
            get {
                return _RevertLeftClickRingsWidthCommand ?? (_RevertLeftClickRingsWidthCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRingsWidth, LeftClickRingsWidthDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRings));
                    },
                    () => { return true; }));
            }
        }
        public ICommand RevertLeftClickRingsDurationCommand {
            get {
                return _RevertLeftClickRingsDurationCommand ?? (_RevertLeftClickRingsDurationCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRingsDuration, LeftClickRingsDurationDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRings));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Reverts only the show-before flag.
        /// </summary>
        public ICommand RevertLeftClickRingsShowBeforeCommand {
            get {
                return _RevertLeftClickRingsShowBeforeCommand ?? (_RevertLeftClickRingsShowBeforeCommand = new RelayCommand(
                    () => {
                        // Doubles 25.0 and 100.0 match the mapping in RevertLeftClickRings, so
                        // this single revert and the whole revert write the same number.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRingsShowBefore, LeftClickRingsShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.LeftClickRings));
                    },
                    () => { return true; }));
            }
        }

        /// <summary>
        /// Builds the four ripple defaults and reverts the effect in one call.
        /// </summary>
        private void RevertLeftClickRipple() {
            // The int literals 25 and 100 become 25.0 and 100.0 on insertion because the
            // dictionary's value type is double; true maps to 25 as elsewhere in this class.
            var props = new Dictionary<PropertyType, double>() {
                { PropertyType.LeftClickRippleSize, LeftClickRippleSizeDefault },
                { PropertyType.LeftClickRippleIntensity, LeftClickRippleIntensityDefault },
                { PropertyType.LeftClickRippleDuration, LeftClickRippleDurationDefault },
                { PropertyType.LeftClickRippleShowBefore, LeftClickRippleShowBeforeDefault ? 25 : 100 },
            };
            // One RevertEffect call with the LeftClickRipple revert setter covers size, intensity,
            // duration and show-before.
            _propertiesPanel.RevertEffect(EffectType.LeftClickRipple, props, GetRevertPropertySetter(PropertyCategory.LeftClickRipple));
        }
        /// <summary>
        /// Binds the view to the private whole-ripple revert.
        /// </summary>
        public ICommand RevertLeftClickRippleCommand {
            get {
                return _RevertLeftClickRippleCommand ?? (_RevertLeftClickRippleCommand = new RelayCommand(
                    () => {
                        RevertLeftClickRipple();
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Sends the stored ripple size default through the single-property path with the
        /// LeftClickRipple revert setter.
        /// </summary>
        public ICommand RevertLeftClickRippleSizeCommand {
            get {
                return _RevertLeftClickRippleSizeCommand ?? (_RevertLeftClickRippleSizeCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRippleSize, LeftClickRippleSizeDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRipple));
                    },
                    () => { return true; }));
            }
        }
        /// <summary>
        /// Sends the stored ripple intensity default the same way, the same value the whole-ripple
        /// revert writes for that key.
        /// </summary>
        public ICommand RevertLeftClickRippleIntensityCommand {
            get {
                return _RevertLeftClickRippleIntensityCommand ?? (_RevertLeftClickRippleIntensityCommand = new RelayCommand(
                    () => {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRippleIntensity, LeftClickRippleIntensityDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRipple));
                    },
                    () => { return true; }));
            }
        }
        #endregion
    }
}
