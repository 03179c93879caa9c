/*
 * Backs the cursor tab of the properties panel. It owns one sub view model per cursor and click
 * effect, takes editor state pushed through UpdateUI, and sends user edits back through the
 * properties panel and the cursor path gate. UpdateUI hands each part of its arguments to a
 * private Update method, and most of those write the sub view models' properties.
 * UpdateBasicProperties sets two flags that decide whether the opacity and scale setters write
 * media types, effect types or both. UpdateDoubleProperties also reads those flags, so BaseArgs
 * must be handled before DoubleProperties. Path editing state comes from the gate and is refreshed
 * through its mode change event and through tab changes.
 */
using InteropDependencies.CursorPath;
using InteropDependencies.Project;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonFiles.CursorPath;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.CursorSmoothing;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.ViewModel;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonViewModel.Command;
using System.Linq;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel.CursorEffects;
using FeatureSwitching;
using WPFSharedFiles.Services;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Implements IHistoryFreezerProvider by exposing the injected HistoryFreezer. The sub view
    /// model properties are getter-only and set once in the constructor, so bindings to them stay
    /// valid for the life of this instance.
    /// </summary>
    public class CursorSectionViewModel : BindableBase, ICursorSectionViewModel, IHistoryFreezerProvider
    {
        /// <summary>
        /// Target of every value write and revert made from this class; each call pairs a property
        /// type with a setter taken from _getPropertySetterProvider.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter object passed with each write: the Effect category for effect-typed
        /// values, Basic for media-typed ones, and a separate revert setter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Source of the cursor path gate, which handles line type, interpolater,
        /// smoothing-across-edits, restore and stop-editing calls, and of the editing mode change
        /// event subscribed in the constructor.
        /// </summary>
        private readonly InteropDependencies.IEditorInterop _editorGate;
        /// <summary>
        /// Decides whether path editing can start and starts it; only EditCursorPathCommand uses
        /// it.
        /// </summary>
        private readonly ICursorPathEditCoordinator _cursorPathEditCoordinator;

        /// <summary>
        /// Watched for tab changes, so that a current tab other than Cursor stops path editing.
        /// </summary>
        public ISelectedTabManager SelectedTabManager { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPropertiesPanelViewChanger PropertiesPanelViewChanger { get; }

        public IHeaderTitleViewModel HeaderTitleViewModel { get; }

        public IEditAllAnimationsViewModel EditAllAnimationsViewModel { get; }
        /// <summary>
        /// Exposed to satisfy IHistoryFreezerProvider.
        /// </summary>
        public IHistoryFreezer HistoryFreezer { get; }

        /// <summary>
        /// Cursor-level effect view models. UpdateDoubleProperties writes their values, and
        /// Highlight, Spotlight and Magnify also receive ease in/out updates.
        /// </summary>
        public ICursorHighlightViewModel CursorHighlightViewModel { get; }
        public ICursorMagnifyViewModel CursorMagnifyViewModel { get; }

        public ICursorSpotlightViewModel CursorSpotlightViewModel { get; }

        public ICursorSmoothingViewModel CursorSmoothingViewModel { get; }

        /// <summary>
        /// Left click effect view models. All of them except the sound one also take
        /// ShouldShowBefore from the cursor effect args.
        /// </summary>
        public ILeftClickRingsViewModel LeftClickRingsViewModel { get; }
        public ILeftClickRippleViewModel LeftClickRippleViewModel { get; }
        public ILeftClickScopeViewModel LeftClickScopeViewModel { get; }

        public ILeftClickSoundViewModel LeftClickSoundViewModel { get; }
        public ILeftClickTargetViewModel LeftClickTargetViewModel { get; }
        public ILeftClickWarpViewModel LeftClickWarpViewModel { get; }

        /// <summary>
        /// Right click counterparts, updated the same way as the left click set.
        /// </summary>
        public IRightClickRingsViewModel RightClickRingsViewModel { get; }
        public IRightClickRippleViewModel RightClickRippleViewModel { get; }

        public IRightClickScopeViewModel RightClickScopeViewModel { get; }

        public IRightClickSoundViewModel RightClickSoundViewModel { get; }

        public IRightClickTargetViewModel RightClickTargetViewModel { get; }
        public IRightClickWarpViewModel RightClickWarpViewModel { get; }
        /// <summary>
        /// Receives the whole UpdateUIEventArgs on every UpdateUI call and is not part of the
        /// bypass refresh.
        /// </summary>
        public ICursorReplacementViewModel CursorReplacementViewModel { get; }

        /// <summary>
        /// Each dependency is null-checked before any event subscription, so a failed check leaves
        /// no handlers registered on the gate or the tab manager.
        /// </summary>
        public CursorSectionViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            InteropDependencies.IEditorInterop editorGate, ICursorPathEditCoordinator cursorPathEditCoordinator,
            ICamtasiaFeatureManager camtasiaFeatureManager, IDispatcherService dispatcherService,
            ISelectedTabManager selectedTabManager, ITimelineSelectionState timelineSelectionState,
            IPropertiesPanelViewChanger propertiesPanelViewChanger, IHeaderTitleViewModel headerTitleViewModel,
            IEditAllAnimationsViewModel editAllAnimationsViewModel, IHistoryFreezer historyFreezer,
            ICursorHighlightViewModel cursorHighlightViewModel, ICursorMagnifyViewModel cursorMagnifyViewModel,
            ICursorSpotlightViewModel cursorSpotlightViewModel, ICursorSmoothingViewModel cursorSmoothingViewModel,
            ILeftClickRingsViewModel leftClickRingsViewModel, ILeftClickRippleViewModel leftClickRippleViewModel,
            ILeftClickScopeViewModel leftClickScopeViewModel, ILeftClickSoundViewModel leftClickSoundViewModel,
            ILeftClickTargetViewModel leftClickTargetViewModel, ILeftClickWarpViewModel leftClickWarpViewModel,
            IRightClickRingsViewModel rightClickRingsViewModel, IRightClickRippleViewModel rightClickRippleViewModel,
            IRightClickScopeViewModel rightClickScopeViewModel, IRightClickSoundViewModel rightClickSoundViewModel,
            IRightClickTargetViewModel rightClickTargetViewModel, IRightClickWarpViewModel rightClickWarpViewModel,
            ICursorReplacementViewModel cursorReplacementViewModel)
        {
            // A null argument throws at once with the parameter's name, before any later
            // assignment runs.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _editorGate = editorGate ?? throw new ArgumentNullException(nameof(editorGate));
            _cursorPathEditCoordinator = cursorPathEditCoordinator ?? throw new ArgumentNullException(nameof(cursorPathEditCoordinator));

            SelectedTabManager = selectedTabManager ?? throw new ArgumentNullException(nameof(selectedTabManager));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PropertiesPanelViewChanger = propertiesPanelViewChanger ?? throw new ArgumentNullException(nameof(propertiesPanelViewChanger));
            HeaderTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            EditAllAnimationsViewModel = editAllAnimationsViewModel ?? throw new ArgumentNullException(nameof(editAllAnimationsViewModel));

            HistoryFreezer = historyFreezer ?? throw new ArgumentNullException(nameof(historyFreezer));

            CursorHighlightViewModel = cursorHighlightViewModel ?? throw new ArgumentNullException(nameof(cursorHighlightViewModel));
            CursorMagnifyViewModel = cursorMagnifyViewModel ?? throw new ArgumentNullException(nameof(cursorMagnifyViewModel));
            CursorSpotlightViewModel = cursorSpotlightViewModel ?? throw new ArgumentNullException(nameof(cursorSpotlightViewModel));
            CursorSmoothingViewModel = cursorSmoothingViewModel ?? throw new ArgumentNullException(nameof(cursorSmoothingViewModel));

            LeftClickRingsViewModel = leftClickRingsViewModel ?? throw new ArgumentNullException(nameof(leftClickRingsViewModel));
            LeftClickRippleViewModel = leftClickRippleViewModel ?? throw new ArgumentNullException(nameof(leftClickRippleViewModel));
            LeftClickScopeViewModel = leftClickScopeViewModel ?? throw new ArgumentNullException(nameof(leftClickScopeViewModel));
            LeftClickSoundViewModel = leftClickSoundViewModel ?? throw new ArgumentNullException(nameof(leftClickSoundViewModel));
            LeftClickTargetViewModel = leftClickTargetViewModel ?? throw new ArgumentNullException(nameof(leftClickTargetViewModel));
            LeftClickWarpViewModel = leftClickWarpViewModel ?? throw new ArgumentNullException(nameof(leftClickWarpViewModel));

            RightClickRingsViewModel = rightClickRingsViewModel ?? throw new ArgumentNullException(nameof(rightClickRingsViewModel));
            RightClickRippleViewModel = rightClickRippleViewModel ?? throw new ArgumentNullException(nameof(rightClickRippleViewModel));
            RightClickScopeViewModel = rightClickScopeViewModel ?? throw new ArgumentNullException(nameof(rightClickScopeViewModel));
            RightClickSoundViewModel = rightClickSoundViewModel ?? throw new ArgumentNullException(nameof(rightClickSoundViewModel));
            RightClickTargetViewModel = rightClickTargetViewModel ?? throw new ArgumentNullException(nameof(rightClickTargetViewModel));
            RightClickWarpViewModel = rightClickWarpViewModel ?? throw new ArgumentNullException(nameof(rightClickWarpViewModel));
            this.CursorReplacementViewModel =
                cursorReplacementViewModel ?? throw new ArgumentNullException(nameof(cursorReplacementViewModel));
            // The picker offers these four interpolaters in this order. Unspecified is not among
            // them, and the setter never forwards Unspecified to the gate.
            InterpolaterTypeItems = new List<CursorPathInterpolaterTypeItem>
            {
                new CursorPathInterpolaterTypeItem(CursorPathInterpolaterType.Bezier),
                new CursorPathInterpolaterTypeItem(CursorPathInterpolaterType.Adaptive),
                new CursorPathInterpolaterTypeItem(CursorPathInterpolaterType.Minimal),
                new CursorPathInterpolaterTypeItem(CursorPathInterpolaterType.Averaged),
            };

            // Subscribed only after every field and property is assigned, so neither handler can
            // run against a partly built instance.
            _editorGate.CursorPathEditingModeChanged += OnCursorPathEditingModeChanged;
            SelectedTabManager.SelectedTabChanged += OnSelectedTabChanged;
        }

        /// <summary>
        /// IsFinishEditState is computed from the gate and has no backing field to change. Raising
        /// it here makes the view re-read it when the editing mode moves.
        /// </summary>
        private void OnCursorPathEditingModeChanged(object sender, CursorPathEditingModeChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(IsFinishEditState));
        }

        /// <summary>
        /// The check uses only the tab that is current now, not the previous one. A switch between
        /// two non-cursor tabs therefore also ends path editing.
        /// </summary>
        private void OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            var currentTabType = SelectedTabManager.GetCurrentTab();
            if (currentTabType != MediaTabType.Cursor)
            {
                // Called every time a non-cursor tab becomes current, whether or not editing was
                // active.
                _editorGate.GetCursorPathGate().StopEditingCursorPath();
            }
        }

        /// <summary>
        /// Set only by UpdateBasicProperties from BaseArgs.
        /// </summary>
        private bool _showCursorTab;
        public bool ShowCursorTab
        {
            get { return _showCursorTab; }
            set { SetProperty(ref _showCursorTab, value); }
        }

        /// <summary>
        /// Both flags come from BaseArgs in UpdateBasicProperties and raise no change notification.
        /// They choose which property types the opacity and scale setters write, and whether
        /// UpdateDoubleProperties merges media and effect values.
        /// </summary>
        private bool _shouldSetCursorEffectProperties;
        private bool _shouldSetCursorMediaProperties;

        private double _cursorOpacity; // 0% to 100%
        /// <summary>
        /// A changed value is kept as a percentage but written as a fraction: 75 becomes 0.75. With
        /// both flags set, one change writes two properties, the effect one through the Effect
        /// setter and the media one through the Basic setter. With neither flag set, only the field
        /// and the view change.
        /// </summary>
        public double CursorOpacity
        {
            get { return _cursorOpacity; }
            set
            {
                // SetProperty returns false for an equal value, so assigning the same number again
                // writes nothing back to the panel.
                if (SetProperty(ref _cursorOpacity, value))
                {
                    if (_shouldSetCursorEffectProperties)
                    {
                        // Dividing the double by 100f yields a double, and 100f is exact, so the
                        // fraction keeps full double precision.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorEffectOpacityInInches, _cursorOpacity / 100f, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    }
                    if (_shouldSetCursorMediaProperties)
                    {
                        _propertiesPanel.ChangeDoublePropertyValue(PropertyType.CursorMediaOpacity, _cursorOpacity / 100f, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                    }
                }
            }
        }

        /// <summary>
        /// Set by UpdateRevertableProperties when either the media or the effect opacity type is
        /// listed as revertable.
        /// </summary>
        private bool _cursorOpacityRevertable;
        public bool IsCursorOpacityRevertable
        {
            get { return _cursorOpacityRevertable; }
            set { SetProperty(ref _cursorOpacityRevertable, value); }
        }

        private double _cursorScale; // percentage
        /// <summary>
        /// Same shape as CursorOpacity: 150 in the view becomes 1.5 in the panel, under the same
        /// two flags.
        /// </summary>
        public double CursorScale
        {
            get { return _cursorScale; }
            set
            {
                // An equal value leaves both writes out, so repeated assignments from
                // UpdateDoubleProperties do not echo unchanged scales.
                if (SetProperty(ref _cursorScale, value))
                {
                    if (_shouldSetCursorEffectProperties)
                    {
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorEffectScaleInInches, _cursorScale / 100f, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    }
                    if (_shouldSetCursorMediaProperties)
                    {
                        _propertiesPanel.ChangeDoublePropertyValue(PropertyType.CursorMediaScale, _cursorScale / 100f, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Basic));
                    }
                }
            }
        }

        private bool _cursorScaleRevertable;
        public bool IsCursorScaleRevertable
        {
            get { return _cursorScaleRevertable; }
            set { SetProperty(ref _cursorScaleRevertable, value); }
        }

        /// <summary>
        /// Created on first read and cached, so every binding sees one instance. Its CanExecute is
        /// always true, and each run reverts all four opacity and scale types together.
        /// </summary>
        private ICommand _revertCursorPropertiesCommand;
        public ICommand RevertCursorPropertiesCommand
        {
            get
            {
                return _revertCursorPropertiesCommand ?? (_revertCursorPropertiesCommand = new RelayCommand(() =>
                {
                    // One call with one revert setter covers the whole list, unlike the separate
                    // opacity and scale reverts, which make two calls each.
                    _propertiesPanel.RevertPropertyValues(CursorPropertyTypes(),
                        _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () => true
                ));
            }
        }

        /// <summary>
        /// Built without a CanExecute, so Prism keeps it always enabled. Its enablement is not tied
        /// to IsCursorOpacityRevertable here.
        /// </summary>
        private ICommand _revertCursorOpacityCommand;
        public ICommand RevertCursorOpacityCommand
        {
            get { return _revertCursorOpacityCommand ?? (_revertCursorOpacityCommand = new DelegateCommand(RevertCursorOpacity)); }
        }

        private ICommand _revertCursorScaleCommand;
        public ICommand RevertCursorScaleCommand
        {
            get { return _revertCursorScaleCommand ?? (_revertCursorScaleCommand = new DelegateCommand(RevertCursorScale)); }
        }

        /// <summary>
        /// Reverts media scale and then effect scale as two calls, each with its own revert setter
        /// from the provider. Both are reverted whichever write flags are set.
        /// </summary>
        private void RevertCursorScale()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMediaScale,
                _getPropertySetterProvider.GetRevertPropertySetter());

            _propertiesPanel.RevertPropertyValue(PropertyType.CursorEffectScaleInInches,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Mirrors RevertCursorScale for the opacity pair: media first, then effect.
        /// </summary>
        private void RevertCursorOpacity()
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.CursorMediaOpacity,
                _getPropertySetterProvider.GetRevertPropertySetter());

            _propertiesPanel.RevertPropertyValue(PropertyType.CursorEffectOpacityInInches,
                _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Returns a new list on each call, holding the media and effect types for both opacity and
        /// scale.
        /// </summary>
        private List<PropertyType> CursorPropertyTypes()
        {
            return new List<PropertyType>
            {
                PropertyType.CursorMediaOpacity,
                PropertyType.CursorMediaScale,
                PropertyType.CursorEffectScaleInInches,
                PropertyType.CursorEffectOpacityInInches
            };
        }

        /// <summary>
        /// Delegates to the coordinator. CanEditCursorPath asks the same coordinator whether
        /// editing applies.
        /// </summary>
        private void EditCursorPath()
        {
            _cursorPathEditCoordinator.CoordinateEditing();
        }

        private bool CanEditCursorPath()
        {
            return _cursorPathEditCoordinator.ShouldCoordinateEditing();
        }

        /// <summary>
        /// ObservesProperty makes Prism re-query CanEditCursorPath whenever AllowCursorPathEditing
        /// raises a change notification.
        /// </summary>
        private ICommand _editCursorPathCommand;
        public ICommand EditCursorPathCommand
        {
            get
            {
                return _editCursorPathCommand ?? (_editCursorPathCommand = new DelegateCommand(EditCursorPath, CanEditCursorPath)
                   .ObservesProperty(() => AllowCursorPathEditing));
            }
        }

        private void RestoreMediaCursorPath()
        {
            _editorGate.GetCursorPathGate().RestoreMediaCursorPath();
        }

        /// <summary>
        /// ObservesCanExecute uses the current value of CanRestore as CanExecute and re-queries it
        /// when CanRestore changes, so BaseArgs control whether restore is enabled.
        /// </summary>
        private ICommand _restoreMediaCursorPathCommand;
        public ICommand RestoreMediaCursorPathCommand
        {
            get
            {
                return _restoreMediaCursorPathCommand ?? (_restoreMediaCursorPathCommand = new DelegateCommand(RestoreMediaCursorPath)
                    .ObservesCanExecute(() => CanRestore));
            }
        }

        /// <summary>
        /// Set from BaseArgs. It enables EditCursorPathCommand and is one half of
        /// IsFinishEditState.
        /// </summary>
        private bool _allowCursorPathEditing;
        public bool AllowCursorPathEditing
        {
            get { return _allowCursorPathEditing; }
            set
            {
                SetProperty(ref _allowCursorPathEditing, value);
                // Raised even when SetProperty saw no change. This costs one gate query and keeps
                // IsFinishEditState current after every assignment.
                RaisePropertyChanged(nameof(IsFinishEditState));
            }
        }

        /// <summary>
        /// Drives the enablement of RestoreMediaCursorPathCommand; set from BaseArgs.
        /// </summary>
        private bool _canRestore;
        public bool CanRestore
        {
            get { return _canRestore; }
            set { SetProperty(ref _canRestore, value); }
        }

        /// <summary>
        /// Queries the gate on every read; nothing in this class caches the answer.
        /// </summary>
        private bool IsAnySelectedMediaInCursorPathEditingMode => _editorGate.GetCursorPathGate().IsAnySelectedMediaInCursorPathEditingMode();

        /// <summary>
        /// True only when editing is allowed and the gate reports a selected medium in editing
        /// mode. When editing is not allowed, &amp;&amp; stops at the first operand and the gate is
        /// not queried.
        /// </summary>
        public bool IsFinishEditState => AllowCursorPathEditing && IsAnySelectedMediaInCursorPathEditingMode;

        /// <summary>
        /// These four flags are computed on each read. They refresh in the view when the
        /// CurrentCursorPathLineType setter or UpdateUI raises them.
        /// </summary>
        public bool IsLineTypeLinearInLinearOutEnabled => CanChangeAnySelectedKeyframeToLineType(CursorPathLineType.LinearInLinearOut);
        public bool IsLineTypeLinearInCurvedOutEnabled => CanChangeAnySelectedKeyframeToLineType(CursorPathLineType.LinearInCurvedOut);
        public bool IsLineTypeCurvedInLinearOutEnabled => CanChangeAnySelectedKeyframeToLineType(CursorPathLineType.CurvedInLinearOut);
        public bool IsLineTypeCurvedInCurvedOutEnabled => CanChangeAnySelectedKeyframeToLineType(CursorPathLineType.CurvedInCurvedOut);

        /// <summary>
        /// Asks the gate whether any selected keyframe can take the given type. Each flag read
        /// calls this once, so refreshing all four flags makes four gate calls.
        /// </summary>
        private bool CanChangeAnySelectedKeyframeToLineType(CursorPathLineType type)
        {
            return _editorGate.GetCursorPathGate().CanChangeAnySelectedKeyframeToLineType(type);
        }
        
        /// <summary>
        /// Holds the line type shown for the selected path. UpdateUI writes this field directly,
        /// and the setter passes user choices to the gate.
        /// </summary>
        private CursorPathLineType _currentCursorPathLineType;

        public CursorPathLineType CurrentCursorPathLineType
        {
            get { return _currentCursorPathLineType; }
            set
            {
                // The gate is told only about an actual change to a concrete type. Choosing
                // Unspecified, or choosing the current type again, sends nothing.
                if (SetProperty(ref _currentCursorPathLineType, value) &&
                    _currentCursorPathLineType != CursorPathLineType.Unspecified)
                {
                    _editorGate.GetCursorPathGate().SetLineType(_currentCursorPathLineType);
                }

                // Raised even without a change, so the four enable flags are re-read from the gate
                // after every assignment.
                RaisePropertyChanged(nameof(IsLineTypeLinearInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeLinearInCurvedOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInCurvedOutEnabled));
            }
        }

        /// <summary>
        /// Fixed in the constructor and never replaced.
        /// </summary>
        public IEnumerable<CursorPathInterpolaterTypeItem> InterpolaterTypeItems { get; }

        private CursorPathInterpolaterType _currentCursorPathInterpolaterType;
        /// <summary>
        /// Like CurrentCursorPathLineType, it forwards only real changes to concrete types, but it
        /// raises no other properties.
        /// </summary>
        public CursorPathInterpolaterType CurrentCursorPathInterpolaterType
        {
            get { return _currentCursorPathInterpolaterType; }
            set
            {
                if (SetProperty(ref _currentCursorPathInterpolaterType, value) &&
                    _currentCursorPathInterpolaterType != CursorPathInterpolaterType.Unspecified)
                {
                    _editorGate.GetCursorPathGate().SetInterpolaterType(_currentCursorPathInterpolaterType);
                }
            }
        }

        /// <summary>
        /// Set from CursorPathArgs in UpdateUI. The public setter stores the value but sends
        /// nothing to the gate.
        /// </summary>
        private bool _isAnyCursorPathPointSelected;

        public bool IsAnyCursorPathPointSelected
        {
            get { return _isAnyCursorPathPointSelected; }
            set { SetProperty(ref _isAnyCursorPathPointSelected, value); }
        }

        /// <summary>
        /// Applies one snapshot of editor state, and each null part of e leaves its own state
        /// unchanged. CursorPathArgs values go straight into backing fields with explicit raises,
        /// so none of them is echoed back to the gate through the setters. BaseArgs is handled
        /// before DoubleProperties, so the two write flags are current when UpdateDoubleProperties
        /// merges and assigns opacity and scale.
        /// </summary>
        public void UpdateUI(UpdateUIEventArgs e)
        {
            var args = e.CursorPathArgs;
            if (args != null)
            {
                // Writing the field and raising by hand skips the setter, which would otherwise
                // call SetLineType on the gate with the value that just came from it.
                _currentCursorPathLineType = args.CursorPathLineType;
                RaisePropertyChanged(nameof(CurrentCursorPathLineType));
                RaisePropertyChanged(nameof(IsLineTypeLinearInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeLinearInCurvedOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInLinearOutEnabled));
                RaisePropertyChanged(nameof(IsLineTypeCurvedInCurvedOutEnabled));

                _currentCursorPathInterpolaterType = args.CursorPathInterpolaterType;
                RaisePropertyChanged(nameof(CurrentCursorPathInterpolaterType));

                _isAnyCursorPathPointSelected = args.IsAnyCursorPathPointSelected;
                RaisePropertyChanged(nameof(IsAnyCursorPathPointSelected));

                // The same direct write applies to the nullable smoothing flag, so an incoming
                // value is not sent back through SetSmoothCursorAcrossEditsOnSelectedMedia.
                _smoothCursorAcrossEdits = args.SmoothCursorAcrossEdits;
                RaisePropertyChanged(nameof(SmoothCursorAcrossEdits));
            }

            // Called whether or not CursorPathArgs is present, with the full args.
            CursorReplacementViewModel.UpdateUI(e);

            if (e.BaseArgs != null) UpdateBasicProperties(e.BaseArgs);
            // The contents of the selection args are not read; their presence alone triggers a
            // bypass refresh in each effect view model.
            if (e.EffectSelectionArgs != null) UpdateBypassableEffects();
            if (e.CursorArgs != null) UpdateCursorEffectProperties(e.CursorArgs);
            if (e.EaseInOutArgs != null) UpdateEaseInOutProperties(e.EaseInOutArgs);

            // UpdateDoubleProperties can remove keys from this dictionary, so the caller's
            // instance may come back smaller.
            if (e.DoubleProperties != null) UpdateDoubleProperties(e.DoubleProperties);
            if (e.StringProperties != null) UpdateStringProperties(e.StringProperties);
            if (e.RevertableProperties != null) UpdateRevertableProperties(e.RevertableProperties);
            if (e.IndeterminateProperties != null) UpdateIndeterminateProperties(e.IndeterminateProperties);
        }

        /// <summary>
        /// ShowCursorTab, AllowCursorPathEditing and CanRestore go through their setters and notify
        /// the view. The two write flags are plain fields and notify nothing.
        /// </summary>
        private void UpdateBasicProperties(BasicEventArgs args)
        {
            ShowCursorTab = args.ShowCursorTab;
            // Going through the setter also raises IsFinishEditState and lets
            // EditCursorPathCommand re-query its CanExecute.
            AllowCursorPathEditing = args.AllowCursorPathEditing;
            CanRestore = args.CanRestore;
            _shouldSetCursorEffectProperties = args.ShouldSetCursorEffectProperties;
            _shouldSetCursorMediaProperties = args.ShouldSetCursorMediaProperties;
        }

        /// <summary>
        /// Every cursor and click effect view model re-reads its bypass state.
        /// CursorReplacementViewModel is not part of this refresh.
        /// </summary>
        private void UpdateBypassableEffects()
        {
            CursorHighlightViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorMagnifyViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorSmoothingViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            CursorSpotlightViewModel.BypassableEffectViewModel.UpdateIsBypassed();

            LeftClickRingsViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickRippleViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickScopeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickSoundViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickTargetViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            LeftClickWarpViewModel.BypassableEffectViewModel.UpdateIsBypassed();

            RightClickRingsViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickRippleViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickScopeViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickSoundViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickTargetViewModel.BypassableEffectViewModel.UpdateIsBypassed();
            RightClickWarpViewModel.BypassableEffectViewModel.UpdateIsBypassed();
        }

        /// <summary>
        /// The five visual click effects on each side take ShouldShowBefore straight from the args;
        /// the sound view models get none.
        /// </summary>
        private void UpdateCursorEffectProperties(CursorEffectEventArgs args)
        {
            LeftClickRingsViewModel.ShouldShowBefore = args.LeftClickRingsShowBefore;
            LeftClickRippleViewModel.ShouldShowBefore = args.LeftClickRippleShowBefore;
            LeftClickWarpViewModel.ShouldShowBefore = args.LeftClickWarpShowBefore;
            LeftClickScopeViewModel.ShouldShowBefore = args.LeftClickScopeShowBefore;
            LeftClickTargetViewModel.ShouldShowBefore = args.LeftClickTargetShowBefore;
            RightClickRingsViewModel.ShouldShowBefore = args.RightClickRingsShowBefore;
            RightClickRippleViewModel.ShouldShowBefore = args.RightClickRippleShowBefore;
            RightClickWarpViewModel.ShouldShowBefore = args.RightClickWarpShowBefore;
            RightClickScopeViewModel.ShouldShowBefore = args.RightClickScopeShowBefore;
            RightClickTargetViewModel.ShouldShowBefore = args.RightClickTargetShowBefore;
        }

        /// <summary>
        /// Only highlight, spotlight and magnify take ease in/out values, and each receives the
        /// same args object.
        /// </summary>
        private void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            CursorHighlightViewModel.UpdateEaseInOutProperties(args);
            CursorSpotlightViewModel.UpdateEaseInOutProperties(args);
            CursorMagnifyViewModel.UpdateEaseInOutProperties(args);
        }

        /// <summary>
        /// Routes each key to its view model. Fractions for percentage controls are multiplied by
        /// 100, while sizes, durations and similar values pass through unscaled. Keys without a
        /// case fall through the switch and are ignored.
        /// </summary>
        private void UpdateDoubleProperties(Dictionary<PropertyType, double> doubleProps)
        {
            // With both write flags set, media and effect values are merged by taking the larger
            // one: media scale 1.5 and effect scale 1.2 give CursorScale 150. All four keys must
            // then be present, or the indexer throws KeyNotFoundException.
            if (_shouldSetCursorEffectProperties && _shouldSetCursorMediaProperties)
            {
                // Assigning through the setter writes the merged value back to both the media and
                // the effect property whenever it differs from the current field.
                CursorScale = Math.Max(doubleProps[PropertyType.CursorMediaScale], doubleProps[PropertyType.CursorEffectScaleInInches]) * 100.0f;
                CursorOpacity = Math.Max(doubleProps[PropertyType.CursorMediaOpacity], doubleProps[PropertyType.CursorEffectOpacityInInches]) * 100.0f;
                // Removing the four keys from the caller's dictionary keeps the loop below from
                // overwriting the merged values with single ones. The removal happens before the
                // foreach starts, so the enumeration is not invalidated.
                doubleProps.Remove(PropertyType.CursorMediaScale);
                doubleProps.Remove(PropertyType.CursorMediaOpacity);
                doubleProps.Remove(PropertyType.CursorEffectScaleInInches);
                doubleProps.Remove(PropertyType.CursorEffectOpacityInInches);
            }

            // When only one flag or neither is set, each of the four opacity and scale keys
            // present assigns its own value. A media key and an effect key for the same quantity
            // overwrite each other in enumeration order.
            foreach (var item in doubleProps)
            {
                switch (item.Key)
                {
                    case PropertyType.CursorMediaOpacity:
                        // For example, a media opacity of 0.4 shows as 40.
                        CursorOpacity = item.Value*100.0f;
                        break;
                    case PropertyType.CursorMediaScale:
                        CursorScale = item.Value*100.0f;
                        break;
                    case PropertyType.CursorEffectOpacityInInches:
                        CursorOpacity = item.Value*100.0f;
                        break;
                    case PropertyType.CursorEffectScaleInInches:
                        CursorScale = item.Value*100.0f;
                        break; 
                    // Size is passed unscaled, unlike softness, which is multiplied by 100.
                    case PropertyType.CursorHighlightSize:
                        CursorHighlightViewModel.Size = item.Value;
                        break;
                    case PropertyType.CursorHighlightSoftness:
                        CursorHighlightViewModel.Softness = item.Value * 100;
                        break;
                    case PropertyType.CursorHighlightRed:
                    case PropertyType.CursorHighlightGreen:
                    case PropertyType.CursorHighlightBlue:
                    case PropertyType.CursorHighlightOpacity:
                        // Any one of these four keys rebuilds the whole color and opacity, so all
                        // four must be present. The same work can repeat up to four times per
                        // update, with the same result each time.
                        CursorHighlightViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.CursorHighlightRed],
                            doubleProps[PropertyType.CursorHighlightGreen],
                            doubleProps[PropertyType.CursorHighlightBlue]);
                        // The opacity fraction becomes a percentage: 0.6 shows as 60.
                        CursorHighlightViewModel.Opacity = doubleProps[PropertyType.CursorHighlightOpacity] * 100.0;
                        break;
                    case PropertyType.CursorSpotlightSize:
                        CursorSpotlightViewModel.Size = item.Value;
                        break;
                    case PropertyType.CursorSpotlightSoftness:
                        CursorSpotlightViewModel.Softness = item.Value * 100;
                        break;
                    case PropertyType.CursorSpotlightSaturation:
                        CursorSpotlightViewModel.Saturation = item.Value * 100;
                        break;
                    case PropertyType.CursorSpotlightOpacity:
                        CursorSpotlightViewModel.Opacity = item.Value * 100;
                        break;
                    case PropertyType.CursorSpotlightBlur:
                        CursorSpotlightViewModel.Blur = item.Value;
                        break;
                    case PropertyType.CursorSpotlightRed:
                    case PropertyType.CursorSpotlightGreen:
                    case PropertyType.CursorSpotlightBlue:
                        // Only red, green and blue trigger this case, but it also reads
                        // CursorSpotlightAlpha, which must be present whenever any channel is. It
                        // sets Opacity from that value, just as the CursorSpotlightOpacity case
                        // does from its own.
                        CursorSpotlightViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.CursorSpotlightRed],
                            doubleProps[PropertyType.CursorSpotlightGreen],
                            doubleProps[PropertyType.CursorSpotlightBlue]);
                        CursorSpotlightViewModel.Opacity = doubleProps[PropertyType.CursorSpotlightAlpha] * 100.0;
                        break;
                    case PropertyType.CursorMagnifySize:
                        CursorMagnifyViewModel.Size = item.Value;
                        break;
                    case PropertyType.CursorMagnifyZoom:
                        // Zoom and shadow pass through unscaled.
                        CursorMagnifyViewModel.Zoom = item.Value;
                        break;
                    case PropertyType.CursorMagnifyShadow:
                        CursorMagnifyViewModel.Shadow = item.Value;
                        break;
                    case PropertyType.CursorMagnifySoftness:
                        CursorMagnifyViewModel.Softness = item.Value * 100;
                        break;
                    case PropertyType.CursorSmoothingDuration:
                        // Smoothing duration and delay pass through unscaled.
                        CursorSmoothingViewModel.Duration = item.Value;
                        break;
                    case PropertyType.CursorSmoothingDelay:
                        CursorSmoothingViewModel.Delay = item.Value;
                        break;
                    case PropertyType.CursorSmoothingEasing:
                        // The value is truncated before the comparison, so 3 and 3.7 both turn
                        // easing on, and any other whole part turns it off.
                        CursorSmoothingViewModel.Easing = ((int) item.Value) == 3;
                        break; 
                    case PropertyType.CursorSmoothingLingering:
                        // The comparison is exact, so only a value of exactly 1 turns lingering
                        // on.
                        CursorSmoothingViewModel.Lingering = item.Value == 1;
                        break;
                    case PropertyType.LeftClickRingsSize:
                        LeftClickRingsViewModel.Size = item.Value;
                        break;
                    case PropertyType.LeftClickRingsWidth:
                        LeftClickRingsViewModel.Width = item.Value;
                        break;
                    case PropertyType.LeftClickRingsDuration:
                        LeftClickRingsViewModel.Duration = item.Value;
                        break;
                    case PropertyType.LeftClickRingsRed:
                    case PropertyType.LeftClickRingsGreen:
                    case PropertyType.LeftClickRingsBlue:
                    case PropertyType.LeftClickRingsOpacity:
                        // Same pattern as the highlight color: any of the four keys rebuilds the
                        // color and opacity from all four.
                        LeftClickRingsViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.LeftClickRingsRed],
                            doubleProps[PropertyType.LeftClickRingsGreen],
                            doubleProps[PropertyType.LeftClickRingsBlue]);

                        LeftClickRingsViewModel.Opacity = doubleProps[PropertyType.LeftClickRingsOpacity] * 100.0;
                        break;
                    case PropertyType.LeftClickRippleSize:
                        LeftClickRippleViewModel.Size = item.Value;
                        break;
                    case PropertyType.LeftClickRippleIntensity:
                        LeftClickRippleViewModel.Intensity = item.Value;
                        break;
                    case PropertyType.LeftClickRippleDuration:
                        LeftClickRippleViewModel.Duration = item.Value;
                        break;
                    case PropertyType.LeftClickWarpSize:
                        LeftClickWarpViewModel.Size = item.Value;
                        break;
                    case PropertyType.LeftClickWarpIntensity:
                        LeftClickWarpViewModel.Intensity = item.Value;
                        break;
                    case PropertyType.LeftClickWarpDuration:
                        LeftClickWarpViewModel.Duration = item.Value;
                        break;
                    case PropertyType.LeftClickScopeSize:
                        LeftClickScopeViewModel.Size = item.Value;
                        break;
                    case PropertyType.LeftClickScopeDuration:
                        LeftClickScopeViewModel.Duration = item.Value;
                        break;
                    case PropertyType.LeftClickScopeRed:
                    case PropertyType.LeftClickScopeGreen:
                    case PropertyType.LeftClickScopeBlue:
                    case PropertyType.LeftClickScopeOpacity:
                        LeftClickScopeViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.LeftClickScopeRed],
                            doubleProps[PropertyType.LeftClickScopeGreen],
                            doubleProps[PropertyType.LeftClickScopeBlue]);
                        LeftClickScopeViewModel.Opacity = doubleProps[PropertyType.LeftClickScopeOpacity] * 100.0;
                        break;
                    case PropertyType.LeftClickTargetSize:
                        LeftClickTargetViewModel.Size = item.Value;
                        break;
                    case PropertyType.LeftClickTargetRings:
                        // Math.Round rounds halves to even by default, so 2.5 rings show as 2 and
                        // 3.5 as 4.
                        LeftClickTargetViewModel.Rings = (int) Math.Round(item.Value);
                        break;
                    case PropertyType.LeftClickTargetDuration:
                        LeftClickTargetViewModel.Duration = item.Value;
                        break;
                    case PropertyType.LeftClickTargetRed:
                    case PropertyType.LeftClickTargetGreen:
                    case PropertyType.LeftClickTargetBlue:
                    case PropertyType.LeftClickTargetOpacity:
                        LeftClickTargetViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.LeftClickTargetRed],
                            doubleProps[PropertyType.LeftClickTargetGreen],
                            doubleProps[PropertyType.LeftClickTargetBlue]);
                        LeftClickTargetViewModel.Opacity = doubleProps[PropertyType.LeftClickTargetOpacity] * 100.0;
                        break;
                    case PropertyType.LeftClickSoundVolume:
                        // Volume is a fraction scaled to percent: 0.8 shows as 80.
                        LeftClickSoundViewModel.Volume = item.Value * 100.0;
                        break;
                    case PropertyType.RightClickRingsSize:
                        RightClickRingsViewModel.Size = item.Value;
                        break;
                    case PropertyType.RightClickRingsWidth:
                        RightClickRingsViewModel.Width = item.Value;
                        break;
                    case PropertyType.RightClickRingsDuration:
                        RightClickRingsViewModel.Duration = item.Value;
                        break;
                    case PropertyType.RightClickRingsRed:
                    case PropertyType.RightClickRingsGreen:
                    case PropertyType.RightClickRingsBlue:
                    case PropertyType.RightClickRingsOpacity:
                        RightClickRingsViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.RightClickRingsRed],
                            doubleProps[PropertyType.RightClickRingsGreen],
                            doubleProps[PropertyType.RightClickRingsBlue]);

                        RightClickRingsViewModel.Opacity = doubleProps[PropertyType.RightClickRingsOpacity] * 100.0;
                        break;
                    case PropertyType.RightClickRippleSize:
                        RightClickRippleViewModel.Size = item.Value;
                        break;
                    case PropertyType.RightClickRippleIntensity:
                        RightClickRippleViewModel.Intensity = item.Value;
                        break;
                    case PropertyType.RightClickRippleDuration:
                        RightClickRippleViewModel.Duration = item.Value;
                        break;
                    case PropertyType.RightClickWarpSize:
                        RightClickWarpViewModel.Size = item.Value;
                        break;
                    case PropertyType.RightClickWarpIntensity:
                        RightClickWarpViewModel.Intensity = item.Value;
                        break;
                    case PropertyType.RightClickWarpDuration:
                        RightClickWarpViewModel.Duration = item.Value;
                        break;
                    case PropertyType.RightClickScopeSize:
                        RightClickScopeViewModel.Size = item.Value;
                        break;
                    case PropertyType.RightClickScopeDuration:
                        RightClickScopeViewModel.Duration = item.Value;
                        break;
                    case PropertyType.RightClickScopeRed:
                    case PropertyType.RightClickScopeGreen:
                    case PropertyType.RightClickScopeBlue:
                    case PropertyType.RightClickScopeOpacity:
                        RightClickScopeViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.RightClickScopeRed],
                            doubleProps[PropertyType.RightClickScopeGreen],
                            doubleProps[PropertyType.RightClickScopeBlue]);
                        // Multiplying by the int 100 gives the same double result as 100.0 does
                        // elsewhere.
                        RightClickScopeViewModel.Opacity = doubleProps[PropertyType.RightClickScopeOpacity] * 100;
                        break;
                    case PropertyType.RightClickTargetSize:
                        RightClickTargetViewModel.Size = item.Value;
                        break;
                    case PropertyType.RightClickTargetRings:
                        RightClickTargetViewModel.Rings = (int) Math.Round(item.Value);
                        break;
                    case PropertyType.RightClickTargetDuration:
                        RightClickTargetViewModel.Duration = item.Value;
                        break;
                    case PropertyType.RightClickTargetRed:
                    case PropertyType.RightClickTargetGreen:
                    case PropertyType.RightClickTargetBlue:
                    case PropertyType.RightClickTargetOpacity:
                        RightClickTargetViewModel.Color = DoublesToColorConverter.FromRGB(
                            doubleProps[PropertyType.RightClickTargetRed],
                            doubleProps[PropertyType.RightClickTargetGreen],
                            doubleProps[PropertyType.RightClickTargetBlue]);
                        RightClickTargetViewModel.Opacity = doubleProps[PropertyType.RightClickTargetOpacity] * 100.0;
                        break;
                    case PropertyType.RightClickSoundVolume:
                        RightClickSoundViewModel.Volume = item.Value * 100.0;
                        break;
                }
            }
        }

        /// <summary>
        /// Each combined control counts as revertable when either its media type or its effect type
        /// is listed, which matches the paired revert methods that revert both.
        /// </summary>
        private void UpdateRevertableProperties(List<PropertyType> revertableProperties)
        {
            IsCursorOpacityRevertable = revertableProperties.Contains(PropertyType.CursorMediaOpacity) ||
                                        revertableProperties.Contains(PropertyType.CursorEffectOpacityInInches);
            IsCursorScaleRevertable = revertableProperties.Contains(PropertyType.CursorMediaScale) ||
                                      revertableProperties.Contains(PropertyType.CursorEffectScaleInInches);

            // Every effect view model receives the whole list and picks out its own types; the
            // smoothing view model uses a differently named method for this.
            CursorMagnifyViewModel.UpdateRevertableProperties(revertableProperties);
            CursorSpotlightViewModel.UpdateRevertableProperties(revertableProperties);
            CursorHighlightViewModel.UpdateRevertableProperties(revertableProperties);
            CursorSmoothingViewModel.UpdateCursorSmoothingRevertableProperties(revertableProperties);

            LeftClickRingsViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickRippleViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickWarpViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickScopeViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickTargetViewModel.UpdateRevertableProperties(revertableProperties);
            LeftClickSoundViewModel.UpdateRevertableProperties(revertableProperties);

            RightClickRingsViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickRippleViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickWarpViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickScopeViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickTargetViewModel.UpdateRevertableProperties(revertableProperties);
            RightClickSoundViewModel.UpdateRevertableProperties(revertableProperties);
        }

        /// <summary>
        /// A color swatch is shown only when none of the red, green and blue types is
        /// indeterminate; opacity is not considered. An empty list shows every swatch and clears
        /// both smoothing flags.
        /// </summary>
        private void UpdateIndeterminateProperties(List<PropertyType> indeterminateProperties)
        {
            CursorSmoothingViewModel.IsEasingIndeterminate = indeterminateProperties.Contains(PropertyType.CursorSmoothingEasing);
            CursorSmoothingViewModel.IsLingeringIndeterminate = indeterminateProperties.Contains(PropertyType.CursorSmoothingLingering);
            LeftClickRingsViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.LeftClickRingsRed) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickRingsBlue) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickRingsGreen);
            LeftClickTargetViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.LeftClickTargetRed) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickTargetBlue) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickTargetGreen);
            LeftClickScopeViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.LeftClickScopeRed) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickScopeBlue) &&
                !indeterminateProperties.Contains(PropertyType.LeftClickScopeGreen);
            RightClickRingsViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.RightClickRingsRed) &&
                !indeterminateProperties.Contains(PropertyType.RightClickRingsBlue) &&
                !indeterminateProperties.Contains(PropertyType.RightClickRingsGreen);
            RightClickTargetViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.RightClickTargetRed) &&
                !indeterminateProperties.Contains(PropertyType.RightClickTargetBlue) &&
                !indeterminateProperties.Contains(PropertyType.RightClickTargetGreen);
            RightClickScopeViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.RightClickScopeRed) &&
                !indeterminateProperties.Contains(PropertyType.RightClickScopeBlue) &&
                !indeterminateProperties.Contains(PropertyType.RightClickScopeGreen);
            CursorHighlightViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.CursorHighlightRed) &&
                !indeterminateProperties.Contains(PropertyType.CursorHighlightBlue) &&
                !indeterminateProperties.Contains(PropertyType.CursorHighlightGreen);
            CursorSpotlightViewModel.ShouldShowColorSwatch =
                !indeterminateProperties.Contains(PropertyType.CursorSpotlightRed) &&
                !indeterminateProperties.Contains(PropertyType.CursorSpotlightBlue) &&
                !indeterminateProperties.Contains(PropertyType.CursorSpotlightGreen);
        }

        /// <summary>
        /// Only the two click sound resource names are applied, and any other key is ignored.
        /// </summary>
        private void UpdateStringProperties(Dictionary<PropertyType, string> stringProps)
        {
            foreach (var item in stringProps)
            {
                switch (item.Key)
                {
                    case PropertyType.LeftClickSoundResource:
                        LeftClickSoundViewModel.FileName = item.Value;
                        break;
                    case PropertyType.RightClickSoundResource:
                        RightClickSoundViewModel.FileName = item.Value;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Nullable: a null value is stored and shown but is never sent to the gate.
        /// </summary>
        private bool? _smoothCursorAcrossEdits;
        public bool? SmoothCursorAcrossEdits {
            get { return _smoothCursorAcrossEdits; }
            set {
                // Only a changed, non-null value is passed on to
                // SetSmoothCursorAcrossEditsOnSelectedMedia.
                if (SetProperty(ref _smoothCursorAcrossEdits, value)) {
                    if(_smoothCursorAcrossEdits != null) {
                        _editorGate.GetCursorPathGate().SetSmoothCursorAcrossEditsOnSelectedMedia((bool)_smoothCursorAcrossEdits);
                    }
                }
            }
        }
    }
}
