/*
 * Builds and refreshes the control blocks for the In, During and Out tabs of a behavior properties
 * section, merging the settings of every selected behavior into one block per setting. On load it
 * builds all three tabs between StartBlockGeneration and EndBlockGeneration. Later property
 * updates arrive through the view model's event and are queued to the dispatcher, then split by
 * tab. A tab whose set of sub-behavior names changed is handed to RefreshTab; otherwise the new
 * values are merged into the existing blocks between StartBlockUpdate and EndBlockUpdate. Merging
 * follows one pattern: the first value is taken and AlreadyUpdated is set, and a later differing
 * value turns the block Mixed, indeterminate or the larger number. The per-tab style, offset and
 * slider fields, the interpolator lists and the stored name lists are written while building and
 * read while updating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFElementsRes.Properties;
using InteropDependencies.Effects;
using Properties = WPFElementsRes.Properties;
using WPFPropertiesPanel.ViewModel;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.DataTypes;
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles;
using NeverTranslateNS;

namespace WPFPropertiesPanel.PropertiesPanelUI
{
	public partial class PropertiesPanelBehaviorSection: UserControl
	{
		/// <summary>
		/// Raw loop count that means loop forever; UpdateLoopsAttribute compares the unconverted
		/// value against it to drive the check box.
		/// </summary>
		private const double Loop_Forever_Value = -1;
		private const double Loop_Default_Display_Value = 1;
		/// <summary>
		/// Computed once per full build in StartBlockGeneration; it gates whether the Type block
		/// and the Offset blocks are generated at all.
		/// </summary>
		private bool _ParentMediaAllowsPerTextType;
		/// <summary>
		/// Set by GenerateRenderTypeAndCharacterOrderControl and read by GenerateOffsetControl
		/// later in the same GenerateControls call, so the Type block must be built before the
		/// offset block.
		/// </summary>
		private bool _ShowOffsetControl;
		/// <summary>
		/// Style block of each tab from its latest build; ShouldRefreshTab receives it, and its
		/// SubBehaviorType tells RefreshTab which tab to rebuild.
		/// </summary>
		private ViewModel.BehaviorControlBlockViewModel _InStyleVM;
		private ViewModel.BehaviorControlBlockViewModel _CenterStyleVM;
		private ViewModel.BehaviorControlBlockViewModel _OutStyleVM;
		/// <summary>
		/// Offset blocks per tab, kept so ResetOffsetControlVisibility can show or hide them when
		/// the render type changes during an update.
		/// </summary>
		private ViewModel.BehaviorControlBlockViewModel _InOffsetVM;
		private ViewModel.BehaviorControlBlockViewModel _CenterOffsetVM;
		private ViewModel.BehaviorControlBlockViewModel _OutOffsetVM;
		/// <summary>
		/// Slider blocks exist only for the In and Out tabs; During has no bounciness, tension or
		/// speed fields.
		/// </summary>
		private ViewModel.BehaviorControlBlockViewModel _InBouncinessVM;
		private ViewModel.BehaviorControlBlockViewModel _OutBouncinessVM;
		private ViewModel.BehaviorControlBlockViewModel _InTensionVM;
		private ViewModel.BehaviorControlBlockViewModel _OutTensionVM;
		private ViewModel.BehaviorControlBlockViewModel _InSpeedVM;
		private ViewModel.BehaviorControlBlockViewModel _OutSpeedVM;
		/// <summary>
		/// Unit suffixes and numeric format strings handed to the blocks by FormatParameterTextBox
		/// and FormatAttributeTextBox.
		/// </summary>
		private readonly string Seconds_Tag = NeverTranslateClass.NeverTranslate("s");
		private readonly string Percentage_Tag = NeverTranslateClass.NeverTranslate("%");
		private readonly string Degree_Tag = NeverTranslateClass.NeverTranslate("°");
		private readonly string Two_Decimal_Places = NeverTranslateClass.NeverTranslate("{0:F2}");
		private readonly string Zero_Decimal_Places = NeverTranslateClass.NeverTranslate("{0:F0}");
		/// <summary>
		/// Movement types seen on the In and Out tabs during the current build or update;
		/// ResetInteroplaterModifierSlidersVisibility reads them to pick which sliders to show.
		/// </summary>
		private List<BehaviorMovementType> _InActiveInterpolaterList = new List<BehaviorMovementType>();
		private List<BehaviorMovementType> _OutActiveInterpolaterList = new List<BehaviorMovementType>();
		/// <summary>
		/// One sub-behavior name per selected behavior, duplicates kept, as recorded by the last
		/// GenerateStyleControl run for each tab; ShouldRefreshTab compares incoming names against
		/// them.
		/// </summary>
		private List<string> _InSubBehaviorNames = new List<string>();
		private List<string> _CenterSubBehaviorNames = new List<string>();
		private List<string> _OutSubBehaviorNames = new List<string>();
		/// <summary>
		/// Cached from DataContext; null whenever the context is not a BehaviorSectionViewModel,
		/// which makes the handlers return early.
		/// </summary>
		private ViewModel.Behaviors.BehaviorSectionViewModel BehaviorSectionVM;

		/// <summary>
		/// Hooks both handlers before InitializeComponent, so a DataContext assigned while the
		/// markup loads still reaches OnDataContextChanged.
		/// </summary>
		public PropertiesPanelBehaviorSection()
		{
			Loaded += OnLoaded;
			DataContextChanged += OnDataContextChanged;
			InitializeComponent();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Without a view model nothing is built and no update or refresh events are
			// subscribed.
			if (BehaviorSectionVM == null)
			{
				return;
			}

			BehaviorSectionVM.RefreshTabEvent += OnRefreshTab;
			BehaviorSectionVM.UpdatePropertiesEvent += OnUpdateProperties;

			// StartBlockGeneration must run first: it computes the per-character flag that
			// GenerateControls reads and clears the interpolator lists that the movement blocks
			// fill.
			StartBlockGeneration();
			BehaviorSectionVM.InTabControlBlocks.ReplaceRange(GenerateControls(SubBehaviorType.In));
			BehaviorSectionVM.DuringTabControlBlocks.ReplaceRange(GenerateControls(SubBehaviorType.During));
			BehaviorSectionVM.OutTabControlBlocks.ReplaceRange(GenerateControls(SubBehaviorType.Out));
			// Resets the merge flags left set by generation so the first update starts fresh.
			EndBlockGeneration();
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The as cast leaves the field null for any other context type instead of throwing.
			BehaviorSectionVM = this.DataContext as ViewModel.Behaviors.BehaviorSectionViewModel;
		}

		/// <summary>
		/// ORs the per-character permission over every selected behavior, so one behavior that
		/// allows it is enough; an empty selection yields false. Example: three behaviors returning
		/// false, true, false give true.
		/// </summary>
		private bool AnyParentMediaAllowPerCharacterBehavior()
		{
			bool parentMediaAllowPerCharacterBehavior = false;
			foreach (ObjectId objectId in BehaviorSectionVM?.BehaviorIdList)
			{
				parentMediaAllowPerCharacterBehavior |= BehaviorSectionVM.PropertiesPanel.ParentMediaAllowsPerCharacterBehavior(objectId);
			}

			return parentMediaAllowPerCharacterBehavior;
		}

		private void OnUpdateProperties(object sender, UpdateBehaviorPropertiesEventArgs e)
		{
			// BeginInvoke queues the update on the control's dispatcher and returns at once, so
			// the merge runs later on the UI thread with the captured argument list.
			Dispatcher.BeginInvoke(new Action(() => this.UpdateProperties(e.BehaviorPropertyArgsList)));
		}

		/// <summary>
		/// Splits every incoming sub-behavior by tab, then decides per tab between a rebuild and an
		/// in-place merge; a null list or missing view model skips everything, including
		/// StartBlockUpdate.
		/// </summary>
		private void UpdateProperties(List<BehaviorPropertyArgs> behaviorPropertyArgsList)
		{
			if (behaviorPropertyArgsList == null || BehaviorSectionVM == null)
			{
				return;
			}

			StartBlockUpdate();
			List<SubBehaviorPropertyArgs> inTabArgs = new List<SubBehaviorPropertyArgs>();
			List<SubBehaviorPropertyArgs> centerTabArgs = new List<SubBehaviorPropertyArgs>();
			List<SubBehaviorPropertyArgs> outTabArgs = new List<SubBehaviorPropertyArgs>();

			foreach (BehaviorPropertyArgs behaviorPropertyArgs in behaviorPropertyArgsList)
			{
				// Sub-behavior types other than In, During and Out match no case and are dropped.
				foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in behaviorPropertyArgs.SubBehaviorPropertiesList)
				{
					switch (subBehaviorPropertyArgs.SubBehaviorType)
					{
						case SubBehaviorType.In:
							{
								inTabArgs.Add(subBehaviorPropertyArgs);
								break;
							}
						case SubBehaviorType.During:
							{
								centerTabArgs.Add(subBehaviorPropertyArgs);
								break;
							}
						case SubBehaviorType.Out:
							{
								outTabArgs.Add(subBehaviorPropertyArgs);
								break;
							}
					}
				}
			}

			// A changed set of sub-behavior names means the tab's blocks no longer match the
			// selection, so the tab goes to RefreshTab instead of having values merged into stale
			// blocks.
			if (ShouldRefreshTab(inTabArgs, _InStyleVM, _InSubBehaviorNames))
			{
				BehaviorSectionVM.RefreshTab(_InStyleVM.SubBehaviorType);
			}
			else
			{
				UpdateTabProperties(BehaviorSectionVM.InTabControlBlocks, inTabArgs);
			}

			if (ShouldRefreshTab(centerTabArgs, _CenterStyleVM, _CenterSubBehaviorNames))
			{
				BehaviorSectionVM.RefreshTab(_CenterStyleVM.SubBehaviorType);
			}
			else
			{
				UpdateTabProperties(BehaviorSectionVM.DuringTabControlBlocks, centerTabArgs);
			}

			if (ShouldRefreshTab(outTabArgs, _OutStyleVM, _OutSubBehaviorNames))
			{
				BehaviorSectionVM.RefreshTab(_OutStyleVM.SubBehaviorType);
			}
			else
			{
				UpdateTabProperties(BehaviorSectionVM.OutTabControlBlocks, outTabArgs);
			}

			// Must follow every tab's merge, because it clears the AlreadyUpdated flags the merges
			// rely on and then recomputes the revert state.
			EndBlockUpdate();
		}

		/// <summary>
		/// Opens a full build: flags the view model as constructing, evaluates the per-character
		/// permission once for all three tabs and empties the interpolator lists.
		/// </summary>
		private void StartBlockGeneration()
		{
			BehaviorSectionVM.IsConstructing = true;
			_ParentMediaAllowsPerTextType = AnyParentMediaAllowPerCharacterBehavior();
			_InActiveInterpolaterList.Clear();
			_OutActiveInterpolaterList.Clear();
		}

		private void EndBlockGeneration()
		{
			// Clears AlreadyUpdated on every block of all three tabs; a flag left set would make
			// the next update treat its first value as a second one and report Mixed.
			foreach (ViewModel.BehaviorControlBlockViewModel behaviorControlBlockViewModel in
			    BehaviorSectionVM.InTabControlBlocks
				    .Concat(BehaviorSectionVM.DuringTabControlBlocks.Concat(BehaviorSectionVM.OutTabControlBlocks)))
			{
				behaviorControlBlockViewModel.AlreadyUpdated = false;
			}

			// Pushes the UI update, then the revert state, before IsConstructing is cleared.
			BehaviorSectionVM.PropertiesPanel.ForceUIUpdate();
			BehaviorSectionVM.UpdateRevertState();
			BehaviorSectionVM.IsConstructing = false;
		}

		/// <summary>
		/// Opens an in-place update; every reset here is undone selectively by UpdateTabProperties
		/// as matching values arrive.
		/// </summary>
		private void StartBlockUpdate()
		{
			BehaviorSectionVM.IsUpdating = true;
			foreach (ViewModel.BehaviorControlBlockViewModel behaviorControlBlockViewModel in
			    BehaviorSectionVM.InTabControlBlocks
				    .Concat(BehaviorSectionVM.DuringTabControlBlocks.Concat(BehaviorSectionVM.OutTabControlBlocks)))
			{
				// Revertable is rebuilt by OR-ing each incoming IsRevertable, so it has to start
				// false or an old true would survive.
				behaviorControlBlockViewModel.Revertable = false;
			}

			// Emptied so only movement types from this update decide slider visibility.
			_InActiveInterpolaterList?.Clear();
			_OutActiveInterpolaterList?.Clear();
			// All modifier sliders are hidden first; ResetInteroplaterModifierSlidersVisibility
			// only turns sliders on, so this is the only place they go off during an update.
			if (_InBouncinessVM != null)
			{
				_InBouncinessVM.ShowSliderBlock = false;
			}

			if (_InTensionVM != null)
			{
				_InTensionVM.ShowSliderBlock = false;
			}

			if (_InSpeedVM != null)
			{
				_InSpeedVM.ShowSliderBlock = false;
			}

			if (_OutBouncinessVM != null)
			{
				_OutBouncinessVM.ShowSliderBlock = false;
			}

			if (_OutTensionVM != null)
			{
				_OutTensionVM.ShowSliderBlock = false;
			}

			if (_OutSpeedVM != null)
			{
				_OutSpeedVM.ShowSliderBlock = false;
			}
		}

		/// <summary>
		/// Clears the merge flags set during this update, refreshes the revert state and then
		/// clears IsUpdating.
		/// </summary>
		private void EndBlockUpdate()
		{
			foreach (ViewModel.BehaviorControlBlockViewModel behaviorControlBlockViewModel in
			    BehaviorSectionVM.InTabControlBlocks
				    .Concat(BehaviorSectionVM.DuringTabControlBlocks.Concat(BehaviorSectionVM.OutTabControlBlocks)))
			{
				behaviorControlBlockViewModel.AlreadyUpdated = false;
			}

			BehaviorSectionVM.UpdateRevertState();
			BehaviorSectionVM.IsUpdating = false;
		}

		/// <summary>
		/// Merges one tab's incoming values into its existing blocks in two passes: attribute
		/// blocks first, then parameter blocks matched by name. Each block takes values from every
		/// sub-behavior of the tab, so several selected behaviors merge into one shown value; null
		/// arguments leave the tab unchanged.
		/// </summary>
		private void UpdateTabProperties(ObservableRangeCollection<ViewModel.BehaviorControlBlockViewModel> blockCollection, List<SubBehaviorPropertyArgs> tabArgs)
		{
			if (blockCollection == null || tabArgs == null)
			{
				return;
			}

			foreach (ViewModel.BehaviorControlBlockViewModel blockViewModel in blockCollection)
			{
				if (blockViewModel.BehaviorAttributeType != BehaviorAttributeType.None)
				{
					// Render type and character order share one block; all render types are merged
					// first because the character-order merge depends on the final render type.
					if (blockViewModel.BehaviorAttributeType == BehaviorAttributeType.Type)
					{
						foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
						{
							foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorPropertyArgs.SubBehaviorAttributesList)
							{
								if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.Type)
								{
									UpdateRenderTypeAttribute(blockViewModel, (int)subBehaviorAttributeArgs.Value);
									blockViewModel.Revertable |= subBehaviorAttributeArgs.IsRevertable;
								}
							}
						}

						// Restarts the first-value logic so the character-order pass takes its
						// first value instead of comparing it with a render type.
						blockViewModel.AlreadyUpdated = false;
						foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
						{
							foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorPropertyArgs.SubBehaviorAttributesList)
							{
								if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.CharacterOrder)
								{
									UpdateCharacterOrderAttribute(blockViewModel, (int)subBehaviorAttributeArgs.Value);
									blockViewModel.Revertable |= subBehaviorAttributeArgs.IsRevertable;
								}
							}
						}

						// The offset block stays visible only while the merged render type is not
						// WholeElement; a Mixed render type also shows it.
						ResetOffsetControlVisibility(blockViewModel.BehaviorRenderType != BehaviorRenderType.WholeElement, blockViewModel.SubBehaviorType);
					}
					else if (blockViewModel.BehaviorAttributeType == BehaviorAttributeType.Movement)
					{
						foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
						{
							foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorPropertyArgs.SubBehaviorAttributesList)
							{
								if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.Movement)
								{
									// Also records the movement type in the tab's interpolator
									// list, which the slider visibility below reads.
									UpdateMovementAttribute(blockViewModel, (int)subBehaviorAttributeArgs.Value);
									blockViewModel.Revertable |= subBehaviorAttributeArgs.IsRevertable;
								}
							}
						}

						// Runs after all movement values are recorded so every interpolator
						// present in the selection can show its slider.
						ResetInteroplaterModifierSlidersVisibility(blockViewModel.SubBehaviorType);
					}
					else if (blockViewModel.BehaviorAttributeType == BehaviorAttributeType.Loops)
					{
						foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
						{
							foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in subBehaviorPropertyArgs.SubBehaviorAttributesList)
							{
								if (subBehaviorAttributeArgs.BehaviorAttributeType == BehaviorAttributeType.Loops)
								{
									UpdateLoopsAttribute(blockViewModel, (int)subBehaviorAttributeArgs.Value);
									blockViewModel.Revertable |= subBehaviorAttributeArgs.IsRevertable;
								}
							}
						}
						// Stores the merged loop display value, as GenerateLoopsControl does after
						// a build.
						BehaviorSectionVM.PrevLoopDisplayValue = blockViewModel.Value;
					}
					else
					{
						// Any other attribute is matched by type and merged numerically, keeping
						// the larger display value when the behaviors differ.
						foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
						{
							foreach (SubBehaviorAttributeArgs subBehaviorAttributeArgs in
								subBehaviorPropertyArgs.SubBehaviorAttributesList)
							{
								if (blockViewModel.BehaviorAttributeType ==
								    subBehaviorAttributeArgs.BehaviorAttributeType)
								{
									UpdateAttributeValue(blockViewModel, subBehaviorAttributeArgs.Value);
									blockViewModel.Revertable |= subBehaviorAttributeArgs.IsRevertable;
								}
							}
						}
					}
				}
			}

			// Parameter blocks carry attribute type None and are matched by ParameterName against
			// each sub-behavior's parameters.
			foreach (ViewModel.BehaviorControlBlockViewModel blockViewModel in blockCollection)
			{
				if (blockViewModel.BehaviorAttributeType == BehaviorAttributeType.None)
				{
					foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
					{
						foreach (BehaviorParameterInfo behaviorParameterInfo in
						    subBehaviorPropertyArgs.SubBehaviorParametersList)
						{
							// The movement and direction parameters are combo blocks and merge as
							// enums; any other matching name merges as a number.
							if (blockViewModel.ParameterName == behaviorParameterInfo.Name &&
							    behaviorParameterInfo.Name == ViewModel.Behaviors.BehaviorSectionViewModel.MovementParameterName)
							{
								UpdateMovementParameter(blockViewModel, behaviorParameterInfo.CurrentValue);
								blockViewModel.Revertable |= behaviorParameterInfo.IsRevertable;
							}
							else if (blockViewModel.ParameterName == behaviorParameterInfo.Name &&
							         behaviorParameterInfo.Name == ViewModel.Behaviors.BehaviorSectionViewModel.DirectionParameterName)
							{
								UpdateDirectionParameter(blockViewModel, behaviorParameterInfo.CurrentValue);
								blockViewModel.Revertable |= behaviorParameterInfo.IsRevertable;
							}
							else if (blockViewModel.ParameterName == behaviorParameterInfo.Name)
							{
								UpdateParameterValue(blockViewModel, behaviorParameterInfo.CurrentValue);
								blockViewModel.Revertable |= behaviorParameterInfo.IsRevertable;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the incoming sub-behavior names and the names stored at the last build
		/// differ as sets; null inputs return false, which sends the tab to the in-place merge.
		/// </summary>
		private bool ShouldRefreshTab(List<SubBehaviorPropertyArgs> tabArgs, ViewModel.BehaviorControlBlockViewModel styleVM, List<string> previousSubBehaviorNames)
		{
			if (tabArgs == null || styleVM == null || previousSubBehaviorNames == null)
			{
				return false;
			}

			List<string> subBehaviorNames = tabArgs.Select(subBehaviorArg => subBehaviorArg.SubBehaviorName).ToList();
			// Symmetric difference: previous [A, B] and incoming [A, C] give C and B, so the tab
			// is rebuilt. Except works on distinct values, so previous [A, A] and incoming [A]
			// give nothing and no rebuild.
			IEnumerable<string> uniqueSubBehaviorNames = subBehaviorNames.Except(previousSubBehaviorNames)
				.Union(previousSubBehaviorNames.Except(subBehaviorNames));

			foreach (SubBehaviorPropertyArgs subBehaviorPropertyArgs in tabArgs)
			{
				// Folds each sub-behavior's revert flag into the style block even when the tab is
				// about to be rebuilt.
				styleVM.Revertable |= subBehaviorPropertyArgs.IsRevertable;
			}

			return uniqueSubBehaviorNames.Any();
		}

		/// <summary>
		/// First value sets the render type; a later differing one makes it Mixed. Example: 0 then
		/// 1 gives Mixed, and Mixed then stays for any value other than Mixed's own.
		/// </summary>
		private void UpdateRenderTypeAttribute(ViewModel.BehaviorControlBlockViewModel blockVM, int value)
		{
			if (blockVM == null)
			{
				return;
			}

			if (blockVM.AlreadyUpdated && blockVM.BehaviorRenderType != (BehaviorRenderType)value)
			{
				blockVM.BehaviorRenderType = BehaviorRenderType.Mixed;
			}
			else
			{
				blockVM.BehaviorRenderType = (BehaviorRenderType)value;
				blockVM.AlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Merges character order against the already merged render type, so it must run after
		/// every render-type value has been merged.
		/// </summary>
		private void UpdateCharacterOrderAttribute(ViewModel.BehaviorControlBlockViewModel blockVM, int value)
		{
			if (blockVM == null)
			{
				return;
			}

			// A mixed render type forces a mixed order, and differing orders under a per-character
			// type also force the render type to Mixed.
			if (blockVM.BehaviorRenderType == BehaviorRenderType.Mixed || (blockVM.AlreadyUpdated &&
			    blockVM.BehaviorRenderType != BehaviorRenderType.WholeElement &&
			    blockVM.BehaviorCharacterOrderType != (BehaviorCharacterOrderType)value))
			{
				blockVM.BehaviorRenderType = BehaviorRenderType.Mixed;
				blockVM.BehaviorCharacterOrderType = BehaviorCharacterOrderType.Mixed;
			}
			else if (blockVM.BehaviorRenderType == BehaviorRenderType.WholeElement)
			{
				blockVM.BehaviorCharacterOrderType = BehaviorCharacterOrderType.Mixed;
				blockVM.AlreadyUpdated = true;
			}
			else
			{
				blockVM.BehaviorCharacterOrderType = (BehaviorCharacterOrderType)value;
				blockVM.AlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer, with halves going to the even one: 2.5
		/// becomes 2 and 3.5 becomes 4.
		/// </summary>
		private void UpdateMovementParameter(ViewModel.BehaviorControlBlockViewModel blockVM, double value)
		{
			if (blockVM == null)
			{
				return;
			}

			UpdateMovement(blockVM, Convert.ToInt32(value));
		}

		/// <summary>
		/// Unlike UpdateMovementParameter, records the movement type as an active interpolator for
		/// In and Out blocks; During blocks are merged but not recorded.
		/// </summary>
		private void UpdateMovementAttribute(ViewModel.BehaviorControlBlockViewModel blockVM, int value)
		{
			if (blockVM == null || _InActiveInterpolaterList == null || _OutActiveInterpolaterList == null)
			{
				return;
			}

			if (blockVM.SubBehaviorType == SubBehaviorType.In)
			{
				_InActiveInterpolaterList.Add((BehaviorMovementType)value);
			}
			else if (blockVM.SubBehaviorType == SubBehaviorType.Out)
			{
				_OutActiveInterpolaterList.Add((BehaviorMovementType)value);
			}

			UpdateMovement(blockVM, value);
		}

		/// <summary>
		/// Callers check blockVM for null before calling.
		/// </summary>
		private void UpdateMovement(ViewModel.BehaviorControlBlockViewModel blockVM, int value)
		{
			if (blockVM.AlreadyUpdated && blockVM.BehaviorMovementType != (BehaviorMovementType)value)
			{
				blockVM.BehaviorMovementType = BehaviorMovementType.Mixed;
			}
			else
			{
				blockVM.BehaviorMovementType = (BehaviorMovementType)value;
				blockVM.AlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Same first-value-then-Mixed rule as the movement merge, applied to the direction enum
		/// after rounding the parameter value.
		/// </summary>
		private void UpdateDirectionParameter(ViewModel.BehaviorControlBlockViewModel blockVM, double value)
		{
			if (blockVM == null)
			{
				return;
			}

			BehaviorDirectionType directionType = (BehaviorDirectionType)Convert.ToInt32(value);
			if (blockVM.AlreadyUpdated && blockVM.BehaviorDirectionType != directionType)
			{
				blockVM.BehaviorDirectionType = BehaviorDirectionType.Mixed;
			}
			else
			{
				blockVM.BehaviorDirectionType = directionType;
				blockVM.AlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Merges loop counts into a tri-state check box for loop forever plus a numeric value.
		/// Example: counts 3 then -1 leave the box indeterminate and the value at the larger of the
		/// two converted counts.
		/// </summary>
		private void UpdateLoopsAttribute(ViewModel.BehaviorControlBlockViewModel blockVM, double value)
		{
			if (blockVM == null)
			{
				return;
			}

			double displayVal = BehaviorSectionVM.ConvertAttributeValueForView(value, blockVM.BehaviorAttributeType);
			if (blockVM.AlreadyUpdated)
			{
				// A box that is already indeterminate matches neither test and stays indeterminate
				// for the rest of the merge.
				if (blockVM.IsChecked == false && value == Loop_Forever_Value)
				{
					blockVM.IsChecked = null;
				}
				else if (blockVM.IsChecked == true && value != Loop_Forever_Value)
				{
					blockVM.IsChecked = null;
				}

				// The comparison uses converted display values while the forever test uses the raw
				// value.
				blockVM.Value = Math.Max(displayVal, blockVM.Value);
			}
			else
			{
				blockVM.IsChecked = value == Loop_Forever_Value;
				blockVM.Value = displayVal;
				blockVM.AlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Converts by attribute type before merging; UpdateParameterValue converts by the block's
		/// parameter unit type instead.
		/// </summary>
		private void UpdateAttributeValue(ViewModel.BehaviorControlBlockViewModel blockVM, double value)
		{
			if (blockVM == null)
			{
				return;
			}

			double displayVal = BehaviorSectionVM.ConvertAttributeValueForView(value, blockVM.BehaviorAttributeType);
			UpdateValue(blockVM, displayVal);
		}

		private void UpdateParameterValue(ViewModel.BehaviorControlBlockViewModel blockVM, double value)
		{
			if (blockVM == null)
			{
				return;
			}

			double displayVal = BehaviorSectionVM.ConvertParameterValueForView(value, blockVM.ParameterUnitType);
			UpdateValue(blockVM, displayVal);
		}

		/// <summary>
		/// Shared numeric merge: equal values fall through to the plain assignment, and differing
		/// values keep the maximum. Example: 0.5 then 1.2 shows 1.2, and a further 0.8 leaves 1.2.
		/// </summary>
		private void UpdateValue(ViewModel.BehaviorControlBlockViewModel blockVM, double displayVal)
		{
			if (blockVM.AlreadyUpdated && blockVM.Value != displayVal)
			{
				blockVM.Value = Math.Max(displayVal, blockVM.Value);
			}
			else
			{
				blockVM.Value = displayVal;
				blockVM.AlreadyUpdated = true;
			}
		}

		/// <summary>
		/// Tabs with no offset block, such as when per-character behavior is not allowed, make this
		/// a no-op.
		/// </summary>
		private void ResetOffsetControlVisibility(bool showOffsetControl, SubBehaviorType subBehaviorType)
		{
			ViewModel.BehaviorControlBlockViewModel offsetVM = (subBehaviorType == SubBehaviorType.In ? _InOffsetVM :
				(subBehaviorType == SubBehaviorType.During ? _CenterOffsetVM :
					(subBehaviorType == SubBehaviorType.Out ? _OutOffsetVM : null)));

			if (offsetVM == null)
			{
				return;
			}

			offsetVM.ShowSliderBlock = showOffsetControl;
		}

		/// <summary>
		/// Shows the bounciness slider for Bounce, tension for Pulse and speed for every other
		/// movement type in the tab's list. Example: [Bounce, Pulse] shows bounciness and tension
		/// and leaves speed as it was.
		/// </summary>
		private void ResetInteroplaterModifierSlidersVisibility(SubBehaviorType subBehaviorType)
		{
			List<BehaviorMovementType> activeInterpolaterList = new List<BehaviorMovementType>();
			ViewModel.BehaviorControlBlockViewModel bouncinessVM, tensionVM, speedVM;
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
				{
					bouncinessVM = _InBouncinessVM;
					tensionVM = _InTensionVM;
					speedVM = _InSpeedVM;
					activeInterpolaterList = _InActiveInterpolaterList;
					break;
				}
				case SubBehaviorType.Out:
				{
					bouncinessVM = _OutBouncinessVM;
					tensionVM = _OutTensionVM;
					speedVM = _OutSpeedVM;
					activeInterpolaterList = _OutActiveInterpolaterList;
					break;
				}

				// During and any other tab get no slider blocks, so the null check below returns.
				default:
					bouncinessVM = null;
					tensionVM = null;
					speedVM = null;
					break;
			}

			// All three slider blocks must exist; they are created only by the edge-tab
			// generation.
			if (bouncinessVM == null || tensionVM == null || speedVM == null || activeInterpolaterList == null)
			{
				return;
			}

			foreach (var movementType in activeInterpolaterList)
			{
				switch (movementType)
				{
					case BehaviorMovementType.Bounce:
						bouncinessVM.ShowSliderBlock = true;
						break;
					case BehaviorMovementType.Pulse:
						tensionVM.ShowSliderBlock = true;
						break;
					default:
						speedVM.ShowSliderBlock = true;
						break;
				}
			}
		}

		/// <summary>
		/// Rebuilds only the tab named in the event; the other tabs keep their blocks and merged
		/// state.
		/// </summary>
		private void OnRefreshTab(object sender, RefreshBehaviorsTabEventArgs e)
		{
			if (BehaviorSectionVM == null)
			{
				return;
			}

			BehaviorSectionVM.IsConstructing = true;
			switch (e.SubBehaviorType)
			{
				case SubBehaviorType.In:
				{
					BehaviorSectionVM.InTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
					break;
				}
				case SubBehaviorType.During:
				{
					BehaviorSectionVM.DuringTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
					break;
				}
				case SubBehaviorType.Out:
				{
					BehaviorSectionVM.OutTabControlBlocks.ReplaceRange(GenerateControls(e.SubBehaviorType));
					break;
				}
			}

			BehaviorSectionVM.IsConstructing = false;
		}

		/// <summary>
		/// Builds one tab's blocks in display order: style, then render type, movement, parameters
		/// and the tab's closing controls. When the merged style is none, only the style block is
		/// returned.
		/// </summary>
		private List<ViewModel.BehaviorControlBlockViewModel> GenerateControls(SubBehaviorType subBehaviorType)
		{
			List<ViewModel.BehaviorControlBlockViewModel> blockList = new List<ViewModel.BehaviorControlBlockViewModel>();
			if (GenerateStyleControl(blockList, subBehaviorType))
			{
				return blockList;
			}

			// Decided once per full build in StartBlockGeneration, not per tab.
			if (_ParentMediaAllowsPerTextType)
			{
				GenerateRenderTypeAndCharacterOrderControl(blockList, subBehaviorType);
			}

			// Only the In and Out tabs have a movement attribute block; GenerateMovementControl
			// fills the interpolator list that the slider reset at the end reads.
			if (subBehaviorType != SubBehaviorType.During)
			{
				GenerateMovementControl(blockList, subBehaviorType);
			}

			GenerateParameterControls(blockList, subBehaviorType);

			if (subBehaviorType == SubBehaviorType.During)
			{
				GenerateEndOfPanelCenterTabAttributeControls(blockList);
			}
			else
			{
				GenerateEndOfPanelEdgeTabAttributeControls(blockList, subBehaviorType);
			}

			// Called after the slider blocks of this tab were generated and assigned, so it works
			// on the new blocks.
			ResetInteroplaterModifierSlidersVisibility(subBehaviorType);

			return blockList;
		}

		/// <summary>
		/// Degrees, Percent and Time get a unit suffix; Float gets none; any other unit only gets
		/// the two-decimal format and keeps the block's default step.
		/// </summary>
		private void FormatParameterTextBox(ViewModel.BehaviorControlBlockViewModel blockVM)
		{
			switch (blockVM.ParameterUnitType)
			{
				case ParameterUnitType.Degrees:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					blockVM.TextBoxTag = this.Degree_Tag;
					blockVM.StepAmount = 1;
					break;
				case ParameterUnitType.Float:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					blockVM.StepAmount = 1;
					break;
				case ParameterUnitType.Percent:
					blockVM.TextBoxStringFormat = this.Zero_Decimal_Places;
					blockVM.TextBoxTag = this.Percentage_Tag;
					blockVM.StepAmount = 1;
					break;
				case ParameterUnitType.Time:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					blockVM.TextBoxTag = this.Seconds_Tag;
					blockVM.StepAmount = 0.01;
					break;
				default:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					break;
			}
		}

		/// <summary>
		/// Time-like attributes step by 0.01 seconds, tension by 0.01 without a suffix, speed and
		/// bounciness by whole percent, and loops by whole counts.
		/// </summary>
		private void FormatAttributeTextBox(ViewModel.BehaviorControlBlockViewModel blockVM)
		{
			switch (blockVM.BehaviorAttributeType)
			{
				case BehaviorAttributeType.LoopTime:
				case BehaviorAttributeType.Offset:
				case BehaviorAttributeType.Delay:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					blockVM.TextBoxTag = this.Seconds_Tag;
					blockVM.StepAmount = 0.01;
					break;
				case BehaviorAttributeType.Tension:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					blockVM.StepAmount = 0.01;
					break;
				case BehaviorAttributeType.DurationPercent:
				case BehaviorAttributeType.Bounciness:
					blockVM.TextBoxStringFormat = this.Zero_Decimal_Places;
					blockVM.TextBoxTag = this.Percentage_Tag;
					blockVM.StepAmount = 1;
					break;
				case BehaviorAttributeType.Loops:
					blockVM.TextBoxStringFormat = this.Zero_Decimal_Places;
					blockVM.StepAmount = 1;
					break;
				default:
					blockVM.TextBoxStringFormat = this.Two_Decimal_Places;
					blockVM.StepAmount = 1;
					break;
			}
		}

		/// <summary>
		/// Gathers parameters from every selected behavior and makes one block per parameter name,
		/// so same-named parameters across behaviors merge into one block. The first pass builds
		/// the combo blocks and the second the numeric ones, so combo blocks always come first in
		/// the list; other interface types get no block.
		/// </summary>
		private void GenerateParameterControls(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			ViewModel.BehaviorControlBlockViewModel blockVM;
			Dictionary<string, ViewModel.BehaviorControlBlockViewModel> blockVMMap = new Dictionary<string, ViewModel.BehaviorControlBlockViewModel>();
			List<BehaviorParameterInfo> behaviorParamInfoList = new List<BehaviorParameterInfo>();

			foreach (ObjectId objectId in BehaviorSectionVM?.BehaviorIdList)
			{
				List<BehaviorParameterInfo> behaviorParametersList = BehaviorSectionVM?.PropertiesPanel.GetBehaviorParameterInfo(objectId, subBehaviorType);
				behaviorParamInfoList = behaviorParamInfoList.Concat(behaviorParametersList).ToList();
			}

			foreach (BehaviorParameterInfo behaviorParameter in behaviorParamInfoList)
			{
				switch (behaviorParameter.InterfaceType)
				{
					case ParameterUserInterfaceType.Directional:
						// A name already seen only merges its value into the existing block.
						if (blockVMMap.TryGetValue(behaviorParameter.Name, out blockVM))
						{
							this.UpdateDirectionParameter(blockVM, behaviorParameter.CurrentValue);
						}
						else
						{
							blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, behaviorParameter.Name,
								BehaviorSectionVM, EffectTypeHelper.BehaviorParameterModelStringToDisplayString(behaviorParameter.Name));
							blockVM.PopulateDirectionComboBox();
							this.UpdateDirectionParameter(blockVM, behaviorParameter.CurrentValue);
							blockVMMap.Add(behaviorParameter.Name, blockVM);
							blockList.Add(blockVM);
						}
						break;
					case ParameterUserInterfaceType.Movement:
						if (blockVMMap.TryGetValue(behaviorParameter.Name, out blockVM))
						{
							this.UpdateMovementParameter(blockVM, behaviorParameter.CurrentValue);
						}
						else
						{
							blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, behaviorParameter.Name,
								BehaviorSectionVM, EffectTypeHelper.BehaviorParameterModelStringToDisplayString(behaviorParameter.Name));
							blockVM.PopulateMovementComboBox();
							this.UpdateMovementParameter(blockVM, behaviorParameter.CurrentValue);
							blockVMMap.Add(behaviorParameter.Name, blockVM);
							blockList.Add(blockVM);
						}
						break;
				}
			}

			foreach (BehaviorParameterInfo behaviorParameter in behaviorParamInfoList)
			{
				switch (behaviorParameter.InterfaceType)
				{
					case ParameterUserInterfaceType.Numeric:
						if (blockVMMap.TryGetValue(behaviorParameter.Name, out blockVM))
						{
							this.UpdateParameterValue(blockVM, behaviorParameter.CurrentValue);
						}
						else
						{
							// Minimum and maximum come from the first parameter with this name,
							// converted to view units; later ones with the same name only merge
							// their values.
							blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, behaviorParameter.Name,
								BehaviorSectionVM, EffectTypeHelper.BehaviorParameterModelStringToDisplayString(behaviorParameter.Name),
								BehaviorSectionVM.ConvertParameterValueForView(behaviorParameter.MinValue, behaviorParameter.UnitType),
								BehaviorSectionVM.ConvertParameterValueForView(behaviorParameter.MaxValue, behaviorParameter.UnitType));
							// Must be set before UpdateParameterValue and FormatParameterTextBox,
							// which both read the unit type from the block.
							blockVM.ParameterUnitType = behaviorParameter.UnitType;
							this.UpdateParameterValue(blockVM, behaviorParameter.CurrentValue);
							this.FormatParameterTextBox(blockVM);
							blockVMMap.Add(behaviorParameter.Name, blockVM);
							blockList.Add(blockVM);
						}
						break;
				}
			}
		}

		/// <summary>
		/// During tab tail: loop time, optional offset, delay and loops, in that order.
		/// </summary>
		private void GenerateEndOfPanelCenterTabAttributeControls(List<ViewModel.BehaviorControlBlockViewModel> blockList)
		{
			this.GenerateLoopTimeControl(blockList);
			if (this._ParentMediaAllowsPerTextType)
			{
				this.GenerateOffsetControl(blockList, SubBehaviorType.During);
			}
			this.GenerateDelayControl(blockList);
			this.GenerateLoopsControl(blockList);
		}

		/// <summary>
		/// Edge tab tail: speed, bounciness, tension and optional offset; these assign the slider
		/// fields the slider reset reads.
		/// </summary>
		private void GenerateEndOfPanelEdgeTabAttributeControls(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			this.GenerateSpeedControl(blockList, subBehaviorType);
			this.GenerateBouncinessControl(blockList, subBehaviorType);
			this.GenerateTensionControl(blockList, subBehaviorType);
			if (this._ParentMediaAllowsPerTextType)
			{
				this.GenerateOffsetControl(blockList, subBehaviorType);
			}
		}

		/// <summary>
		/// Adds the style block and returns true when the merged style is the none marker, which
		/// tells GenerateControls to stop after it; a null list also returns true.
		/// </summary>
		private bool GenerateStyleControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return true;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Style,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Style);
			blockVM.PopulateStyleComboBox();

			List<string> subBehaviorNames = new List<string>();
			// One name per selected behavior; at least one behavior is expected, since First below
			// needs a non-empty list.
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				subBehaviorNames.Add(BehaviorSectionVM.PropertiesPanel.GetSubBehaviorName(objectId, subBehaviorType));
			}

			// Stores the list with duplicates before deduplication; the Union call below builds a
			// new list and leaves the stored one unchanged.
			SetSubBehaviorNames(subBehaviorNames, subBehaviorType);
			// Uniting the list with itself removes duplicates: [A, A, B] becomes [A, B].
			subBehaviorNames = subBehaviorNames.Union(subBehaviorNames).ToList();
			bool isNoStyle = false;

			// More than one distinct name means the selection disagrees, so the style shows Mixed
			// and is never treated as none.
			if (subBehaviorNames.Count > 1)
			{
				blockVM.BehaviorStyleType = BehaviorStyleType.Mixed;
			}
			else
			{
				blockVM.BehaviorStyleType = EffectTypeHelper.BehaviorStyleModelStringToStyleType(subBehaviorNames.First());
				isNoStyle = subBehaviorNames.First() == NeverTranslateClass.NeverTranslate("none");
			}

			blockList.Add(blockVM);
			AssignStyleVMMember(blockVM, subBehaviorType);

			return isNoStyle;
		}

		/// <summary>
		/// Merges render types over the selection, restarts the merge flag, then merges character
		/// orders, the same order that UpdateTabProperties keeps.
		/// </summary>
		private void GenerateRenderTypeAndCharacterOrderControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Type,
				BehaviorSectionVM, Properties.Resources.IDS_Type);
			blockVM.PopulateTypeAndCharacterOrderComboBox();
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateRenderTypeAttribute(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.Type));
			}

			blockVM.AlreadyUpdated = false;

			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateCharacterOrderAttribute(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.CharacterOrder));
			}
            
			// Any render type other than WholeElement, including Mixed, leaves the offset control
			// visible when the offset block is built.
			_ShowOffsetControl = blockVM.BehaviorRenderType != BehaviorRenderType.WholeElement;

			blockList.Add(blockVM);
		}

		/// <summary>
		/// Merges the During loop time of every selected behavior, keeping the largest value when
		/// they differ.
		/// </summary>
		private void GenerateLoopTimeControl(List<ViewModel.BehaviorControlBlockViewModel> blockList)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(SubBehaviorType.During, BehaviorAttributeType.LoopTime,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_LoopTime, 0.1, 5);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateAttributeValue(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(objectId, SubBehaviorType.During, BehaviorAttributeType.LoopTime));
			}

			FormatAttributeTextBox(blockVM);
			blockList.Add(blockVM);
		}

		private void GenerateOffsetControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return;
			}

			// The last constructor argument carries the visibility decided by the Type block built
			// earlier in this tab.
			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Offset,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Offset, 0, 2, false, this._ShowOffsetControl);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateAttributeValue(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.Offset));
			}

			FormatAttributeTextBox(blockVM);
			AssignOffsetVMMember(blockVM, subBehaviorType);
			blockList.Add(blockVM);
		}

		/// <summary>
		/// The block is stored in the tab's tension field so the slider reset can show it for Pulse
		/// movement.
		/// </summary>
		private void GenerateTensionControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Tension,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Tension, 1, 10, false, false);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateAttributeValue(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.Tension));
			}

			FormatAttributeTextBox(blockVM);
			AssignTensionVMMember(blockVM, subBehaviorType);
			blockList.Add(blockVM);
		}

		/// <summary>
		/// The block is stored in the tab's bounciness field so the slider reset can show it for
		/// Bounce movement.
		/// </summary>
		private void GenerateBouncinessControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Bounciness,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Bounce, 1, 95, false, false);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateAttributeValue(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.Bounciness));
			}

			FormatAttributeTextBox(blockVM);
			AssignBouncinessVMMember(blockVM, subBehaviorType);
			blockList.Add(blockVM);
		}

		/// <summary>
		/// Goes through UpdateMovementAttribute so each behavior's movement type is also recorded
		/// as an active interpolator for this tab.
		/// </summary>
		private void GenerateMovementControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.Movement,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Movement);
			blockVM.PopulateMovementComboBox();
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateMovementAttribute(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.Movement));
			}

			blockList.Add(blockVM);
		}

		/// <summary>
		/// Merges the During delay of every selected behavior, keeping the largest value when they
		/// differ.
		/// </summary>
		private void GenerateDelayControl(List<ViewModel.BehaviorControlBlockViewModel> blockList)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(SubBehaviorType.During, BehaviorAttributeType.Delay,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Delay, 0, 4);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateAttributeValue(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(objectId, SubBehaviorType.During, BehaviorAttributeType.Delay));
			}

			FormatAttributeTextBox(blockVM);
			blockList.Add(blockVM);
		}

		/// <summary>
		/// Merges the loop attribute through UpdateLoopsAttribute, so a mix of forever and finite
		/// counts shows an indeterminate check box.
		/// </summary>
		private void GenerateLoopsControl(List<ViewModel.BehaviorControlBlockViewModel> blockList)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(SubBehaviorType.During, BehaviorAttributeType.Loops,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Loops, 0, 10, true);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateLoopsAttribute(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorIntAttributeValue(objectId, SubBehaviorType.During, BehaviorAttributeType.Loops));
			}
			// Records the merged display value after all behaviors are merged, as the update path
			// does.
			BehaviorSectionVM.PrevLoopDisplayValue = blockVM.Value;

			FormatAttributeTextBox(blockVM);
			blockList.Add(blockVM);
		}

		/// <summary>
		/// The speed block holds the duration percent and is stored so the slider reset can show it
		/// for movement types other than Bounce and Pulse.
		/// </summary>
		private void GenerateSpeedControl(List<ViewModel.BehaviorControlBlockViewModel> blockList, SubBehaviorType subBehaviorType)
		{
			if (blockList == null)
			{
				return;
			}

			ViewModel.BehaviorControlBlockViewModel blockVM = new ViewModel.BehaviorControlBlockViewModel(subBehaviorType, BehaviorAttributeType.DurationPercent,
				BehaviorSectionVM, Properties.Resources.IDS_PropertiesPanel_BehaviorSection_Speed, 0, 100, false, false);
			foreach (ObjectId objectId in BehaviorSectionVM.BehaviorIdList)
			{
				UpdateAttributeValue(blockVM, BehaviorSectionVM.PropertiesPanel.GetBehaviorDoubleAttributeValue(objectId, subBehaviorType, BehaviorAttributeType.DurationPercent));
			}

			FormatAttributeTextBox(blockVM);
			AssignSpeedVMMember(blockVM, subBehaviorType);
			blockList.Add(blockVM);
		}

		#region Helper Function

		/// <summary>
		/// Each tab overwrites its own field, so the field always refers to the style block of the
		/// tab's latest build.
		/// </summary>
		private void AssignStyleVMMember(ViewModel.BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
		{
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
					this._InStyleVM = blockVM;
					break;
				case SubBehaviorType.During:
					this._CenterStyleVM = blockVM;
					break;
				case SubBehaviorType.Out:
					this._OutStyleVM = blockVM;
					break;
			}
		}

		private void AssignOffsetVMMember(ViewModel.BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
		{
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
					this._InOffsetVM = blockVM;
					break;
				case SubBehaviorType.During:
					this._CenterOffsetVM = blockVM;
					break;
				case SubBehaviorType.Out:
					this._OutOffsetVM = blockVM;
					break;
			}
		}

		/// <summary>
		/// A During value matches no case, so no field is written.
		/// </summary>
		private void AssignBouncinessVMMember(ViewModel.BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
		{
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
					this._InBouncinessVM = blockVM;
					break;
				case SubBehaviorType.Out:
					this._OutBouncinessVM = blockVM;
					break;
			}
		}

		private void AssignTensionVMMember(ViewModel.BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
		{
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
					this._InTensionVM = blockVM;
					break;
				case SubBehaviorType.Out:
					this._OutTensionVM = blockVM;
					break;
			}
		}

		private void AssignSpeedVMMember(ViewModel.BehaviorControlBlockViewModel blockVM, SubBehaviorType subBehaviorType)
		{
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
					this._InSpeedVM = blockVM;
					break;
				case SubBehaviorType.Out:
					this._OutSpeedVM = blockVM;
					break;
			}
		}

		/// <summary>
		/// Stores the caller's list itself, duplicates included, for the next ShouldRefreshTab
		/// comparison.
		/// </summary>
		private void SetSubBehaviorNames(List<string> subBehaviorNames, SubBehaviorType subBehaviorType)
		{
			switch (subBehaviorType)
			{
				case SubBehaviorType.In:
					this._InSubBehaviorNames = subBehaviorNames;
					break;
				case SubBehaviorType.During:
					this._CenterSubBehaviorNames = subBehaviorNames;
					break;
				case SubBehaviorType.Out:
					this._OutSubBehaviorNames = subBehaviorNames;
					break;
			}
		}
		#endregion
	}
}
