/*
 * Keeps one BehaviorSectionViewModel per behavior model in the current selection.
 * PopulateBehaviorSections rebuilds the whole BehaviorSections collection, grouping ids whose
 * model names match into one section. It skips the rebuild when the id list is empty or compares
 * equal to the previous list stored in _prevBehaviorIdList. UpdateBehaviorProperties then routes
 * each property update to the section holding its id and refreshes every section's bypass state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFSharedFiles.Extensions;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    /// <summary>
    /// ViewModel for all Behavior Panel Sections
    /// </summary>
    public class BehaviorsViewModel : ViewModelBase, IBehaviorsViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IEffectModifier _effectModifier;
        private readonly IHistoryFreezer _historyFreezer;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IPresetableEffectViewModel _presetableEffectViewModel;

        /// <summary>
        /// Ids from the last rebuild, compared against the next call so that an unchanged selection
        /// keeps its existing sections.
        /// </summary>
        private List<ObjectId> _prevBehaviorIdList = new List<ObjectId>();
        
        public ObservableCollection<BehaviorSectionViewModel> BehaviorSections { get; } = new ObservableCollection<BehaviorSectionViewModel>();

        public BehaviorsViewModel(IPropertiesPanel propertiesPanel, IEffectModifier effectModifier, IHistoryFreezer historyFreezer,
                                  IProjectRatesProvider projectRatesProvider, IGetPropertySetterProvider getPropertySetterProvider, ITimelineSelectionState timelineSelectionState, IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _effectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _historyFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _presetableEffectViewModel =
                presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
        }

        /// <summary>
        /// instances for all represented behavior types will be represented by properties sections
        /// conversely, duplicate models will be represented by one instance that will represent that same effect for each sender id
        /// </summary>
        public void PopulateBehaviorSections(IEnumerable<BehaviorPropertyArgs> args)
        {
            var newSections = new List<BehaviorSectionViewModel>();

            var currentBehaviorIds = args.Select(b => b.BehaviorId).ToList();

            // An empty argument list returns before anything is cleared, so the previous sections
            // stay shown.
            if (!currentBehaviorIds.Any())
                return;
            if (CollectionContentComparer.IsSameCollection(currentBehaviorIds, _prevBehaviorIdList))
                return;

            // Example: ids A and B with one model name and C with another give two sections, [A,
            // B] and [C]. Each section's model name comes from the id it was created with.
            foreach (var arg in args)
            {
                bool found = false;
                foreach (var section in newSections)
                {
                    if (section.SectionIsRepresentativeForId(arg.BehaviorId))
                    {
                        section.BehaviorIdList.Add(arg.BehaviorId);
                        found = true;
                    }
                }
                if (!found)
                {
                    // Each new section gets its own bypass view model and expander, while all
                    // sections share the panel, history freezer, preset and selection services.
                    var newSection = new BehaviorSectionViewModel(_propertiesPanel, _effectModifier, arg.BehaviorId, arg.BehaviorDef, _historyFreezer,
                                                                  _projectRatesProvider, _getPropertySetterProvider,
                                                                  new BypassableEffectViewModel(_propertiesPanel, arg.BehaviorDef), new PropertiesExpander(), _presetableEffectViewModel, _timelineSelectionState);
                    newSection.BypassableEffectViewModel.UpdateIsBypassed();
                    newSections.Add(newSection);
                    
                }
            }
            // Replaced wholesale, so sections from the previous selection are dropped rather than
            // updated.
            BehaviorSections.Clear();
            BehaviorSections.AddRange(newSections);
            
            // Recorded only after a rebuild; the early returns above leave it unchanged.
            _prevBehaviorIdList = currentBehaviorIds;
        }

        /// <summary>
        /// pass properties that were updated from the properties panel to their corresponding listeners
        /// </summary>
        public void UpdateBehaviorProperties(IEnumerable<BehaviorPropertyArgs> args)
        {
            // Null or empty input leaves every section untouched.
            if (args == null || !args.Any())
                return;

            foreach (var behaviorSection in BehaviorSections)
            {
                // Gathers the args for each id of the section, grouped by id in BehaviorIdList
                // order. A section with no matching args still gets an empty list.
                var argsList = new List<BehaviorPropertyArgs>();
                foreach (var behaviorId in behaviorSection.BehaviorIdList)
                {
                    foreach (var arg in args)
                    {
                        if (arg.BehaviorId == behaviorId)
                        {
                            argsList.Add(arg);
                        }
                    }
                }
                behaviorSection.UpdateProperties(argsList);
                // Bypass state is refreshed for every section on each update, whether or not that
                // section received args.
                behaviorSection.BypassableEffectViewModel.UpdateIsBypassed();
            }
        }
    }
}
