/*
 * Holds the view-model state for one behavior section of the properties panel: three tab
 * collections of control blocks (In, During, Out), the behavior ids the section stands for, and
 * conversions from stored values to display units. Reverting runs from RevertCommand through
 * RevertSection, which resets each sub-behavior type to its default for every id, raises
 * RefreshTabEvent once per type, then reverts every block's value. Revertable is recomputed by
 * UpdateRevertState from the blocks' own Revertable flags. BehaviorName, PanelName and PanelType
 * all come from the first id in BehaviorIdList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles;
using WPFCommonFiles.AttachedProperties;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public class BehaviorSectionViewModel : ViewModelBase
    {
        /// <summary>
        /// Frame rate used to turn frame counts into seconds in ConvertAttributeValueForView; the
        /// two duration bounds below set the hold-time percentage scale.
        /// </summary>
        private const double Frames_Per_Second = 30D;
        private const double Max_Duration = 6;
        private const double Min_Duration = 0;
        public const string DirectionParameterName = "direction";
        public const string MovementParameterName = "movement";
        /// <summary>
        /// Shown for AudioLoopCount when the stored value is -1; starts at 1 and can be replaced by
        /// callers.
        /// </summary>
        public double PrevLoopDisplayValue { get; set; } = 1;
        public ObservableRangeCollection<BehaviorControlBlockViewModel> InTabControlBlocks { get; private set; } = new ObservableRangeCollection<BehaviorControlBlockViewModel>();
        public ObservableRangeCollection<BehaviorControlBlockViewModel> DuringTabControlBlocks { get; private set; } = new ObservableRangeCollection<BehaviorControlBlockViewModel>();
        public ObservableRangeCollection<BehaviorControlBlockViewModel> OutTabControlBlocks { get; private set; } = new ObservableRangeCollection<BehaviorControlBlockViewModel>();

        public BehaviorSectionViewModel(PropertiesPanelViewModel propertiesPanelVM, IPropertiesPanel propertiesPanel, ObjectId behaviorId, ITrackerbirdGate trackerbirdGate)
        {
            PropertiesPanelVM = propertiesPanelVM;
            PropertiesPanel = propertiesPanel;
            TrackerbirdGate = trackerbirdGate;

            // The list starts with exactly this one id; the name and type properties read only its
            // first entry.
            BehaviorIdList = new List<ObjectId>() { behaviorId };
        }

        /// <summary>
        /// Checks the tabs in In, During, Out order and stops at the first revertable block; if
        /// every collection is empty or no block is revertable, the result is false.
        /// </summary>
        public void UpdateRevertState()
        {
            foreach (ObservableRangeCollection<BehaviorControlBlockViewModel> collection in _BlockCollectionList)
            {
                foreach (BehaviorControlBlockViewModel blockViewModel in collection)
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

        /// <summary>
        /// True only between StartControlEdit and EndControlEdit inside RevertSection; it stays
        /// false if the panel was not ready.
        /// </summary>
        public bool RevertPanelSectionActive { get; set; } = false;

        private void RevertSection()
        {
            // The freeze bracket is applied only when the panel is ready; otherwise the revert
            // still runs, just without StartControlEdit and EndControlEdit.
            if (PropertiesPanel.IsReady)
            {
                PropertiesPanel.StartControlEdit(FreezeType.RevertSection);
                RevertPanelSectionActive = true;
            }

            // Revert sub behaviors
            foreach (SubBehaviorType subBehaviorType in Enum.GetValues(typeof(SubBehaviorType)).Cast<SubBehaviorType>())
            {
                // Every id in the section gets the default; a null or empty default name leaves
                // that sub-behavior type unchanged for that id.
                foreach (ObjectId behaviorId in BehaviorIdList)
                {
                    string defaultSubBehaviorName = PropertiesPanel.GetDefaultSubBehaviorName(behaviorId, subBehaviorType);
                    if (!string.IsNullOrEmpty(defaultSubBehaviorName))
                    {
                        PropertiesPanel.ChangeSubBehavior(behaviorId, subBehaviorType, defaultSubBehaviorName);
                    }
                }
                // Raised once per sub-behavior type after all ids are handled, whether or not any
                // name actually changed.
                RefreshTab(subBehaviorType);
            }
            // Block values are reset only after every sub-behavior change and refresh event, so
            // this acts on whatever blocks the three collections hold at that point.
            RevertBlockValuesToDefault();

            if (PropertiesPanel.IsReady)
            {
                PropertiesPanel.EndControlEdit(FreezeType.RevertSection);
                RevertPanelSectionActive = false;
            }
        }

        private void RevertBlockValuesToDefault()
        {
            // Each block gets exactly one of the two reverts: blocks showing the combo box with
            // flyout revert that, all others revert their value.
            foreach (BehaviorControlBlockViewModel blockViewModel in InTabControlBlocks.Concat(DuringTabControlBlocks).Concat(OutTabControlBlocks))
            {
                if (blockViewModel.ShowComboBoxWithFlyoutBlock)
                {
                    blockViewModel.RevertComboBoxFlyout();
                }
                else
                {
                    blockViewModel.RevertValue();
                }
            }
        }

        /// <summary>
        /// Compares against PanelType, which comes from the first id; with an empty id list
        /// PanelType is None.
        /// </summary>
        public bool SectionIsRepresentativeForId(ObjectId behaviorId)
        {
            return PropertiesPanel.EffectTypeFromId(behaviorId) == PanelType;
        }
        public event EventHandler<RefreshBehaviorsTabEventArgs> RefreshTabEvent;
        /// <summary>
        /// Only notifies subscribers; with no handler attached nothing happens.
        /// </summary>
        public void RefreshTab(SubBehaviorType subBehaviorType)
        {
            RefreshTabEvent?.Invoke(this, new RefreshBehaviorsTabEventArgs(subBehaviorType));
        }

        public event EventHandler<UpdateBehaviorPropertiesEventArgs> UpdatePropertiesEvent;
        /// <summary>
        /// Passes the list on unchanged to subscribers wrapped in event args.
        /// </summary>
        public void UpdateProperties(List<BehaviorPropertyArgs> argsList)
        {
            UpdatePropertiesEvent?.Invoke(this, new UpdateBehaviorPropertiesEventArgs(argsList));
        }

        /// <summary>
        /// Angle: radians to degrees, e.g. Math.PI / 2 gives 90. Percentage: fraction to percent,
        /// e.g. 0.25 gives 25. Distance, raw and any unlisted unit pass through unchanged.
        /// </summary>
        public double ConvertParameterValueForView(double value, ParameterUnitType unitType)
        {
            switch (unitType)
            {
                default:
                case ParameterUnitType.Distance:
                case ParameterUnitType.RawParameter:
                    return value;
                case ParameterUnitType.Angle:
                    return value * 180 / Math.PI;
                case ParameterUnitType.Percentage:
                    return value * 100;
            }
        }

        /// <summary>
        /// Attack and Decay: frames to seconds, e.g. 45 gives 1.5. HoldTime: 90 frames is 3 s, (1 -
        /// 3 / 6) * 100 = 50; 0 frames gives 100, 180 gives 0, longer values go negative as nothing
        /// clamps them. AudioVolumeFade 0.5 gives 50. AudioLoopCount -1 shows PrevLoopDisplayValue;
        /// any other count shows as is.
        /// </summary>
        public double ConvertAttributeValueForView(double value, BehaviorAttributeType attributeType)
        {
            switch (attributeType)
            {
                default:
                case BehaviorAttributeType.Effect:
                    return value;
                case BehaviorAttributeType.Attack:
                case BehaviorAttributeType.Decay:
                    return value / Frames_Per_Second;
                case BehaviorAttributeType.HoldTime:
                    return (1D - ((value / Frames_Per_Second - Min_Duration) / Max_Duration)) * 100;
                case BehaviorAttributeType.AudioAttack:
                case BehaviorAttributeType.AudioRelease:
                case BehaviorAttributeType.AudioPositionFade:
                case BehaviorAttributeType.AudioLoopPointStart:
                case BehaviorAttributeType.AudioLoopPointEnd:
                    return value;
                case BehaviorAttributeType.AudioVolumeFade:
                    return value * 100;
                case BehaviorAttributeType.AudioLoopCount:
                    return value != -1 ? value : PrevLoopDisplayValue;
            }
        }

        public List<ObjectId> BehaviorIdList { get; private set; }
        public PropertiesPanelViewModel PropertiesPanelVM { get; private set; }
        public IPropertiesPanel PropertiesPanel { get; private set; }
        public ITrackerbirdGate TrackerbirdGate { get; private set; }

        public bool IsConstructing { get; set; }
        public bool IsUpdating { get; set; }

        /// <summary>
        /// Empty string when there are no ids; PanelName converts this model string to display
        /// text.
        /// </summary>
        public string BehaviorName => BehaviorIdList.Any() ? PropertiesPanel.GetBehaviorName(BehaviorIdList.First()) : string.Empty;
        public string PanelName => EffectTypeHelper.BehaviorNameModelStringToDisplayString(BehaviorName);
        public EffectType PanelType => BehaviorIdList.Any() ? PropertiesPanel.EffectTypeFromId(BehaviorIdList.First()) : EffectType.None;
        /// <summary>
        /// Builds a new list on each read, holding the three live collections in In, During, Out
        /// order.
        /// </summary>
        private List<ObservableRangeCollection<BehaviorControlBlockViewModel>> _BlockCollectionList => new List<ObservableRangeCollection<BehaviorControlBlockViewModel>>() { InTabControlBlocks, DuringTabControlBlocks, OutTabControlBlocks };
        public int PanelTypeSelectedTotal
        {
            // Gives 0 when PropertiesPanelVM is null or has no count for this panel type.
            get { return PropertiesPanelVM?.BehaviorsSelectedTotal.TryGetValue(PanelType, out int value) == true ? value : 0; }
        }

        private bool _Revertable = false;
        public bool Revertable
        {
            get => _Revertable;
            set => SetProperty(ref _Revertable, value);
        }
        private ICommand _RevertCommand;
        /// <summary>
        /// Created once on first read and always executable.
        /// </summary>
        public ICommand RevertCommand => _RevertCommand ??
            (_RevertCommand = new RelayCommand(() => { RevertSection(); }, () => { return true; }));
    }
}
