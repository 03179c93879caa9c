/*
 * Lets the user save one effect or behavior from the timeline as a named preset. The command's
 * can-execute check accepts only five known categories, and only while exactly one item with that
 * model name is on the timeline and the selection is not a multiselect. Executing asks for a name
 * in a modal dialog owned by the main window, prefilled with the effect's display name, limited to
 * 50 characters and checked for valid filename characters. The name then goes to the properties
 * panel together with the model name, and an analytics event is recorded; a null or empty dialog
 * result stops the flow before anything is saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using NeverTranslateNS;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ValidationRules;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles;

namespace WPFPropertiesPanel.Presets
{
    public class PresetableEffectViewModel : IPresetableEffectViewModel
    {
        /// <summary>
        /// Maximum preset name length handed to the name dialog.
        /// </summary>
        private const int _presetNameMaxLength = 50;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

        private ICommand _makeEffectPresetCommand;

        public PresetableEffectViewModel(IPropertiesPanel propertiesPanel,
                                         ITimelineSelectionState timelineSelectionState,
                                         IReusableDialogWrapper reusableDialogWrapper,
                                         IApplicationMainWindowWrapper applicationMainWindowWrapper,
                                         IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
        }

        public ICommand MakeEffectPresetCommand
        {
            // Created once and cached; the command parameter is the EffectDef passed to both
            // CanMakeEffectPreset and MakeEffectPreset.
            get { return _makeEffectPresetCommand ?? (_makeEffectPresetCommand = new RelayCommand<EffectDef>(MakeEffectPreset, CanMakeEffectPreset)); }
        }

        private bool CanMakeEffectPreset(EffectDef effectDef)
        {
            // A null parameter disables the command rather than reaching the category switch.
            if (effectDef == null)
            {
                return false;
            }

            // This switch and GetDialogTitle list the same five categories; a category accepted
            // here but absent there would make execution throw ArgumentException.
            switch (effectDef.Category)
            {
                case "categoryVisualEffects":
                case "categoryAudioEffects":
                case "categoryCursorEffects":
                case "categoryClickEffects":
                    // Exactly one instance with this model name must be on the timeline: with two
                    // applied copies of the same effect the count is 2 and the command is
                    // disabled, and with none it is 0 and also disabled.
                    return _timelineSelectionState.NumEffectsWithName(effectDef.ModelName) == 1 &&
                           !_timelineSelectionState.Multiselect; 
                case "categoryBehaviors":
                    // Behaviors are counted through NumBehaviorsWithName, separately from the four
                    // effect categories above.
                    return _timelineSelectionState.NumBehaviorsWithName(effectDef.ModelName) == 1 && 
                           !_timelineSelectionState.Multiselect;
                default:
                    return false;
            }
        }

        private void MakeEffectPreset(EffectDef effectDef)
        {
            var presetName = GetPresetName(effectDef);

            // A null or empty dialog result leaves the project unchanged and records no analytics
            // event.
            if (string.IsNullOrEmpty(presetName))
            {
                return;
            }

            // The panel receives the effect's model name together with the name the user entered.
            _propertiesPanel.MakeEffectPreset(effectDef.ModelName, presetName);
            _projectAnalyticsEventTracker.NewPreset();
        }

        private string GetPresetName(EffectDef effectDef)
        {
            // The dialog is owned by the main window and prefilled with the display name looked up
            // from the effect's model name.
            var result = _reusableDialogWrapper.ShowModal(_applicationMainWindowWrapper.Window,
                                                          GetDialogTitle(effectDef.Category),
                                                          Resources.IDS_Preset_Name,
                                                          GetAddEffectPresetValidationRules(),
                                                          _presetNameMaxLength,
                                                          EffectDisplayNameFinder.FromModelName(effectDef.ModelName));

            return result;
        }

        private string GetDialogTitle(string effectCategory)
        {
            switch (effectCategory)
            {
                case "categoryVisualEffects":
                    return Resources.IDS_Add_Visual_Effect_Preset;
                case "categoryAudioEffects":
                    return Resources.IDS_Add_Audio_Effect_Preset;
                case "categoryCursorEffects":
                // Cursor and click effects share one dialog title.
                case "categoryClickEffects":
                    return Resources.IDS_Add_Cursor_Effect_Preset;
                case "categoryBehaviors":
                    return Resources.IDS_Add_Behavior_Preset;
                default:
                    // Any other category throws; CanMakeEffectPreset returns false for those same
                    // categories, so the command is disabled for them.
                    throw new ArgumentException(NeverTranslateClass.NeverTranslate("effectCategory is not presetable"));
            }
        }

        private IEnumerable<ValidationRule> GetAddEffectPresetValidationRules()
        {
            // A new list per call holding a single rule that rejects names containing characters
            // invalid in file names.
            return new List<ValidationRule>
            {
                new ContainsValidFilenameCharsValidationRule {ErrorMessage = new ErrorMessageContainer{ErrorMessage = Resources.IDS_Validation_Invalid_Characters}}
            };
        }
    }
}
