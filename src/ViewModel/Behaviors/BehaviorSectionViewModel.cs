/*
 * Backs one properties-panel section for all selected behaviors that share a model name.
 * BehaviorIdList starts with one id and grows as more behaviors of the same model are found, while
 * the name, model name and selected count are read from the first id. Controls are kept in three
 * block collections for the in, during and out tabs, and UpdateRevertState scans them.
 * RevertSection resets every sub-behavior of every id to its default, refreshes each tab through
 * RefreshTabEvent, then reverts each block. Property updates reach listeners through
 * UpdatePropertiesEvent, and the two Convert methods turn stored values into display units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    /// <summary>
    /// This contains a ViewModel for a "Properties Panel Section" for each behavior currently added
    /// </summary>
    public class BehaviorSectionViewModel : ViewModelBase, IHistoryFreezerProvider
    {
        /// <summary>
        /// Bounds, in seconds, of the duration range that Speed is mapped onto in
        /// ConvertAttributeValueForView.
        /// </summary>
        private const double Max_Duration = 6;
        private const double Min_Duration = 0;

        public const string DirectionParameterName = "direction";
        public const string MovementParameterName = "movement";

        private bool _Revertable;
        private ICommand _RevertCommand;

        public IProjectRatesProvider ProjectRatesProvider { get; private set; }
        public IGetPropertySetterProvider GetPropertySetterProvider { get; private set; }
        public IEffectModifier EffectModifier { get; set; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; private set; }
        public IPropertiesExpander PropertiesExpander { get; private set; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; private set; }
        public ITimelineSelectionState TimelineSelectionState { get; private set; }

        public EffectDef BehaviorDef { get; private set; }

        /// <summary>
        /// Shown in place of a stored loop count of -1; starts at one.
        /// </summary>
        public double PrevLoopDisplayValue { get; set; } = 1.0;

        // the block collections return the controls associated with each 'tab' in order
        public ObservableRangeCollection<BehaviorControlBlockViewModel> InTabControlBlocks { get; } =
            new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        public ObservableRangeCollection<BehaviorControlBlockViewModel> DuringTabControlBlocks { get; } =
            new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        public ObservableRangeCollection<BehaviorControlBlockViewModel> OutTabControlBlocks { get; } =
            new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        /// <summary>
        /// Arguments are stored without null checks, so a null dependency fails only when first
        /// used.
        /// </summary>
        public BehaviorSectionViewModel(IPropertiesPanel propertiesPanel, IEffectModifier effectModifier, ObjectId behaviorId, EffectDef behaviorDef,
                                        IHistoryFreezer historyFreezer,
                                        IProjectRatesProvider projectRatesProvider, IGetPropertySetterProvider getPropertySetterProvider,
                                        IBypassableEffectViewModel bypassableEffectViewModel, IPropertiesExpander propertiesExpander,
                                        IPresetableEffectViewModel presetableEffectViewModel, ITimelineSelectionState timelineSelectionState)
        {
            PropertiesPanel = propertiesPanel;
            HistoryFreezer = historyFreezer;
            // The section starts with the one id it was created for; BehaviorsViewModel adds
            // further ids of the same model to this list.
            BehaviorIdList = new List<ObjectId> { behaviorId };
            BehaviorDef = behaviorDef;
            ProjectRatesProvider = projectRatesProvider;
            GetPropertySetterProvider = getPropertySetterProvider;
            EffectModifier = effectModifier;
            BypassableEffectViewModel = bypassableEffectViewModel;
            PropertiesExpander = propertiesExpander;
            PresetableEffectViewModel = presetableEffectViewModel;
            TimelineSelectionState = timelineSelectionState;
        }

        /// <summary>
        /// to be revertable, a section must have at least one revertable control
        /// </summary>
        public void UpdateRevertState()
        {
            // Stops at the first revertable block in In, During, Out order. With no blocks at all,
            // the section is not revertable.
            foreach (ObservableRangeCollection<BehaviorControlBlockViewModel> blockList in _BlockCollectionList)
            {
                foreach (BehaviorControlBlockViewModel blockViewModel in blockList)
                {
                    if (blockViewModel.Revertable)
                    {
                        Revertable = true;
                        return;
                    }
                }
            }

            Revertable = false;
        }

        public bool RevertPanelSectionActive { get; set; }

        private void RevertSection()
        {
            // Every sub-behavior change and block revert below is bracketed as a single Value
            // control edit.
            HistoryFreezer.StartControlEdit(FreezeType.Value);

                // Raised for the whole revert and lowered only after the edit ends, so anything
                // reading it during these changes sees that a section revert is under way.
                RevertPanelSectionActive = true;
                // Goes over every value of SubBehaviorType. For each one, every id in the section
                // is switched to its default sub-behavior, and ids whose default name is null or
                // empty are left unchanged.
                foreach (InteropDependencies.Effects.SubBehaviorType effectType in Enum.GetValues(typeof(InteropDependencies.Effects.SubBehaviorType)).Cast<InteropDependencies.Effects.SubBehaviorType>())
                {
                    foreach (var behaviorId in BehaviorIdList)
                    {
                        string stockName = PropertiesPanel.GetDefaultSubBehaviorName(behaviorId, effectType);
                        if (!string.IsNullOrEmpty(stockName))
                        {
                            PropertiesPanel.ChangeSubBehavior(behaviorId, effectType, stockName);
                        }
                    }
                    // Refreshed once per sub-behavior type, after all ids have been switched,
                    // rather than once per id.
                    RefreshTab(effectType);
                }

                // Block values are reverted only after every sub-behavior has been reset.
                RevertBlockValuesToDefault();
            
            HistoryFreezer.EndControlEdit(FreezeType.Value, false);
            RevertPanelSectionActive = false;
        }

        private void RevertBlockValuesToDefault()
        {
            var controls = InTabControlBlocks.Concat(DuringTabControlBlocks).Concat(OutTabControlBlocks);

            foreach (var control in controls)
            {
                // Blocks showing a combo box with flyout use their own revert; every other block
                // reverts its value.
                if (control.ShowComboBoxWithFlyoutBlock)
                {
                    control.RevertComboBoxFlyout();
                }
                else
                {
                    control.RevertValue();
                }
            }
        }

        public bool SectionIsRepresentativeForId(ObjectId behaviorId)
        {
            // Two behaviors share a section when their model names are equal; the section's model
            // name comes from its first id.
            return PropertiesPanel.EffectModelNameFromId(behaviorId) == PanelModelName;
        }

        public event EventHandler<RefreshBehaviorsTabEventArgs> RefreshTabEvent;
        public void RefreshTab(InteropDependencies.Effects.SubBehaviorType subBehaviorType)
        {
            // Raised only when a listener is attached.
            RefreshTabEvent?.Invoke(this, new RefreshBehaviorsTabEventArgs(subBehaviorType));
        }

        public event EventHandler<UpdateBehaviorPropertiesEventArgs> UpdatePropertiesEvent;
        public void UpdateProperties(List<BehaviorPropertyArgs> argsList)
        {
            UpdatePropertiesEvent?.Invoke(this, new UpdateBehaviorPropertiesEventArgs(argsList));
            // The selection's counts come with the same update, also when the ids stay: the header reads its count again.
            OnPropertyChanged(nameof(PanelTypeSelectedTotal));
        }

        /// <summary>
        /// for ensuring the value displayed is the same as the value displayed within a parameter-oriented behavior combobox flyout
        /// </summary>
        public double ConvertParameterValueForView(double value, ParameterUnitType unitType)
        {
            // Example: an Angle of π/2 radians shows as 90 and a Percent of 0.25 shows as 25.
            // Custom, Time and unlisted units are returned unchanged.
            switch (unitType)
            {
                case ParameterUnitType.Custom:
                case ParameterUnitType.Time:
                    return value;
                case ParameterUnitType.Angle:
                    return value * 180 / Math.PI;
                case ParameterUnitType.Percent:
                    return value * 100;
            }
            return value;
        }

        /// <summary>
        /// for converting a value being viewed differently within a view
        /// </summary>
        public double ConvertAttributeValueForView(double value, BehaviorAttributeType attributeType)
        {
            switch (attributeType)
            {
                case BehaviorAttributeType.Duration:
                case BehaviorAttributeType.Spacing:
                    // Stored in edit-rate units: with an edit rate of 30, a stored 90 shows as 3.
                    return value / ProjectRatesProvider.EditRate;
                case BehaviorAttributeType.Speed:
                    // Maps 0 to 6 seconds onto 100 down to 0. At an edit rate of 30, a stored 90
                    // is 3 seconds and gives (1 - 3/6) * 100 = 50; a stored 0 gives 100 and 180
                    // gives 0. Longer durations give negative values.
                    return (1.0 - ((value / ProjectRatesProvider.EditRate - Min_Duration) / Max_Duration)) * 100.0;
                case BehaviorAttributeType.LoopCount:
                    // A stored -1 is not shown as is; the view gets PrevLoopDisplayValue instead.
                    return value == -1.0 ? PrevLoopDisplayValue : value;
                case BehaviorAttributeType.Intensity:
                case BehaviorAttributeType.StartValue:
                case BehaviorAttributeType.EndValue:
                case BehaviorAttributeType.Amplitude:
                case BehaviorAttributeType.AmplitudeMin:
                case BehaviorAttributeType.AmplitudeMax:
                    return value;
                case BehaviorAttributeType.AmplitudeScale:
                    // A scale of 0.5 shows as 50; attribute types not listed fall through
                    // unchanged.
                    return value * 100.0;
            }
            return value;
        }

        #region Public Properties

        public List<ObjectId> BehaviorIdList { get; private set; }
        public IPropertiesPanel PropertiesPanel { get; private set; }


        public bool IsConstructing { get; set; }
        public bool IsUpdating { get; set; }

        public string BehaviorName
        {
            get
            {
                // An empty id list gives an empty name instead of a panel call.
                return BehaviorIdList.Any() ? PropertiesPanel.GetBehaviorName(BehaviorIdList.First() ) : string.Empty;
            }
        }

        public string PanelName
        {
            get
            {
                return BehaviorName.BehaviorNameModelStringToDisplayString();
            }
        }
        public string PanelModelName
        {
            get
            {
                return BehaviorIdList.Any() ? PropertiesPanel.EffectModelNameFromId(BehaviorIdList.First() ) : string.Empty;
            }
        }

        /// <summary>How many behaviors of this model the selection holds, for the header's count.</summary>
        public int PanelTypeSelectedTotal => TimelineSelectionState.NumBehaviorsWithName(PanelModelName);

        /// <summary>
        /// Builds a new list on every read, holding the three tab collections themselves in In,
        /// During, Out order.
        /// </summary>
        private List<ObservableRangeCollection<BehaviorControlBlockViewModel>> _BlockCollectionList
        {
            get
            {
                return new List<ObservableRangeCollection<BehaviorControlBlockViewModel>>()
                {
                    InTabControlBlocks,
                    DuringTabControlBlocks,
                    OutTabControlBlocks,
                };
            }
        }

        public bool Revertable
        {
            get
            {
                return _Revertable;
            }
            set
            {
                // Raises a change notification only when the flag actually flips.
                SetProperty(ref _Revertable, value, "Revertable");
            }
        }

        public ICommand RevertCommand
        {
            get
            {
                if (_RevertCommand == null)
                {
                    // Created on first access and always executable.
                    _RevertCommand = new RelayCommand(
                        () =>
                        {
                            RevertSection();
                        },
                        () =>
                        {
                            return true;
                        });
                }
                return _RevertCommand;
            }
        }
        
        #endregion

        public IHistoryFreezer HistoryFreezer { get; private set; }
    }
}
