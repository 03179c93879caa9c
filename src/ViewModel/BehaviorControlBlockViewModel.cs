/*
 * Holds one editable row of a behavior section and turns each value the person changes into editor
 * calls. The constructors fix the row's shape: an attribute (a real BehaviorAttributeType and a
 * null ParameterName) or a style parameter (None and a name), shown by a combo box or a slider.
 * The Populate methods then fill the lists and record which enum SelectedComboBoxItem stands for.
 * Every setter first stores the value and raises change notification, and sends only while the
 * section is neither constructing nor updating, so values the section merges in are not sent back
 * to the editor. Every send and revert goes through Edit, which runs the change for each behavior
 * id of the section inside one history freeze.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.ViewModel.Behaviors;

namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// One row of a behavior tab: the style, the type and character order, the movement, a slider, the loops or a
    /// style parameter. The section view merges the values of the section's behaviors into it while the section is
    /// constructing or updating; any other change comes from the person and goes to the editor for every behavior
    /// of the section, in one undo step.
    /// </summary>
    public class BehaviorControlBlockViewModel : ViewModelBase
    {
        /// <summary>
        /// Decides which enum SelectedComboBoxItem reads. The last Populate call sets it; it stays
        /// None on a slider row, so the getter returns null there.
        /// </summary>
        private enum ComboBoxKind { None, Style, RenderType, Movement, Direction }

        /// <summary>
        /// Supplies the behavior ids, the editor calls (PropertiesPanel), the property setters, the
        /// history freezer and the constructing and updating flags that gate every send.
        /// </summary>
        private readonly BehaviorSectionViewModel _section;
        private ComboBoxKind _comboBoxKind;
        private double _value;
        /// <summary>
        /// Starts at false rather than null, so a new loop block shows a cleared check box and not
        /// the mixed state.
        /// </summary>
        private bool? _isChecked = false;
        private bool _revertable;
        private bool _showSliderBlock;
        private BehaviorStyleType _behaviorStyleType;
        private BehaviorRenderType _behaviorRenderType;
        private BehaviorCharacterOrderType _behaviorCharacterOrderType;
        private BehaviorMovementType _behaviorMovementType;
        private BehaviorDirectionType _behaviorDirectionType;

        #region Constructors

        /// <summary>An attribute shown by a combo box: the style, the type and character order, the movement.</summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType,
                                             BehaviorSectionViewModel section, string displayName)
            : this(subBehaviorType, attributeType, null, section, displayName)
        {
        }

        /// <summary>An attribute shown by a slider; showCheckBox adds the loop-forever check box.</summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType,
                                             BehaviorSectionViewModel section, string displayName,
                                             double minValue, double maxValue, bool showCheckBox = false, bool showSliderBlock = true)
            : this(subBehaviorType, attributeType, null, section, displayName)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            ShowCheckBox = showCheckBox;
            // Written to the field rather than the property, so no change notification is raised
            // while the block is being built.
            _showSliderBlock = showSliderBlock;
        }

        /// <summary>A style parameter shown by a combo box: a direction or a movement.</summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName,
                                             BehaviorSectionViewModel section, string displayName)
            : this(subBehaviorType, BehaviorAttributeType.None, parameterName, section, displayName)
        {
        }

        /// <summary>A numeric style parameter shown by a slider.</summary>
        public BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, string parameterName,
                                             BehaviorSectionViewModel section, string displayName, double minValue, double maxValue)
            : this(subBehaviorType, BehaviorAttributeType.None, parameterName, section, displayName)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            // A parameter slider is always visible; only the attribute slider constructor lets the
            // caller hide the slider block.
            _showSliderBlock = true;
        }

        private BehaviorControlBlockViewModel(SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType, string parameterName,
                                              BehaviorSectionViewModel section, string displayName)
        {
            // Every send and revert goes through the section, so a null one is refused here rather
            // than at the first edit.
            _section = section ?? throw new ArgumentNullException(nameof(section));
            SubBehaviorType = subBehaviorType;
            BehaviorAttributeType = attributeType;
            // Exactly one of the two identifies the row: the attribute constructors pass a null
            // name and the parameter ones pass None. Value, BehaviorMovementType and RevertValue
            // branch on None to choose a parameter call or an attribute call.
            ParameterName = parameterName;
            DisplayName = displayName;
        }

        #endregion

        #region Public Properties

        public SubBehaviorType SubBehaviorType { get; }
        public BehaviorAttributeType BehaviorAttributeType { get; }
        /// <summary>The style parameter's name; null for an attribute block.</summary>
        public string ParameterName { get; }
        /// <summary>
        /// Picks the conversion ConvertParameterValueForModel applies before a slider parameter is
        /// sent; any unit other than Angle or Percent sends the value unchanged.
        /// </summary>
        public ParameterUnitType ParameterUnitType { get; set; }
        public string DisplayName { get; }
        public double MinValue { get; }
        public double MaxValue { get; }
        public bool ShowCheckBox { get; }
        public bool ShowComboBoxBlock { get; private set; }
        /// <summary>The type and character order block: two lists in one row.</summary>
        public bool ShowComboBoxWithFlyoutBlock { get; private set; }
        public ObservableCollection<object> ComboBoxItems { get; } = new ObservableCollection<object>();
        public ObservableCollection<object> FlyoutComboBoxItems { get; } = new ObservableCollection<object>();
        public string TextBoxStringFormat { get; set; }
        public string TextBoxTag { get; set; }
        /// <summary>
        /// The slider's increment; it stays 1 unless the section sets another.
        /// </summary>
        public double StepAmount { get; set; } = 1;
        /// <summary>Set by the section view while it merges the values of several behaviors.</summary>
        public bool AlreadyUpdated { get; set; }

        public bool Revertable
        {
            get { return _revertable; }
            set { SetProperty(ref _revertable, value, "Revertable"); }
        }

        public bool ShowSliderBlock
        {
            get { return _showSliderBlock; }
            set { SetProperty(ref _showSliderBlock, value, "ShowSliderBlock"); }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                // SetProperty returns false for an unchanged value, so setting the same number
                // sends nothing. A value merged in by the section is stored and shown but not
                // sent.
                if (SetProperty(ref _value, value, "Value") && IsPersonsChange)
                {
                    if (BehaviorAttributeType == BehaviorAttributeType.None)
                    {
                        // Parameters go through the unit conversion because the slider shows
                        // degrees and percents, while the model takes radians and fractions.
                        SendParameter(ConvertParameterValueForModel(value));
                    }
                    else
                    {
                        // Attribute values are sent exactly as shown, with no unit conversion.
                        SendAttribute(BehaviorAttributeType, value);
                    }
                }
            }
        }

        /// <summary>Loop forever: true sends -1, false sends the count last shown; null is a mixed selection.</summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                // A null (mixed) value is stored but sends nothing, because there is no single
                // loop count to send.
                if (SetProperty(ref _isChecked, value, "IsChecked") && IsPersonsChange && value.HasValue)
                {
                    // Example: ticking sends -1 to every behavior of the section. Unticking sends
                    // the section's PrevLoopDisplayValue, say 3, which brings back the count shown
                    // before looping forever.
                    SendAttribute(BehaviorAttributeType, value.Value ? -1 : _section.PrevLoopDisplayValue);
                }
            }
        }

        public BehaviorStyleType BehaviorStyleType
        {
            get { return _behaviorStyleType; }
            set
            {
                // ComboBoxChanged is evaluated only after a real change, and it refreshes the
                // combo box for merged values as well as the person's own changes. Mixed is never
                // sent, because it stands for differing selections and is not a style.
                if (SetProperty(ref _behaviorStyleType, value, "BehaviorStyleType") && ComboBoxChanged() && value != BehaviorStyleType.Mixed)
                {
                    string styleName = EffectTypeHelper.BehaviorStyleTypeToModelString(value);
                    // A style change replaces the sub-behavior through ChangeSubBehavior, using
                    // the model's name for the style, rather than setting an attribute.
                    Edit(behaviorId => _section.PropertiesPanel.ChangeSubBehavior(behaviorId, SubBehaviorType, styleName));
                }
            }
        }

        public BehaviorRenderType BehaviorRenderType
        {
            get { return _behaviorRenderType; }
            set
            {
                if (SetProperty(ref _behaviorRenderType, value, "BehaviorRenderType") && ComboBoxChanged() && value != BehaviorRenderType.Mixed)
                {
                    // The editor receives the enum's integer value as the Type attribute.
                    SendAttribute(BehaviorAttributeType.Type, (int)value);
                }
            }
        }

        public BehaviorCharacterOrderType BehaviorCharacterOrderType
        {
            get { return _behaviorCharacterOrderType; }
            set
            {
                // Tests IsPersonsChange directly instead of calling ComboBoxChanged, so
                // SelectedComboBoxItem is not re-announced for this value. The character order
                // sits in the flyout list, which SelectedComboBoxItem does not read.
                if (SetProperty(ref _behaviorCharacterOrderType, value, "BehaviorCharacterOrderType") && IsPersonsChange &&
                    value != BehaviorCharacterOrderType.Mixed)
                {
                    SendAttribute(BehaviorAttributeType.CharacterOrder, (int)value);
                }
            }
        }

        public BehaviorMovementType BehaviorMovementType
        {
            get { return _behaviorMovementType; }
            set
            {
                if (SetProperty(ref _behaviorMovementType, value, "BehaviorMovementType") && ComboBoxChanged() && value != BehaviorMovementType.Mixed)
                {
                    // A movement row may be a style parameter, sent by name, or an attribute,
                    // depending on which constructor built it.
                    if (BehaviorAttributeType == BehaviorAttributeType.None)
                    {
                        SendParameter((int)value);
                    }
                    else
                    {
                        SendAttribute(BehaviorAttributeType, (int)value);
                    }
                }
            }
        }

        public BehaviorDirectionType BehaviorDirectionType
        {
            get { return _behaviorDirectionType; }
            set
            {
                if (SetProperty(ref _behaviorDirectionType, value, "BehaviorDirectionType") && ComboBoxChanged() && value != BehaviorDirectionType.Mixed)
                {
                    SendParameter((int)value);
                }
            }
        }

        /// <summary>The item the block's combo box shows: the style, render type, movement or direction.</summary>
        public object SelectedComboBoxItem
        {
            get
            {
                // Returns the boxed enum of the last populated list, so it compares equal to the
                // boxed items held in ComboBoxItems.
                switch (_comboBoxKind)
                {
                    case ComboBoxKind.Style:
                        return BehaviorStyleType;
                    case ComboBoxKind.RenderType:
                        return BehaviorRenderType;
                    case ComboBoxKind.Movement:
                        return BehaviorMovementType;
                    case ComboBoxKind.Direction:
                        return BehaviorDirectionType;
                    default:
                        return null;
                }
            }
            set
            {
                // Dispatches on the runtime type of the chosen item and ignores null or any other
                // type. Each branch goes through the typed setter, so that setter's Mixed and
                // person-change rules still apply.
                switch (value)
                {
                    case BehaviorStyleType styleType:
                        BehaviorStyleType = styleType;
                        break;
                    case BehaviorRenderType renderType:
                        BehaviorRenderType = renderType;
                        break;
                    case BehaviorMovementType movementType:
                        BehaviorMovementType = movementType;
                        break;
                    case BehaviorDirectionType directionType:
                        BehaviorDirectionType = directionType;
                        break;
                }
            }
        }

        #endregion

        #region Combo boxes

        public void PopulateStyleComboBox() => Populate(ComboBoxKind.Style, ComboBoxItems, Values(BehaviorStyleType.Mixed));

        public void PopulateTypeAndCharacterOrderComboBox()
        {
            // Neither ShowComboBoxWithFlyoutBlock nor ShowComboBoxBlock raises a change
            // notification, so both have to be set before the view first reads them.
            ShowComboBoxWithFlyoutBlock = true;
            Populate(ComboBoxKind.RenderType, ComboBoxItems, Values(BehaviorRenderType.Mixed));
            // Both calls record RenderType, so SelectedComboBoxItem reports the render type. A
            // choice in the flyout list reaches the editor only through
            // BehaviorCharacterOrderType.
            Populate(ComboBoxKind.RenderType, FlyoutComboBoxItems, Values(BehaviorCharacterOrderType.Mixed));
        }

        public void PopulateMovementComboBox() => Populate(ComboBoxKind.Movement, ComboBoxItems, Values(BehaviorMovementType.Mixed));

        public void PopulateDirectionComboBox() => Populate(ComboBoxKind.Direction, ComboBoxItems, Values(BehaviorDirectionType.Mixed));

        /// <summary>Every value of the enum but Mixed, which only shows a selection that differs.</summary>
        private static IEnumerable<object> Values<T>(T mixed) where T : struct, Enum =>
            Enum.GetValues<T>().Where(v => !v.Equals(mixed)).Cast<object>();

        private void Populate(ComboBoxKind kind, ObservableCollection<object> items, IEnumerable<object> values)
        {
            // Populate records the kind, shows the block and replaces the list's items in enum
            // order. The list is cleared first, so calling it again leaves no duplicates.
            _comboBoxKind = kind;
            ShowComboBoxBlock = true;
            items.Clear();
            foreach (var value in values)
            {
                items.Add(value);
            }
        }

        #endregion

        #region Revert

        /// <summary>Puts the block's attribute or parameter back to its default; the style is reverted by the section.</summary>
        public void RevertValue()
        {
            // One revert setter is fetched and shared by every behavior's revert within the single
            // undo step.
            var propertySetter = _section.GetPropertySetterProvider.GetRevertPropertySetter();
            // A parameter row reverts by name and an attribute row by attribute. A Style row makes
            // no call here.
            if (BehaviorAttributeType == BehaviorAttributeType.None)
            {
                Edit(behaviorId => _section.PropertiesPanel.RevertBehaviorParameterValue(behaviorId, SubBehaviorType, ParameterName, propertySetter));
            }
            else if (BehaviorAttributeType != BehaviorAttributeType.Style)
            {
                Edit(behaviorId => _section.PropertiesPanel.RevertBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType, propertySetter));
            }
        }

        /// <summary>The type and character order block reverts both of its attributes.</summary>
        public void RevertComboBoxFlyout()
        {
            var propertySetter = _section.GetPropertySetterProvider.GetRevertPropertySetter();
            Edit(behaviorId =>
            {
                // For each behavior, Type and then CharacterOrder are reverted inside the same
                // freeze, so a single undo restores both for every behavior.
                _section.PropertiesPanel.RevertBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType.Type, propertySetter);
                _section.PropertiesPanel.RevertBehaviorAttributeValue(behaviorId, SubBehaviorType, BehaviorAttributeType.CharacterOrder, propertySetter);
            });
        }

        #endregion

        #region Sending to the editor

        /// <summary>
        /// True only when the section is neither building its blocks nor merging the editor's
        /// values. Every send in this class is gated on it.
        /// </summary>
        private bool IsPersonsChange => !_section.IsConstructing && !_section.IsUpdating;

        /// <summary>Tells the combo box that its item changed; true when the person made the change.</summary>
        private bool ComboBoxChanged()
        {
            // Raised for every real change of a combo-backed enum, whether the person or the
            // section made it, so the combo box always shows the stored value.
            OnPropertyChanged(nameof(SelectedComboBoxItem));
            return IsPersonsChange;
        }

        private void SendAttribute(BehaviorAttributeType attributeType, double value)
        {
            // One animation-property setter per send, shared across all the section's behavior
            // ids.
            var propertySetter = _section.GetPropertySetterProvider.GetPropertySetter(PropertyCategory.AnimationProperty);
            Edit(behaviorId => _section.PropertiesPanel.ChangeBehaviorAttributeValue(behaviorId, SubBehaviorType, attributeType, value, propertySetter));
        }

        private void SendParameter(double value)
        {
            var propertySetter = _section.GetPropertySetterProvider.GetPropertySetter(PropertyCategory.AnimationProperty);
            Edit(behaviorId => _section.PropertiesPanel.ChangeBehaviorParameterValue(behaviorId, SubBehaviorType, ParameterName, value, propertySetter));
        }

        /// <summary>One undo step for the change of every behavior of the section.</summary>
        private void Edit(Action<ObjectId> change)
        {
            // The start and end bracket the changes so the history records them as one step. For
            // example, a section of three behaviors runs change three times between one start and
            // one end; an empty id list opens and closes the freeze but changes nothing.
            _section.HistoryFreezer.StartControlEdit(FreezeType.Value);
            foreach (var behaviorId in _section.BehaviorIdList)
            {
                change(behaviorId);
            }
            _section.HistoryFreezer.EndControlEdit(FreezeType.Value, false);
        }

        /// <summary>The inverse of BehaviorSectionViewModel.ConvertParameterValueForView.</summary>
        private double ConvertParameterValueForModel(double value)
        {
            // Example: 180 shown for an Angle becomes π (about 3.1416), and 25 shown for a Percent
            // becomes 0.25.
            switch (ParameterUnitType)
            {
                case ParameterUnitType.Angle:
                    return value * Math.PI / 180;
                case ParameterUnitType.Percent:
                    return value / 100;
                default:
                    return value;
            }
        }

        #endregion
    }
}
