/*
 * Binds the click-effect settings of the properties panel to the effect data: the left-click
 * target and sound, and the right-click rings, ripple, warp, scope and target. Each editable
 * property follows the same path. Its setter drops a value equal to the current one and stores the
 * new one in its backing field. It converts the value to the scale the panel keeps (percent to
 * fraction, a 0–255 channel to 0–1, a bool to a show-before percent, a sound type to a string) and
 * hands it to _propertiesPanel with the setter GetPropertySetter returns for that effect's
 * category. It then raises change notifications for itself and its revert-button flag. Revert
 * flags are computed on every read by comparing the current value with a Default property in the
 * panel's scale, and visibility flags are derived from the shared EffectsSelected and
 * EffectsOnSelectedMedia dictionaries plus ShowAllEffectsOnMedia.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows;

using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {
        #region LeftClickTargetShowBefore

        /// <summary>
        /// Three-state flag for the left-click target. True is pushed to the panel as 25 and false
        /// as 100 under LeftClickTargetShowBeforePercentage. Null is stored and announced, but
        /// nothing is pushed, so the panel keeps whatever percentage it already had. Example:
        /// setting true sends 25 through the LeftClickTarget setter.
        /// </summary>
        public bool? LeftClickTargetShowBefore {
            get {
                return _LeftClickTargetShowBefore;
            }
            set {
                // Equality on bool? is lifted, so null compared with null also returns early; a
                // binding that writes back the same value therefore never re-sends it to the
                // panel.
                if (_LeftClickTargetShowBefore == value) {
                    return;
                }
                _LeftClickTargetShowBefore = value;
                // The cast to bool below is reached only for a non-null value, so it cannot throw.
                if(_LeftClickTargetShowBefore != null) {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTargetShowBeforePercentage,
                        ((bool)_LeftClickTargetShowBefore) ? 25: 100, GetPropertySetter(PropertyCategory.LeftClickTarget));
                }
                // Both notifications are raised for null as well, so the revert flag is refreshed
                // in every case, not just when a value was pushed.
                OnPropertyChanged("LeftClickTargetShowBefore");
                OnPropertyChanged("ShowLeftClickTargetShowBeforeRevertButton");
            }
        }
        /// <summary>
        /// Plain auto-property with no notification: assigning a new default does not refresh
        /// ShowLeftClickTargetShowBeforeRevertButton until something raises that flag's change
        /// again.
        /// </summary>
        public bool LeftClickTargetShowBeforeDefault { get; set; }

        /// <summary>
        /// Compares bool? with bool through lifted inequality, so a null current value counts as
        /// different from either default and shows the revert button; true against a default of
        /// true hides it.
        /// </summary>
        public bool ShowLeftClickTargetShowBeforeRevertButton {
            get {
                return LeftClickTargetShowBefore != LeftClickTargetShowBeforeDefault;
            }
        }

        #endregion

        #region LeftClickSound

        /// <summary>
        /// True when the sound effect is in EffectsSelected, or when it is only on the selected
        /// media and ShowAllEffectsOnMedia is on. Example: not selected but present on the media
        /// shows the sound settings only while ShowAllEffectsOnMedia is true.
        /// </summary>
        public bool ShowLeftClickSoundProperties {
            get {
                return LeftClickSoundSelected ||
                       (ShowAllEffectsOnMedia && LeftClickSoundOnSelectedMedia);
            }
        }

        /// <summary>
        /// The three getters it names read the dictionaries directly and raise nothing themselves.
        /// Code that changes EffectsSelected or EffectsOnSelectedMedia has to call this, or bound
        /// views keep stale selection and visibility state.
        /// </summary>
        void UpdateLeftClickSoundState () {
            OnPropertyChanged("LeftClickSoundSelected");
            OnPropertyChanged("LeftClickSoundOnSelectedMedia");
            OnPropertyChanged("ShowLeftClickSoundProperties");
        }

        /// <summary>
        /// True only while the effect type is a key in EffectsSelected; the value stored under that
        /// key is not consulted.
        /// </summary>
        public bool LeftClickSoundSelected {
            get {
                return EffectsSelected.ContainsKey(EffectType.LeftClickSound);
            }
        }
          
        /// <summary>
        /// Same key test against EffectsOnSelectedMedia, which feeds the ShowAllEffectsOnMedia
        /// branch of the visibility flag.
        /// </summary>
        public bool LeftClickSoundOnSelectedMedia {
            get {
                return EffectsOnSelectedMedia.ContainsKey(EffectType.LeftClickSound);
            }
        }

        /// <summary>
        /// The private setter raises no notification, so a view that bound before a new collection
        /// is assigned keeps the old instance; additions and removals inside the collection are
        /// reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ClickSoundBoxItem> LeftClickSoundOptions {
            get {
                return _LeftClickSoundOptions;
            }
            private set {
                _LeftClickSoundOptions = value;
            }
        }

        /// <summary>
        /// Pushed to the panel as the string from ConvertClickSoundTypeToString rather than as the
        /// enum, under the LeftClickSound category.
        /// </summary>
        public ClickSoundType LeftClickSoundType {
            get {
                return _LeftClickSoundType;
            }
            set {
                // Enum comparison, so reselecting the current sound type does nothing.
                if (_LeftClickSoundType == value) {
                    return;
                }
                _LeftClickSoundType = value;
                _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.LeftClickSoundType, ConvertClickSoundTypeToString (_LeftClickSoundType), GetPropertySetter(PropertyCategory.LeftClickSound));
                OnPropertyChanged("LeftClickSoundType");
                OnPropertyChanged("ShowLeftClickSoundTypeRevertButton");
            }
        }
        /// <summary>
        /// Held as the same enum type as the current value, so the revert check needs no
        /// conversion.
        /// </summary>
        public ClickSoundType LeftClickSoundTypeDefault { get; set; }

        /// <summary>
        /// Direct enum inequality: any sound type other than the default shows the revert button.
        /// </summary>
        public bool ShowLeftClickSoundTypeRevertButton {
            get {
                return LeftClickSoundType != LeftClickSoundTypeDefault;
            }
        }

        /// <summary>
        /// Held in percent for the view and pushed as a fraction: a volume of 50 becomes 0.5 under
        /// LeftClickSoundVolumePercent.
        /// </summary>
        public double LeftClickSoundVolume {
            get {
                return _LeftClickSoundVolume;
            }
            set {
                // Exact double comparison: any difference, however small, is pushed to the panel.
                if (_LeftClickSoundVolume == value) {
                    return;
                }
                _LeftClickSoundVolume = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickSoundVolumePercent, _LeftClickSoundVolume/100, GetPropertySetter(PropertyCategory.LeftClickSound));
                OnPropertyChanged("LeftClickSoundVolume");
                OnPropertyChanged("ShowLeftClickSoundVolumeRevertButton");
            }
        }
        /// <summary>
        /// Kept as a fraction in the panel's scale, unlike LeftClickSoundVolume, which is in
        /// percent.
        /// </summary>
        public double LeftClickSoundVolumeDefault { get; set; }

        /// <summary>
        /// Scales the fractional default to percent before comparing. A default of 0.8 becomes 80,
        /// so a volume of 80 hides the button and 75 shows it. The result of ValuesCloseEnough is
        /// negated so the flag is true when the values differ.
        /// </summary>
        public bool ShowLeftClickSoundVolumeRevertButton {
            get {
                return ValuesCloseEnough(LeftClickSoundVolume, LeftClickSoundVolumeDefault * 100, 0) == false;
            }
        }

        #endregion

        #region RightClickRings

        /// <summary>
        /// Same visibility rule as the sound group, applied to the rings effect.
        /// </summary>
        public bool ShowRightClickRingsProperties {
            get {
                return RightClickRingsSelected || (ShowAllEffectsOnMedia && RightClickRingsOnSelectedMedia);
            }
        }

        /// <summary>
        /// Refreshes the three rings flags; like the sound version, it is the only change signal
        /// these derived getters get in this file.
        /// </summary>
        void UpdateRightClickRingsState () {
            OnPropertyChanged("RightClickRingsSelected");
            OnPropertyChanged("RightClickRingsOnSelectedMedia");
            OnPropertyChanged("ShowRightClickRingsProperties");
        }

        public bool RightClickRingsSelected {
            get {
                return EffectsSelected.ContainsKey(EffectType.RightClickRings);
            }
        }

        public bool RightClickRingsOnSelectedMedia {
            get {
                return EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickRings);
            }
        }

        /// <summary>
        /// Pushes all three channels in one ChangeEffectDoublePropertyValues call with the
        /// RightClickRings setter. Each channel is scaled from 0–255 to 0–1, so R 255 gives 1.0 and
        /// R 128 gives about 0.502. The alpha channel is not pushed.
        /// </summary>
        public Color RightClickRingsColor {
            get {
                return _RightClickRingsColor;
            }
            set {
                // Color equality takes the alpha channel into account, so a change in alpha alone
                // passes this guard and re-sends the same three RGB values.
                if (_RightClickRingsColor == value) {
                    return;
                }
                _RightClickRingsColor = value;
                // Casting the byte to double before dividing keeps the fraction; integer division
                // would give 0 for every channel below 255.
                Dictionary <PropertyType, double> newValues = new Dictionary<PropertyType, double>
                {
                    {PropertyType.RightClickRingsRed, ((double)value.R/255)},
                    {PropertyType.RightClickRingsGreen, ((double)value.G/255)},
                    {PropertyType.RightClickRingsBlue, ((double)value.B/255)},
                };
                _propertiesPanel.ChangeEffectDoublePropertyValues(newValues, GetPropertySetter(PropertyCategory.RightClickRings));
                OnPropertyChanged("RightClickRingsColor");
                OnPropertyChanged("ShowRightClickRingsColorRevertButton");
            }
        }

        /// <summary>
        /// A view-only flag: it goes through SetProperty rather than the hand-written setter
        /// pattern and is never sent to the panel.
        /// </summary>
        public bool ShowRightClickRingsColorSwatch {
            get {
                return _showRightClickRingsColorSwatch;
            }
            set {
                SetProperty(ref _showRightClickRingsColorSwatch, value);
            }
        }

        /// <summary>
        /// Defaults are fractions in 0–1, the scale the panel stores, not 0–255.
        /// </summary>
        public double RightClickRingsColorRedDefault { get; set; }
        public double RightClickRingsColorGreenDefault { get; set; }
        public double RightClickRingsColorBlueDefault { get; set; }

        /// <summary>
        /// Scales each default back to 0–255 and rounds with Convert.ToInt32, which rounds to the
        /// nearest integer with ties going to the even one. A default of 0.5 gives 127.5, which
        /// rounds to 128, so a channel of 128 matches. Any single differing channel shows the
        /// button; alpha is not compared.
        /// </summary>
        public bool ShowRightClickRingsColorRevertButton {
            get {
                return ((RightClickRingsColor.R != Convert.ToInt32(RightClickRingsColorRedDefault * 255)) ||
                                (RightClickRingsColor.G != Convert.ToInt32(RightClickRingsColorGreenDefault * 255)) ||
                                (RightClickRingsColor.B != Convert.ToInt32(RightClickRingsColorBlueDefault * 255)));
            }
        }

        /// <summary>
        /// Percent in the view, fraction in the panel: an opacity of 40 is pushed as 0.4 under
        /// RightClickRingsOpacityPercent.
        /// </summary>
        public double RightClickRingsOpacity {
            get {
                return _RightClickRingsOpacity;
            }
            set {
                // Setting the same opacity again is dropped here, so nothing is pushed and no
                // notification is raised.
                if (_RightClickRingsOpacity == value) {
                    return;
                }
                _RightClickRingsOpacity = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsOpacityPercent, _RightClickRingsOpacity / 100, GetPropertySetter(PropertyCategory.RightClickRings));
                OnPropertyChanged("RightClickRingsOpacity");
                OnPropertyChanged("ShowRightClickRingsOpacityRevertButton");
            }
        }
        /// <summary>
        /// A fraction, matching what the setter pushes, not the percent the property itself holds.
        /// </summary>
        public double RightClickRingsOpacityDefault { get; set; }

        /// <summary>
        /// Scales the default by 100 before comparing, as with the sound volume: a default of 0.4
        /// becomes 40, so an opacity of 40 hides the button.
        /// </summary>
        public bool ShowRightClickRingsOpacityRevertButton {
            get {
                return ValuesCloseEnough(RightClickRingsOpacity, RightClickRingsOpacityDefault * 100, 0) == false;
            }
        }

        /// <summary>
        /// Pushed unscaled, so the view and the panel use the same unit for the ring size.
        /// </summary>
        public double RightClickRingsSize {
            get {
                return _RightClickRingsSize;
            }
            set {
                if (_RightClickRingsSize == value) {
                    return;
                }
                _RightClickRingsSize = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsSize, _RightClickRingsSize, GetPropertySetter(PropertyCategory.RightClickRings));
                OnPropertyChanged("RightClickRingsSize");
                OnPropertyChanged("ShowRightClickRingsSizeRevertButton");
            }
        }
        public double RightClickRingsSizeDefault { get; set; }

        /// <summary>
        /// No scaling: the size default is kept in the same unit as the current value.
        /// </summary>
        public bool ShowRightClickRingsSizeRevertButton {
            get {
                return ValuesCloseEnough(RightClickRingsSize, RightClickRingsSizeDefault, 0) == false;
            }
        }

        /// <summary>
        /// Ring width is also pushed without conversion, under the RightClickRings category.
        /// </summary>
        public double RightClickRingsWidth {
            get {
                return _RightClickRingsWidth;
            }
            set {
                if (_RightClickRingsWidth == value) {
                    return;
                }
                _RightClickRingsWidth = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsWidth, _RightClickRingsWidth, GetPropertySetter(PropertyCategory.RightClickRings));
                OnPropertyChanged("RightClickRingsWidth");
                OnPropertyChanged("ShowRightClickRingsWidthRevertButton");
            }
        }
        public double RightClickRingsWidthDefault { get; set; }

        /// <summary>
        /// Uses the two-argument form of ValuesCloseEnough, while the size and opacity checks pass
        /// 0 as a third argument.
        /// </summary>
        public bool ShowRightClickRingsWidthRevertButton {
            get {
                return ValuesCloseEnough(RightClickRingsWidth, RightClickRingsWidthDefault) == false;
            }
        }

        /// <summary>
        /// Pushed as-is under RightClickRingsDurationInMilliseconds, so this property holds the
        /// same number the panel stores.
        /// </summary>
        public double RightClickRingsDuration {
            get {
                return _RightClickRingsDuration;
            }
            set {
                if (_RightClickRingsDuration == value) {
                    return;
                }
                _RightClickRingsDuration = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsDurationInMilliseconds, _RightClickRingsDuration, GetPropertySetter(PropertyCategory.RightClickRings));
                OnPropertyChanged("RightClickRingsDuration");
                OnPropertyChanged("ShowRightClickRingsDurationRevertButton");
            }
        }
        public double RightClickRingsDurationDefault { get; set; }

        /// <summary>
        /// Compared directly with the default, in the same unit, using the two-argument
        /// ValuesCloseEnough.
        /// </summary>
        public bool ShowRightClickRingsDurationRevertButton {
            get {
                return ValuesCloseEnough(RightClickRingsDuration, RightClickRingsDurationDefault) == false;
            }
        }

        /// <summary>
        /// Same three-state mapping as LeftClickTargetShowBefore. True sends 25 and false sends 100
        /// to RightClickRingsShowBeforePercent, while null is stored and announced without a push.
        /// </summary>
        public bool? RightClickRingsShowBefore {
            get {
                return _RightClickRingsShowBefore;
            }
            set {
                if (_RightClickRingsShowBefore == value) {
                    return;
                }
                _RightClickRingsShowBefore = value;
                if (_RightClickRingsShowBefore != null) {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRingsShowBeforePercent,
                        ((bool)_RightClickRingsShowBefore) ? 25 : 100, GetPropertySetter(PropertyCategory.RightClickRings));
                }
                OnPropertyChanged("RightClickRingsShowBefore");
                OnPropertyChanged("ShowRightClickRingsShowBeforeRevertButton");
            }
        }
        public bool RightClickRingsShowBeforeDefault { get; set; }

        /// <summary>
        /// A null current value always shows the revert button, because null differs from either
        /// bool default.
        /// </summary>
        public bool ShowRightClickRingsShowBeforeRevertButton {
            get {
                return RightClickRingsShowBefore != RightClickRingsShowBeforeDefault;
            }
        }

        #endregion

        #region RightClickRipple

        /// <summary>
        /// Ripple settings are visible when the ripple is selected, or when it is on the selected
        /// media while ShowAllEffectsOnMedia is on.
        /// </summary>
        public bool ShowRightClickRippleProperties {
            get {
                return RightClickRippleSelected || (ShowAllEffectsOnMedia && RightClickRippleOnSelectedMedia);
            }
        }

        /// <summary>
        /// Raises the ripple selection and visibility flags, which read the shared dictionaries and
        /// cannot signal their own changes.
        /// </summary>
        void UpdateRightClickRippleState () {
            OnPropertyChanged("RightClickRippleSelected");
            OnPropertyChanged("RightClickRippleOnSelectedMedia");
            OnPropertyChanged("ShowRightClickRippleProperties");
        }

        /// <summary>
        /// Key test only: the ripple counts as selected whenever EffectType.RightClickRipple is
        /// present in EffectsSelected.
        /// </summary>
        public bool RightClickRippleSelected {
            get {
                return EffectsSelected.ContainsKey(EffectType.RightClickRipple);
            }
        }

        public bool RightClickRippleOnSelectedMedia {
            get {
                return EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickRipple);
            }
        }

        /// <summary>
        /// Ripple size is pushed unscaled with the RightClickRipple setter.
        /// </summary>
        public double RightClickRippleSize {
            get {
                return _RightClickRippleSize;
            }
            set {
                if (_RightClickRippleSize == value) {
                    return;
                }
                _RightClickRippleSize = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleSize, _RightClickRippleSize, GetPropertySetter(PropertyCategory.RightClickRipple));
                OnPropertyChanged("RightClickRippleSize");
                OnPropertyChanged("ShowRightClickRippleSizeRevertButton");
            }
        }
        public double RightClickRippleSizeDefault { get; set; }

        /// <summary>
        /// Same-unit comparison with the ripple size default.
        /// </summary>
        public bool ShowRightClickRippleSizeRevertButton {
            get {
                return ValuesCloseEnough(RightClickRippleSize, RightClickRippleSizeDefault, 0) == false;
            }
        }

        /// <summary>
        /// Intensity carries no conversion: the panel receives exactly the value the view set.
        /// </summary>
        public double RightClickRippleIntensity {
            get {
                return _RightClickRippleIntensity;
            }
            set {
                if (_RightClickRippleIntensity == value) {
                    return;
                }
                _RightClickRippleIntensity = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleIntensity, _RightClickRippleIntensity, GetPropertySetter(PropertyCategory.RightClickRipple));
                OnPropertyChanged("RightClickRippleIntensity");
                OnPropertyChanged("ShowRightClickRippleIntensityRevertButton");
            }
        }
        public double RightClickRippleIntensityDefault { get; set; }

        /// <summary>
        /// The revert flag is true whenever ValuesCloseEnough reports the intensity and its default
        /// as not matching.
        /// </summary>
        public bool ShowRightClickRippleIntensityRevertButton {
            get {
                return ValuesCloseEnough(RightClickRippleIntensity, RightClickRippleIntensityDefault) == false;
            }
        }

        /// <summary>
        /// Unscaled duration pushed under RightClickRippleDurationInMilliseconds.
        /// </summary>
        public double RightClickRippleDuration {
            get {
                return _RightClickRippleDuration;
            }
            set {
                if (_RightClickRippleDuration == value) {
                    return;
                }
                _RightClickRippleDuration = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleDurationInMilliseconds, _RightClickRippleDuration, GetPropertySetter(PropertyCategory.RightClickRipple));
                OnPropertyChanged("RightClickRippleDuration");
                OnPropertyChanged("ShowRightClickRippleDurationRevertButton");
            }
        }
        public double RightClickRippleDurationDefault { get; set; }

        public bool ShowRightClickRippleDurationRevertButton {
            get {
                return ValuesCloseEnough(RightClickRippleDuration, RightClickRippleDurationDefault) == false;
            }
        }

        /// <summary>
        /// True maps to 25 and false to 100 under RightClickRippleShowBeforePercent; null skips the
        /// push but still raises both notifications.
        /// </summary>
        public bool? RightClickRippleShowBefore {
            get {
                return _RightClickRippleShowBefore;
            }
            set {
                if (_RightClickRippleShowBefore == value) {
                    return;
                }
                _RightClickRippleShowBefore = value;
                if (_RightClickRippleShowBefore != null) {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleShowBeforePercent,
                        ((bool)_RightClickRippleShowBefore) ? 25 : 100, GetPropertySetter(PropertyCategory.RightClickRipple));
                }
                OnPropertyChanged("RightClickRippleShowBefore");
                OnPropertyChanged("ShowRightClickRippleShowBeforeRevertButton");
            }
        }
        public bool RightClickRippleShowBeforeDefault { get; set; }

        /// <summary>
        /// Lifted bool? inequality: null always shows the revert button.
        /// </summary>
        public bool ShowRightClickRippleShowBeforeRevertButton {
            get {
                return RightClickRippleShowBefore != RightClickRippleShowBeforeDefault;
            }
        }

        #endregion

        #region RightClickWarp

        /// <summary>
        /// Warp settings are visible when the warp is selected, or when it is only on the selected
        /// media while ShowAllEffectsOnMedia is true.
        /// </summary>
        public bool ShowRightClickWarpProperties {
            get {
                return RightClickWarpSelected || (ShowAllEffectsOnMedia && RightClickWarpOnSelectedMedia);
            }
        }

        /// <summary>
        /// Must follow any change to the effect dictionaries for the warp flags to refresh in bound
        /// views.
        /// </summary>
        void UpdateRightClickWarpState () {
            OnPropertyChanged("RightClickWarpSelected");
            OnPropertyChanged("RightClickWarpOnSelectedMedia");
            OnPropertyChanged("ShowRightClickWarpProperties");
        }

        public bool RightClickWarpSelected {
            get {
                return EffectsSelected.ContainsKey(EffectType.RightClickWarp);
            }
        }

        public bool RightClickWarpOnSelectedMedia {
            get {
                return EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickWarp);
            }
        }

        /// <summary>
        /// Warp size goes to the panel unchanged, with the setter for the RightClickWarp category.
        /// </summary>
        public double RightClickWarpSize {
            get {
                return _RightClickWarpSize;
            }
            set {
                if (_RightClickWarpSize == value) {
                    return;
                }
                _RightClickWarpSize = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpSize, _RightClickWarpSize, GetPropertySetter(PropertyCategory.RightClickWarp));
                OnPropertyChanged("RightClickWarpSize");
                OnPropertyChanged("ShowRightClickWarpSizeRevertButton");
            }
        }
        public double RightClickWarpSizeDefault { get; set; }

        public bool ShowRightClickWarpSizeRevertButton {
            get {
                return ValuesCloseEnough(RightClickWarpSize, RightClickWarpSizeDefault, 0) == false;
            }
        }

        /// <summary>
        /// Warp intensity, like ripple intensity, is passed through without scaling.
        /// </summary>
        public double RightClickWarpIntensity {
            get {
                return _RightClickWarpIntensity;
            }
            set {
                if (_RightClickWarpIntensity == value) {
                    return;
                }
                _RightClickWarpIntensity = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpIntensity, _RightClickWarpIntensity, GetPropertySetter(PropertyCategory.RightClickWarp));
                OnPropertyChanged("RightClickWarpIntensity");
                OnPropertyChanged("ShowRightClickWarpIntensityRevertButton");
            }
        }
        public double RightClickWarpIntensityDefault { get; set; }

        public bool ShowRightClickWarpIntensityRevertButton {
            get {
                return ValuesCloseEnough(RightClickWarpIntensity, RightClickWarpIntensityDefault) == false;
            }
        }

        /// <summary>
        /// Duration is pushed as the same number the view holds, under
        /// RightClickWarpDurationInMilliseconds.
        /// </summary>
        public double RightClickWarpDuration {
            get {
                return _RightClickWarpDuration;
            }
            set {
                if (_RightClickWarpDuration == value) {
                    return;
                }
                _RightClickWarpDuration = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpDurationInMilliseconds, _RightClickWarpDuration, GetPropertySetter(PropertyCategory.RightClickWarp));
                OnPropertyChanged("RightClickWarpDuration");
                OnPropertyChanged("ShowRightClickWarpDurationRevertButton");
            }
        }
        public double RightClickWarpDurationDefault { get; set; }

        public bool ShowRightClickWarpDurationRevertButton {
            get {
                return ValuesCloseEnough(RightClickWarpDuration, RightClickWarpDurationDefault) == false;
            }
        }

        /// <summary>
        /// Same mapping as the other show-before flags: true gives 25, false gives 100, and null
        /// leaves the panel untouched.
        /// </summary>
        public bool? RightClickWarpShowBefore {
            get {
                return _RightClickWarpShowBefore;
            }
            set {
                if (_RightClickWarpShowBefore == value) {
                    return;
                }
                _RightClickWarpShowBefore = value;
                if (_RightClickWarpShowBefore != null) {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpShowBeforePercent,
                        ((bool)_RightClickWarpShowBefore) ? 25 : 100, GetPropertySetter(PropertyCategory.RightClickWarp));
                }
                OnPropertyChanged("RightClickWarpShowBefore");
                OnPropertyChanged("ShowRightClickWarpShowBeforeRevertButton");
            }
        }
        public bool RightClickWarpShowBeforeDefault { get; set; }

        public bool ShowRightClickWarpShowBeforeRevertButton {
            get {
                return RightClickWarpShowBefore != RightClickWarpShowBeforeDefault;
            }
        }

        #endregion

        #region RightClickScope

        /// <summary>
        /// Scope settings are visible when the scope is selected, or when it is only on the
        /// selected media while ShowAllEffectsOnMedia is on.
        /// </summary>
        public bool ShowRightClickScopeProperties {
            get {
                return RightClickScopeSelected || (ShowAllEffectsOnMedia && RightClickScopeOnSelectedMedia);
            }
        }

        /// <summary>
        /// Refreshes the scope selection and visibility flags after the effect dictionaries change.
        /// </summary>
        void UpdateRightClickScopeState () {
            OnPropertyChanged("RightClickScopeSelected");
            OnPropertyChanged("RightClickScopeOnSelectedMedia");
            OnPropertyChanged("ShowRightClickScopeProperties");
        }

        public bool RightClickScopeSelected {
            get {
                return EffectsSelected.ContainsKey(EffectType.RightClickScope);
            }
        }

        public bool RightClickScopeOnSelectedMedia {
            get {
                return EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickScope);
            }
        }

        /// <summary>
        /// Sends red, green and blue together as 0–1 fractions with the RightClickScope setter; for
        /// example, R 64 is sent as about 0.251. Alpha is not sent.
        /// </summary>
        public Color RightClickScopeColor {
            get {
                return _RightClickScopeColor;
            }
            set {
                if (_RightClickScopeColor == value) {
                    return;
                }
                _RightClickScopeColor = value;
                // The double cast keeps each channel fractional; without it every channel below
                // 255 would become 0.
                Dictionary<PropertyType, double> newValues = new Dictionary<PropertyType, double>
                {
                    {PropertyType.RightClickScopeRed, ((double)value.R/255)},
                    {PropertyType.RightClickScopeGreen, ((double)value.G/255)},
                    {PropertyType.RightClickScopeBlue, ((double)value.B/255)},
                };
                _propertiesPanel.ChangeEffectDoublePropertyValues(newValues, GetPropertySetter(PropertyCategory.RightClickScope));
                OnPropertyChanged("RightClickScopeColor");
                OnPropertyChanged("ShowRightClickScopeColorRevertButton");
            }
        }

        /// <summary>
        /// A UI-only flag set through SetProperty; the panel never sees it.
        /// </summary>
        public bool ShowRightClickScopeColorSwatch {
            get {
                return _showRightClickScopeColorSwatch;
            }
            set {
                SetProperty(ref _showRightClickScopeColorSwatch, value);
            }
        }

        public double RightClickScopeColorRedDefault { get; set; }
        public double RightClickScopeColorGreenDefault { get; set; }
        public double RightClickScopeColorBlueDefault { get; set; }

        /// <summary>
        /// Each fractional default is turned back into a 0–255 integer before comparing. A default
        /// of 0.2 gives 51.0, so a channel of 51 matches and any other value shows the button.
        /// </summary>
        public bool ShowRightClickScopeColorRevertButton {
            get {
                return ((RightClickScopeColor.R != Convert.ToInt32(RightClickScopeColorRedDefault * 255)) ||
                                (RightClickScopeColor.G != Convert.ToInt32(RightClickScopeColorGreenDefault * 255)) ||
                                (RightClickScopeColor.B != Convert.ToInt32(RightClickScopeColorBlueDefault * 255)));
            }
        }

        /// <summary>
        /// A scope opacity of 75 is pushed as 0.75 under RightClickScopeOpacityPercent.
        /// </summary>
        public double RightClickScopeOpacity {
            get {
                return _RightClickScopeOpacity;
            }
            set {
                if (_RightClickScopeOpacity == value) {
                    return;
                }
                _RightClickScopeOpacity = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeOpacityPercent, _RightClickScopeOpacity / 100, GetPropertySetter(PropertyCategory.RightClickScope));
                OnPropertyChanged("RightClickScopeOpacity");
                OnPropertyChanged("ShowRightClickScopeOpacityRevertButton");
            }
        }
        public double RightClickScopeOpacityDefault { get; set; }

        /// <summary>
        /// The default is stored as a fraction and multiplied by 100 here: 0.75 becomes 75, which
        /// matches an opacity of 75.
        /// </summary>
        public bool ShowRightClickScopeOpacityRevertButton {
            get {
                return ValuesCloseEnough(RightClickScopeOpacity, RightClickScopeOpacityDefault * 100, 0) == false;
            }
        }

        /// <summary>
        /// Pushed unscaled, like the other effects' sizes.
        /// </summary>
        public double RightClickScopeSize {
            get {
                return _RightClickScopeSize;
            }
            set {
                if (_RightClickScopeSize == value) {
                    return;
                }
                _RightClickScopeSize = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeSize, _RightClickScopeSize, GetPropertySetter(PropertyCategory.RightClickScope));
                OnPropertyChanged("RightClickScopeSize");
                OnPropertyChanged("ShowRightClickScopeSizeRevertButton");
            }
        }
        public double RightClickScopeSizeDefault { get; set; }

        public bool ShowRightClickScopeSizeRevertButton {
            get {
                return ValuesCloseEnough(RightClickScopeSize, RightClickScopeSizeDefault, 0) == false;
            }
        }

        /// <summary>
        /// The scope duration is passed through under RightClickScopeDurationInMilliseconds without
        /// conversion.
        /// </summary>
        public double RightClickScopeDuration {
            get {
                return _RightClickScopeDuration;
            }
            set {
                if (_RightClickScopeDuration == value) {
                    return;
                }
                _RightClickScopeDuration = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeDurationInMilliseconds, _RightClickScopeDuration, GetPropertySetter(PropertyCategory.RightClickScope));
                OnPropertyChanged("RightClickScopeDuration");
                OnPropertyChanged("ShowRightClickScopeDurationRevertButton");
            }
        }
        public double RightClickScopeDurationDefault { get; set; }

        public bool ShowRightClickScopeDurationRevertButton {
            get {
                return ValuesCloseEnough(RightClickScopeDuration, RightClickScopeDurationDefault) == false;
            }
        }

        /// <summary>
        /// True sends 25 and false sends 100 to RightClickScopeShowBeforePercent; null is stored
        /// and announced only.
        /// </summary>
        public bool? RightClickScopeShowBefore {
            get {
                return _RightClickScopeShowBefore;
            }
            set {
                if (_RightClickScopeShowBefore == value) {
                    return;
                }
                _RightClickScopeShowBefore = value;
                if (_RightClickScopeShowBefore != null) {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeShowBeforePercent,
                        ((bool)_RightClickScopeShowBefore) ? 25 : 100, GetPropertySetter(PropertyCategory.RightClickScope));
                }
                OnPropertyChanged("RightClickScopeShowBefore");
                OnPropertyChanged("ShowRightClickScopeShowBeforeRevertButton");
            }
        }
        public bool RightClickScopeShowBeforeDefault { get; set; }

        /// <summary>
        /// Null differs from either default under lifted inequality, so it shows the revert button.
        /// </summary>
        public bool ShowRightClickScopeShowBeforeRevertButton {
            get {
                return RightClickScopeShowBefore != RightClickScopeShowBeforeDefault;
            }
        }

        #endregion

        #region RightClickTarget

        /// <summary>
        /// Target settings are visible when the target is selected, or when it is only on the
        /// selected media while ShowAllEffectsOnMedia is true.
        /// </summary>
        public bool ShowRightClickTargetProperties {
            get {
                return RightClickTargetSelected || (ShowAllEffectsOnMedia && RightClickTargetOnSelectedMedia);
            }
        }

        /// <summary>
        /// Raises the target flags; without this call the getters that read the dictionaries stay
        /// stale in the view.
        /// </summary>
        void UpdateRightClickTargetState () {
            OnPropertyChanged("RightClickTargetSelected");
            OnPropertyChanged("RightClickTargetOnSelectedMedia");
            OnPropertyChanged("ShowRightClickTargetProperties");
        }

        public bool RightClickTargetSelected {
            get {
                return EffectsSelected.ContainsKey(EffectType.RightClickTarget);
            }
        }

        public bool RightClickTargetOnSelectedMedia {
            get {
                return EffectsOnSelectedMedia.ContainsKey(EffectType.RightClickTarget);
            }
        }

        /// <summary>
        /// Converts each channel to 0–1 and pushes all three in one call with the RightClickTarget
        /// setter; B 0 is sent as 0.0. Alpha is ignored.
        /// </summary>
        public Color RightClickTargetColor {
            get {
                return _RightClickTargetColor;
            }
            set {
                if (_RightClickTargetColor == value) {
                    return;
                }
                _RightClickTargetColor = value;
                Dictionary<PropertyType, double> newValues = new Dictionary<PropertyType, double>
                {
                    {PropertyType.RightClickTargetRed, ((double)value.R/255)},
                    {PropertyType.RightClickTargetGreen, ((double)value.G/255)},
                    {PropertyType.RightClickTargetBlue, ((double)value.B/255)},
                };
                _propertiesPanel.ChangeEffectDoublePropertyValues(newValues, GetPropertySetter(PropertyCategory.RightClickTarget));
                OnPropertyChanged("RightClickTargetColor");
                OnPropertyChanged("ShowRightClickTargetColorRevertButton");
            }
        }

        /// <summary>
        /// Swatch visibility is local to the view model and goes through SetProperty only.
        /// </summary>
        public bool ShowRightClickTargetColorSwatch {
            get {
                return _showRightClickTargetColorSwatch;
            }
            set {
                SetProperty(ref _showRightClickTargetColorSwatch, value);
            }
        }

        public double RightClickTargetColorRedDefault { get; set; }
        public double RightClickTargetColorGreenDefault { get; set; }
        public double RightClickTargetColorBlueDefault { get; set; }

        /// <summary>
        /// Rescales each default with Convert.ToInt32. A default of 1.0 gives 255, so a fully
        /// saturated channel matches, and one differing channel is enough to show the button.
        /// </summary>
        public bool ShowRightClickTargetColorRevertButton {
            get {
                return ((RightClickTargetColor.R != Convert.ToInt32(RightClickTargetColorRedDefault * 255)) ||
                                (RightClickTargetColor.G != Convert.ToInt32(RightClickTargetColorGreenDefault * 255)) ||
                                (RightClickTargetColor.B != Convert.ToInt32(RightClickTargetColorBlueDefault * 255)));
            }
        }

        /// <summary>
        /// A target opacity of 60 in the view is pushed as 0.6 under
        /// RightClickTargetOpacityPercent.
        /// </summary>
        public double RightClickTargetOpacity {
            get {
                return _RightClickTargetOpacity;
            }
            set {
                if (_RightClickTargetOpacity == value) {
                    return;
                }
                _RightClickTargetOpacity = value;
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickTargetOpacityPercent, _RightClickTargetOpacity / 100, GetPropertySetter(PropertyCategory.RightClickTarget));
                OnPropertyChanged("RightClickTargetOpacity");
                OnPropertyChanged("ShowRightClickTargetOpacityRevertButton");
            }
        }
        public double RightClickTargetOpacityDefault { get; set; }

        /// <summary>
        /// Multiplies the fractional default by 100 so that both sides are in percent before
        /// comparing.
        /// </summary>
        public bool ShowRightClickTargetOpacityRevertButton {
            get {
                return ValuesCloseEnough(RightClickTargetOpacity, RightClickTargetOpacityDefault * 100, 0) == false;
            }
        }

        #endregion
    }
}
