/*
 * Exposes a command that saves the current annotation as a preset through the properties panel and
 * then records a new-preset analytics event. The command is enabled only while the timeline
 * selection is not a multiselect.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ValidationRules;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;
using WPFSharedFiles;

namespace WPFPropertiesPanel.Presets
{
    public class PresetableAnnotationViewModel : IPresetableAnnotationViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

        private ICommand _makeAnnotationPresetCommand;

        public PresetableAnnotationViewModel(IPropertiesPanel propertiesPanel,
                                             ITimelineSelectionState timelineSelectionState,
                                             IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            // Each dependency is required; a null argument throws ArgumentNullException at
            // construction instead of failing later when the command runs.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
        }

        public ICommand MakeAnnotationPresetCommand
        {
            get
            {
                // Built on first access and cached in the field, so every binding gets the same
                // command instance; the can-execute lambda reads Multiselect on each query, not
                // once at creation.
                return _makeAnnotationPresetCommand ?? (_makeAnnotationPresetCommand = new RelayCommand(MakeAnnotationPreset,
                                                                                                        () => !_timelineSelectionState.Multiselect));
            }
        }

        private void MakeAnnotationPreset()
        {
            // The analytics event is recorded only after the panel call returns, so an exception
            // from the panel skips it.
            _propertiesPanel.MakeAnnotationPreset();
            _projectAnalyticsEventTracker.NewPreset();
        }
    }
}
