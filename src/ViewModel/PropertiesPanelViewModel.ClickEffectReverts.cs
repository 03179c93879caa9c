/*
 * Builds the commands that put click-effect settings back to their default values, for left-click
 * ripple, warp, scope, target and sound, and for right-click rings, ripple, warp and scope. A
 * single-property command passes one default to _propertiesPanel.ChangeEffectDoublePropertyValue
 * or ChangeEffectStringPropertyValue. A whole-effect command first gathers every default of that
 * effect into a dictionary and hands it to _propertiesPanel.RevertEffect. Both kinds take the
 * setter from GetRevertPropertySetter for the effect's PropertyCategory, so the single and
 * whole-effect reverts of one effect share the same setter. Each command is created on the first
 * read of its property and then reused, and every can-execute predicate here returns true.
 */
using System.Collections.Generic;
using System.Media;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DataTypes.PlainTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {
        /// <summary>
        /// Resets only the left-click ripple duration. The getter creates the RelayCommand on the
        /// first read and stores it in the backing field, so later reads and repeated bindings get
        /// that same instance.
        /// </summary>
        public ICommand RevertLeftClickRippleDurationCommand
        {
            get
            {
                // The ?? returns the cached command when the field is set. Otherwise the
                // assignment both stores and yields the new command. The execute lambda reads
                // LeftClickRippleDurationDefault and calls GetRevertPropertySetter each time it
                // runs, so a changed default takes effect on the next execution and is not fixed
                // when the command is created.
                return _RevertLeftClickRippleDurationCommand ??
                    (_RevertLeftClickRippleDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRippleDuration, LeftClickRippleDurationDefault, GetRevertPropertySetter(PropertyCategory.LeftClickRipple)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets the left-click ripple ShowBefore value. The value is passed on as a double,
        /// although its default property is a bool.
        /// </summary>
        public ICommand RevertLeftClickRippleShowBeforeCommand
        {
            get
            {
                // The bool default becomes a number: true gives 25.0 and false gives 100.0. Every
                // ShowBefore revert in this class, single or whole-effect, repeats this mapping
                // inline, so a change to it must be made at each occurrence.
                return _RevertLeftClickRippleShowBeforeCommand ??
                    (_RevertLeftClickRippleShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRippleShowBefore, LeftClickRippleShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.LeftClickRipple)),
                        () => true));
            }
        }

        // -------------------------LeftClickWarp-------------------------------------
        private void RevertLeftClickWarp()
        {
            // Gathers the four warp defaults into one dictionary so that a single RevertEffect
            // call resets them together, instead of four separate ChangeEffectDoublePropertyValue
            // calls. The collection initializer uses Add, which throws on a repeated key, so each
            // PropertyType may appear only once here.
            var revertValuePairs = new Dictionary<PropertyType, double>()
            {
                {PropertyType.LeftClickWarpSize, LeftClickWarpSizeDefault},
                {PropertyType.LeftClickWarpIntensity, LeftClickWarpIntensityDefault},
                {PropertyType.LeftClickWarpDuration, LeftClickWarpDurationDefault},
                {PropertyType.LeftClickWarpShowBefore, LeftClickWarpShowBeforeDefault ? 25.0 : 100.0}
            };
            // EffectType.LeftClickWarp selects the effect to revert. The setter comes from the
            // LeftClickWarp category, the same one the single-property warp commands below
            // request.
            _propertiesPanel.RevertEffect(EffectType.LeftClickWarp, revertValuePairs, GetRevertPropertySetter(PropertyCategory.LeftClickWarp));
        }

        /// <summary>
        /// Exposes RevertLeftClickWarp as a bindable command. Its can-execute predicate returns
        /// true, so the command never disables the control bound to it.
        /// </summary>
        public ICommand RevertLeftClickWarpCommand
        {
            get
            {
                return _RevertLeftClickWarpCommand ??
                    (_RevertLeftClickWarpCommand = new RelayCommand(
                        () => RevertLeftClickWarp(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the warp size, leaving intensity, duration and ShowBefore at whatever values
        /// they hold now.
        /// </summary>
        public ICommand RevertLeftClickWarpSizeCommand
        {
            get
            {
                // The default is read when the command runs, so the value written is whatever
                // LeftClickWarpSizeDefault returns at that moment.
                return _RevertLeftClickWarpSizeCommand ??
                    (_RevertLeftClickWarpSizeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpSize, LeftClickWarpSizeDefault, GetRevertPropertySetter(PropertyCategory.LeftClickWarp)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the warp intensity, with the same default that RevertLeftClickWarp puts
        /// under LeftClickWarpIntensity.
        /// </summary>
        public ICommand RevertLeftClickWarpIntensityCommand
        {
            get
            {
                return _RevertLeftClickWarpIntensityCommand ??
                    (_RevertLeftClickWarpIntensityCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpIntensity, LeftClickWarpIntensityDefault, GetRevertPropertySetter(PropertyCategory.LeftClickWarp)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the warp duration, using the same LeftClickWarp category setter as the other
        /// warp reverts.
        /// </summary>
        public ICommand RevertLeftClickWarpDurationCommand
        {
            get
            {
                return _RevertLeftClickWarpDurationCommand ??
                    (_RevertLeftClickWarpDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpDuration, LeftClickWarpDurationDefault, GetRevertPropertySetter(PropertyCategory.LeftClickWarp)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the warp ShowBefore value. For example, a false
        /// LeftClickWarpShowBeforeDefault is sent as 100.0.
        /// </summary>
        public ICommand RevertLeftClickWarpShowBeforeCommand
        {
            get
            {
                return _RevertLeftClickWarpShowBeforeCommand ??
                    (_RevertLeftClickWarpShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarpShowBefore, LeftClickWarpShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.LeftClickWarp)),
                        () => true));
            }
        }

        // -------------------------LeftClickScope-------------------------------------
        private void RevertLeftClickScope()
        {
            // Starts from the colour pairs that LeftClickScopeColorDefaultValuePairs returns, then
            // adds the non-colour defaults to the same dictionary. One RevertEffect call can then
            // reset colour and the rest of the scope together.
            Dictionary<PropertyType, double> revertValuePairs = LeftClickScopeColorDefaultValuePairs();
            // Indexer assignment adds a missing key or replaces an existing one, so unlike Add it
            // does not throw if the colour pairs already hold one of these keys. A value set here
            // wins over the one that came with the colour pairs.
            revertValuePairs[PropertyType.LeftClickScopeOpacity] = LeftClickScopeOpacityDefault;
            revertValuePairs[PropertyType.LeftClickScopeSize] = LeftClickScopeSizeDefault;
            revertValuePairs[PropertyType.LeftClickScopeDuration] = LeftClickScopeDurationDefault;
            // Same bool-to-number mapping as the other ShowBefore reverts: true gives 25.0, false
            // gives 100.0.
            revertValuePairs[PropertyType.LeftClickScopeShowBefore] = LeftClickScopeShowBeforeDefault ? 25.0 : 100.0;
            // The dictionary now holds the colour pairs plus opacity, size, duration and
            // ShowBefore, and all of them go to RevertEffect with the LeftClickScope setter.
            _propertiesPanel.RevertEffect(EffectType.LeftClickScope, revertValuePairs, GetRevertPropertySetter(PropertyCategory.LeftClickScope));
        }

        /// <summary>
        /// Wraps RevertLeftClickScope, so one command resets colour and every other scope default.
        /// </summary>
        public ICommand RevertLeftClickScopeCommand
        {
            get
            {
                return _RevertLeftClickScopeCommand ??
                    (_RevertLeftClickScopeCommand = new RelayCommand(
                        () => RevertLeftClickScope(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the scope colour. Because the colour default comes as several
        /// PropertyType-to-double pairs rather than one value, it goes through the plural
        /// ChangeEffectDoublePropertyValues. The pairs are requested again on every execution.
        /// </summary>
        public ICommand RevertLeftClickScopeColorCommand
        {
            get
            {
                return _RevertLeftClickScopeColorCommand ??
                    (_RevertLeftClickScopeColorCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValues(LeftClickScopeColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.LeftClickScope)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the scope opacity, leaving the colour pairs untouched.
        /// </summary>
        public ICommand RevertLeftClickScopeOpacityCommand
        {
            get
            {
                return _RevertLeftClickScopeOpacityCommand ??
                    (_RevertLeftClickScopeOpacityCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickScopeOpacity, LeftClickScopeOpacityDefault, GetRevertPropertySetter(PropertyCategory.LeftClickScope)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the scope size.
        /// </summary>
        public ICommand RevertLeftClickScopeSizeCommand
        {
            get
            {
                return _RevertLeftClickScopeSizeCommand ??
                    (_RevertLeftClickScopeSizeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickScopeSize, LeftClickScopeSizeDefault, GetRevertPropertySetter(PropertyCategory.LeftClickScope)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the scope duration.
        /// </summary>
        public ICommand RevertLeftClickScopeDurationCommand
        {
            get
            {
                return _RevertLeftClickScopeDurationCommand ??
                    (_RevertLeftClickScopeDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickScopeDuration, LeftClickScopeDurationDefault, GetRevertPropertySetter(PropertyCategory.LeftClickScope)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the scope ShowBefore value with the 25.0 / 100.0 mapping.
        /// </summary>
        public ICommand RevertLeftClickScopeShowBeforeCommand
        {
            get
            {
                return _RevertLeftClickScopeShowBeforeCommand ??
                    (_RevertLeftClickScopeShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickScopeShowBefore, LeftClickScopeShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.LeftClickScope)),
                        () => true));
            }
        }

        // -------------------------LeftClickTarget-------------------------------------
        private void RevertLeftClickTarget()
        {
            // Works like RevertLeftClickScope: the colour pairs come first and the remaining
            // target defaults are written over them by the indexer.
            Dictionary<PropertyType, double> revertValuePairs = LeftClickTargetColorDefaultValuePairs();
            revertValuePairs[PropertyType.LeftClickTargetOpacity] = LeftClickTargetOpacityDefault;
            revertValuePairs[PropertyType.LeftClickTargetSize] = LeftClickTargetSizeDefault;
            // The ring count default is stored as a double like the other values, because the
            // dictionary and ChangeEffectDoublePropertyValue take only doubles.
            revertValuePairs[PropertyType.LeftClickTargetRings] = LeftClickTargetRingsDefault;
            revertValuePairs[PropertyType.LeftClickTargetDuration] = LeftClickTargetDurationDefault;
            revertValuePairs[PropertyType.LeftClickTargetShowBefore] = LeftClickTargetShowBeforeDefault ? 25.0 : 100.0;
            // Sends the colour, opacity, size, rings, duration and ShowBefore defaults in one
            // RevertEffect call with the LeftClickTarget setter.
            _propertiesPanel.RevertEffect(EffectType.LeftClickTarget, revertValuePairs, GetRevertPropertySetter(PropertyCategory.LeftClickTarget));
        }

        /// <summary>
        /// Wraps RevertLeftClickTarget, so one command restores every target default at once.
        /// </summary>
        public ICommand RevertLeftClickTargetCommand
        {
            get
            {
                return _RevertLeftClickTargetCommand ??
                    (_RevertLeftClickTargetCommand = new RelayCommand(
                        () => RevertLeftClickTarget(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the target colour through the plural ChangeEffectDoublePropertyValues, since
        /// colour arrives as several pairs.
        /// </summary>
        public ICommand RevertLeftClickTargetColorCommand
        {
            get
            {
                return _RevertLeftClickTargetColorCommand ??
                    (_RevertLeftClickTargetColorCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValues(LeftClickTargetColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.LeftClickTarget)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the target opacity.
        /// </summary>
        public ICommand RevertLeftClickTargetOpacityCommand
        {
            get
            {
                return _RevertLeftClickTargetOpacityCommand ??
                    (_RevertLeftClickTargetOpacityCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetOpacity, LeftClickTargetOpacityDefault, GetRevertPropertySetter(PropertyCategory.LeftClickTarget)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the target size.
        /// </summary>
        public ICommand RevertLeftClickTargetSizeCommand
        {
            get
            {
                return _RevertLeftClickTargetSizeCommand ??
                    (_RevertLeftClickTargetSizeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetSize, LeftClickTargetSizeDefault, GetRevertPropertySetter(PropertyCategory.LeftClickTarget)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the number of target rings. The default passes through as a double.
        /// </summary>
        public ICommand RevertLeftClickTargetRingsCommand
        {
            get
            {
                return _RevertLeftClickTargetRingsCommand ??
                    (_RevertLeftClickTargetRingsCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetRings, LeftClickTargetRingsDefault, GetRevertPropertySetter(PropertyCategory.LeftClickTarget)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the target duration.
        /// </summary>
        public ICommand RevertLeftClickTargetDurationCommand
        {
            get
            {
                return _RevertLeftClickTargetDurationCommand ??
                    (_RevertLeftClickTargetDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetDuration, LeftClickTargetDurationDefault, GetRevertPropertySetter(PropertyCategory.LeftClickTarget)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the target ShowBefore value. A true LeftClickTargetShowBeforeDefault is sent
        /// as 25.0.
        /// </summary>
        public ICommand RevertLeftClickTargetShowBeforeCommand
        {
            get
            {
                return _RevertLeftClickTargetShowBeforeCommand ??
                    (_RevertLeftClickTargetShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetShowBefore, LeftClickTargetShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.LeftClickTarget)),
                        () => true));
            }
        }

        // -------------------------LeftClickSound-------------------------------------
        private void RevertLeftClickSound()
        {
            // Sound needs two dictionaries because volume is a double and sound type is a string.
            // They go to the RevertEffect overload that accepts both.
            var doubleProperties = new Dictionary<PropertyType, double>()
            {
                {PropertyType.LeftClickSoundVolume, LeftClickSoundVolumeDefault},
            };
            // The default sound type is converted by ConvertClickSoundTypeToString before it is
            // stored, because this dictionary and ChangeEffectStringPropertyValue carry strings,
            // not the sound type itself.
            var stringProperties = new Dictionary<PropertyType, string>()
            {
                {PropertyType.LeftClickSoundType, ConvertClickSoundTypeToString(LeftClickSoundTypeDefault) },
            };
            // Volume and sound type are reverted together with the LeftClickSound setter.
            _propertiesPanel.RevertEffect(EffectType.LeftClickSound, doubleProperties, stringProperties, GetRevertPropertySetter(PropertyCategory.LeftClickSound));
        }

        /// <summary>
        /// Wraps RevertLeftClickSound, so one command restores both sound defaults.
        /// </summary>
        public ICommand RevertLeftClickSoundCommand
        {
            get
            {
                return _RevertLeftClickSoundCommand ??
                    (_RevertLeftClickSoundCommand = new RelayCommand(
                        () => RevertLeftClickSound(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the sound type. It uses the string path, ChangeEffectStringPropertyValue,
        /// with the same conversion as RevertLeftClickSound.
        /// </summary>
        public ICommand RevertLeftClickSoundTypeCommand
        {
            get
            {
                return _RevertLeftClickSoundTypeCommand ??
                    (_RevertLeftClickSoundTypeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.LeftClickSoundType, ConvertClickSoundTypeToString(LeftClickSoundTypeDefault), GetRevertPropertySetter(PropertyCategory.LeftClickSound)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the volume through the double path, leaving the sound type as it is.
        /// </summary>
        public ICommand RevertLeftClickSoundVolumeCommand
        {
            get
            {
                return _RevertLeftClickSoundVolumeCommand ??
                    (_RevertLeftClickSoundVolumeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickSoundVolume, LeftClickSoundVolumeDefault, GetRevertPropertySetter(PropertyCategory.LeftClickSound)),
                        () => true));
            }
        }

        /// <summary>
        /// Plays a preview with the current LeftClickSoundType and LeftClickSoundVolume, not their
        /// defaults, and writes no property. Both values are read when the command runs, so the
        /// preview follows the latest choice.
        /// </summary>
        public ICommand LeftPreviewClickSoundCommand
        {
            get
            {
                return _LeftPreviewClickSoundCommand ??
                    (_LeftPreviewClickSoundCommand = new RelayCommand(
                        () => PreviewClickSound(LeftClickSoundType, LeftClickSoundVolume),
                        () => true));
            }
        }

        // -------------------------RightClickRings-------------------------------------
        private void RevertRightClickRings()
        {
            // Same pattern as the left-click scope and target reverts: the rings colour pairs come
            // first, and the other defaults are added to or replace entries in that dictionary.
            Dictionary<PropertyType, double> revertValuePairs = RightClickRingsColorDefaultValuePairs();
            revertValuePairs[PropertyType.RightClickRingsOpacity] = RightClickRingsOpacityDefault;
            revertValuePairs[PropertyType.RightClickRingsSize] = RightClickRingsSizeDefault;
            // Width belongs to rings only. The ripple, warp and scope reverts have no width entry.
            revertValuePairs[PropertyType.RightClickRingsWidth] = RightClickRingsWidthDefault;
            revertValuePairs[PropertyType.RightClickRingsDuration] = RightClickRingsDurationDefault;
            // ShowBefore default maps true to 25.0 and false to 100.0, as everywhere else in this
            // class.
            revertValuePairs[PropertyType.RightClickRingsShowBefore] = RightClickRingsShowBeforeDefault ? 25.0 : 100.0;
            // All rings defaults go to RevertEffect with the RightClickRings setter, the same
            // category the single rings commands below use.
            _propertiesPanel.RevertEffect(EffectType.RightClickRings, revertValuePairs, GetRevertPropertySetter(PropertyCategory.RightClickRings));
        }

        /// <summary>
        /// Wraps RevertRightClickRings so the whole rings effect resets in one step.
        /// </summary>
        public ICommand RevertRightClickRingsCommand
        {
            get
            {
                return _RevertRightClickRingsCommand ??
                    (_RevertRightClickRingsCommand = new RelayCommand(
                        () => RevertRightClickRings(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the rings colour through the plural ChangeEffectDoublePropertyValues, with
        /// pairs requested fresh on each run.
        /// </summary>
        public ICommand RevertRightClickRingsColorCommand
        {
            get
            {
                return _RevertRightClickRingsColorCommand ??
                    (_RevertRightClickRingsColorCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValues(RightClickRingsColorDefaultValuePairs(), GetRevertPropertySetter(PropertyCategory.RightClickRings)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the rings opacity.
        /// </summary>
        public ICommand RevertRightClickRingsOpacityCommand
        {
            get
            {
                return _RevertRightClickRingsOpacityCommand ??
                    (_RevertRightClickRingsOpacityCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsOpacity, RightClickRingsOpacityDefault, GetRevertPropertySetter(PropertyCategory.RightClickRings)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the rings size.
        /// </summary>
        public ICommand RevertRightClickRingsSizeCommand
        {
            get
            {
                return _RevertRightClickRingsSizeCommand ??
                    (_RevertRightClickRingsSizeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsSize, RightClickRingsSizeDefault, GetRevertPropertySetter(PropertyCategory.RightClickRings)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the rings width.
        /// </summary>
        public ICommand RevertRightClickRingsWidthCommand
        {
            get
            {
                return _RevertRightClickRingsWidthCommand ??
                    (_RevertRightClickRingsWidthCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsWidth, RightClickRingsWidthDefault, GetRevertPropertySetter(PropertyCategory.RightClickRings)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the rings duration.
        /// </summary>
        public ICommand RevertRightClickRingsDurationCommand
        {
            get
            {
                return _RevertRightClickRingsDurationCommand ??
                    (_RevertRightClickRingsDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsDuration, RightClickRingsDurationDefault, GetRevertPropertySetter(PropertyCategory.RightClickRings)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the rings ShowBefore value using the bool-to-number mapping.
        /// </summary>
        public ICommand RevertRightClickRingsShowBeforeCommand
        {
            get
            {
                return _RevertRightClickRingsShowBeforeCommand ??
                    (_RevertRightClickRingsShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsShowBefore, RightClickRingsShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.RightClickRings)),
                        () => true));
            }
        }

        // -------------------------RightClickRipple-------------------------------------
        private void RevertRightClickRipple()
        {
            // The right-click ripple has no colour pairs, so the dictionary is built directly with
            // a collection initializer. A duplicate key here would throw from Add.
            var revertValuePairs = new Dictionary<PropertyType, double>()
            {
                {PropertyType.RightClickRippleSize, RightClickRippleSizeDefault},
                {PropertyType.RightClickRippleIntensity, RightClickRippleIntensityDefault},
                {PropertyType.RightClickRippleDuration, RightClickRippleDurationDefault},
                {PropertyType.RightClickRippleShowBefore, RightClickRippleShowBeforeDefault ? 25.0 : 100.0}
            };
            // Size, intensity, duration and ShowBefore are reverted together with the
            // RightClickRipple setter.
            _propertiesPanel.RevertEffect(EffectType.RightClickRipple, revertValuePairs, GetRevertPropertySetter(PropertyCategory.RightClickRipple));
        }

        /// <summary>
        /// Wraps RevertRightClickRipple as a command that can always execute.
        /// </summary>
        public ICommand RevertRightClickRippleCommand
        {
            get
            {
                return _RevertRightClickRippleCommand ??
                    (_RevertRightClickRippleCommand = new RelayCommand(
                        () => RevertRightClickRipple(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right ripple size.
        /// </summary>
        public ICommand RevertRightClickRippleSizeCommand
        {
            get
            {
                return _RevertRightClickRippleSizeCommand ??
                    (_RevertRightClickRippleSizeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleSize, RightClickRippleSizeDefault, GetRevertPropertySetter(PropertyCategory.RightClickRipple)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right ripple intensity.
        /// </summary>
        public ICommand RevertRightClickRippleIntensityCommand
        {
            get
            {
                return _RevertRightClickRippleIntensityCommand ??
                    (_RevertRightClickRippleIntensityCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleIntensity, RightClickRippleIntensityDefault, GetRevertPropertySetter(PropertyCategory.RightClickRipple)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right ripple duration.
        /// </summary>
        public ICommand RevertRightClickRippleDurationCommand
        {
            get
            {
                return _RevertRightClickRippleDurationCommand ??
                    (_RevertRightClickRippleDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleDuration, RightClickRippleDurationDefault, GetRevertPropertySetter(PropertyCategory.RightClickRipple)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right ripple ShowBefore value. A false default becomes 100.0.
        /// </summary>
        public ICommand RevertRightClickRippleShowBeforeCommand
        {
            get
            {
                return _RevertRightClickRippleShowBeforeCommand ??
                    (_RevertRightClickRippleShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleShowBefore, RightClickRippleShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.RightClickRipple)),
                        () => true));
            }
        }

        // -------------------------RightClickWarp-------------------------------------
        private void RevertRightClickWarp()
        {
            // Mirrors RevertLeftClickWarp with the right-click warp keys and defaults. The four
            // keys are distinct, so the Add calls in the initializer do not throw.
            var revertValuePairs = new Dictionary<PropertyType, double>()
            {
                {PropertyType.RightClickWarpSize, RightClickWarpSizeDefault},
                {PropertyType.RightClickWarpIntensity, RightClickWarpIntensityDefault},
                {PropertyType.RightClickWarpDuration, RightClickWarpDurationDefault},
                {PropertyType.RightClickWarpShowBefore, RightClickWarpShowBeforeDefault ? 25.0 : 100.0}
            };
            // EffectType.RightClickWarp and the RightClickWarp category setter keep this revert
            // apart from the left-click warp.
            _propertiesPanel.RevertEffect(EffectType.RightClickWarp, revertValuePairs, GetRevertPropertySetter(PropertyCategory.RightClickWarp));
        }

        /// <summary>
        /// Wraps RevertRightClickWarp as a cached command.
        /// </summary>
        public ICommand RevertRightClickWarpCommand
        {
            get
            {
                return _RevertRightClickWarpCommand ??
                    (_RevertRightClickWarpCommand = new RelayCommand(
                        () => RevertRightClickWarp(),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right warp size.
        /// </summary>
        public ICommand RevertRightClickWarpSizeCommand
        {
            get
            {
                return _RevertRightClickWarpSizeCommand ??
                    (_RevertRightClickWarpSizeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpSize, RightClickWarpSizeDefault, GetRevertPropertySetter(PropertyCategory.RightClickWarp)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right warp intensity.
        /// </summary>
        public ICommand RevertRightClickWarpIntensityCommand
        {
            get
            {
                return _RevertRightClickWarpIntensityCommand ??
                    (_RevertRightClickWarpIntensityCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpIntensity, RightClickWarpIntensityDefault, GetRevertPropertySetter(PropertyCategory.RightClickWarp)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right warp duration.
        /// </summary>
        public ICommand RevertRightClickWarpDurationCommand
        {
            get
            {
                return _RevertRightClickWarpDurationCommand ??
                    (_RevertRightClickWarpDurationCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpDuration, RightClickWarpDurationDefault, GetRevertPropertySetter(PropertyCategory.RightClickWarp)),
                        () => true));
            }
        }

        /// <summary>
        /// Resets only the right warp ShowBefore value with the shared 25.0 / 100.0 mapping.
        /// </summary>
        public ICommand RevertRightClickWarpShowBeforeCommand
        {
            get
            {
                return _RevertRightClickWarpShowBeforeCommand ??
                    (_RevertRightClickWarpShowBeforeCommand = new RelayCommand(
                        () => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpShowBefore, RightClickWarpShowBeforeDefault ? 25.0 : 100.0, GetRevertPropertySetter(PropertyCategory.RightClickWarp)),
                        () => true));
            }
        }

        // -------------------------RightClickScope-------------------------------------
        private void RevertRightClickScope()
        {
            // Begins with the right scope colour pairs. The indexer writes below then add the
            // non-colour defaults, or replace them if a key is already present.
            Dictionary<PropertyType, double> revertValuePairs = RightClickScopeColorDefaultValuePairs();
            revertValuePairs[PropertyType.RightClickScopeOpacity] = RightClickScopeOpacityDefault;
            revertValuePairs[PropertyType.RightClickScopeSize] = RightClickScopeSizeDefault;
            revertValuePairs[PropertyType.RightClickScopeDuration] = RightClickScopeDurationDefault;
            // True gives 25.0 and false gives 100.0, matching the single ShowBefore reverts.
            revertValuePairs[PropertyType.RightClickScopeShowBefore] = RightClickScopeShowBeforeDefault ? 25.0 : 100.0;
            // All right scope defaults are reset in one RevertEffect call with the RightClickScope
            // setter.
            _propertiesPanel.RevertEffect(EffectType.RightClickScope, revertValuePairs, GetRevertPropertySetter(PropertyCategory.RightClickScope));
        }

        /// <summary>
        /// Wraps RevertRightClickScope so one command restores colour, opacity, size, duration and
        /// ShowBefore together.
        /// </summary>
        public ICommand RevertRightClickScopeCommand
        {
            get
            {
                // As with every command here, the first read creates and caches the RelayCommand,
                // and later reads return that cached instance.
                return _RevertRightClickScopeCommand ??
                    (_RevertRightClickScopeCommand = new RelayCommand(
                        () => RevertRightClickScope(),
                        () => true));
            }
        }
    }
}
