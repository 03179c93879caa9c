using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.Custom;
using WPFPropertiesPanel.Commands;
using ObjectId = WPFCommonFiles.DataTypes.ObjectId;
using WPFElementsRes;
using Microsoft.Win32;

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {

        /// <summary>
        /// The tab index is cast to MediaTabType both here and in SetSelectedTabIndex, so the tab
        /// control's order must match that enum's values. Index 1 is the one treated as the audio
        /// tab for AudioEditingMode.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {

                // AudioEditingMode is set before the equality check below. Re-assigning the
                // current index still refreshes it, even though no change notification is raised.
                if (value == 1)
                {
                    AudioEditingMode = true;
                }
                else
                {
                    AudioEditingMode = false;
                }


                if (_selectedTabIndex == value)
                    return;

                _selectedTabIndex = value;

                // This is true except while SetSelectedTabIndex is assigning. Only tab changes
                // that arrive from outside that method are recorded as the user's choice and
                // signalled.
                if (_manuallySelectingTab)
                {
                    _manuallySelectedTab = (MediaTabType)_selectedTabIndex;
                    SignalTrackerbirdForManuallyOpeningTab(_manuallySelectedTab);
                }

                OnPropertyChanged("SelectedTabIndex");
            }
        }


        private void UpdateUIHandler(Object sender, UpdateUIEventArgs args)
        {
            if (args.EffectArgs != null)
            {
                UpdateEffectProperties(args.EffectArgs);
            }

            if (args.AnnotationArgs != null)
            {
                UpdateAnnotationProperties(args.AnnotationArgs);
            }

            if (args.BaseArgs != null)
            {
                UpdateBasicProperties(args);
            }

            if (args.TransitionSelectionArgs != null)
            {
                UpdateTranitionSelectionProperties(args.TransitionSelectionArgs);
            }

            if (args.QuizSelectionArgs != null)
            {
                UpdateQuizSelectionProperties(args.QuizSelectionArgs);
            }

            if (args.MarkerSelectionArgs != null)
            {
                UpdateMarkerSelectionProperties(args.MarkerSelectionArgs);
            }

            if (args.EffectSelectionArgs != null)
            {
                UpdateEffectSelectionProperties(args.EffectSelectionArgs);
            }

            if (args.AudioArgs != null)
            {
                UpdateAudioProperties(args.AudioArgs);
            }

            if (args.TextUpdateArgs != null)
            {
                UpdateTextProperties(args.TextUpdateArgs);
            }

            if (args.EaseInOutArgs != null)
            {
                UpdateEaseInOutProperties(args.EaseInOutArgs);
            }

            if (args.DoubleProperties != null)
            {
                UpdateDoubleProperties(args.DoubleProperties);
            }

            if (args.StringProperties != null)
            {
                UpdateStringProperties(args.StringProperties);
            }

            if (args.MarkersArgs != null)
            {
                UpdateMarkerProperties(args.MarkersArgs);
            }

            if (args.HotspotArgs != null)
            {
                UpdateHotspotProperties(args.HotspotArgs);
            }

            if (args.CursorArgs != null)
            {
                UpdateCursorEffectProperties(args.CursorArgs);
            }

            if (args.QuizArgs != null)
            {
                UpdateQuizProperties(args.QuizArgs);
            }

            if (args.BehaviorListArgs != null)
            {
                UpdateBehaviorProperties(args.BehaviorListArgs);
            }

            // This runs on every UI update, whichever argument groups are present. The preset
            // therefore follows whatever values the earlier steps just applied.
            SetVolumeLevelingPresetBasedOnValues();

            if (args.EditAllAnimationsArgs != null)
            {
                UpdateEditAllAnimations(args.EditAllAnimationsArgs);
            }

            // Revertable and indeterminate flags are applied after the value updates above, so the
            // swatch and revert state reflect the newly set values.
            if (args.RevertableProperties != null)
            {
                UpdateRevertableProperties(args.RevertableProperties);
            }

            if (args.IndeterminateProperties != null)
            {
                UpdateIndeterminateProperties(args.IndeterminateProperties);
            }

            // The text tab is chosen before the media-selection check. When both flags are set,
            // ShowMediaView runs last and may pick a different tab.
            if (args.IsEditingText)
            {
                ChangeMediaView(MediaTabType.TextTab);
            }

            if (args.MediaSelectionChanged)
            {
                ShowMediaView();
            }

        }

        private void ParameterThumbnailLoadedHander(
            Object sender,
            ThumbnailLoadedEventArgs args)
        {
            // The thumbnail may arrive after the marker was deselected. In that case it is dropped
            // rather than attached to anything.
            var selectedMarker = _SelectedMarkers.Where(sm => sm.MarkerId == args.MediaId).FirstOrDefault();
            if (selectedMarker == null)
            {
                return;
            }
            if (args.Thumbnail == null)
            {
                return;
            }
            // Freezing makes the WPF image immutable, so it can be used by the UI thread
            // regardless of which thread loaded it.
            args.Thumbnail.Freeze();
            selectedMarker.Thumbnail = args.Thumbnail;
        }

        /// <summary>
        /// A colour swatch is shown only when none of the R, G or B components differ across the
        /// selection. Alpha is not considered here. An empty list shows every swatch.
        /// </summary>
        private void UpdateIndeterminateProperties(List<PropertyType> indeterminateProperties)
        {
            //Cursor
            ShowLeftClickRingsColorSwatch = !indeterminateProperties.Contains(PropertyType.ClickEffectRingsColorR) &&
                !indeterminateProperties.Contains(PropertyType.ClickEffectRingsColorB) &&
                !indeterminateProperties.Contains(PropertyType.ClickEffectRingsColorG);

            ShowLeftClickTargetColorSwatch = !indeterminateProperties.Contains(PropertyType.ClickEffectTargetColorR) &&
                !indeterminateProperties.Contains(PropertyType.ClickEffectTargetColorB) &&
                !indeterminateProperties.Contains(PropertyType.ClickEffectTargetColorG);

            ShowLeftClickScopeColorSwatch = !indeterminateProperties.Contains(PropertyType.ClickEffectScopeColorR) &&
                !indeterminateProperties.Contains(PropertyType.ClickEffectScopeColorB) &&
                !indeterminateProperties.Contains(PropertyType.ClickEffectScopeColorG);


            //Right Click


            ShowRightClickRingsColorSwatch = !indeterminateProperties.Contains(PropertyType.RightClickEffectRingsColorR) &&
                !indeterminateProperties.Contains(PropertyType.RightClickEffectRingsColorB) &&
                !indeterminateProperties.Contains(PropertyType.RightClickEffectRingsColorG);


            ShowRightClickTargetColorSwatch = !indeterminateProperties.Contains(PropertyType.RightClickEffectTargetColorR) &&
                !indeterminateProperties.Contains(PropertyType.RightClickEffectTargetColorB) &&
                !indeterminateProperties.Contains(PropertyType.RightClickEffectTargetColorG);


            ShowRightClickScopeColorSwatch = !indeterminateProperties.Contains(PropertyType.RightClickEffectScopeColorR) &&
                !indeterminateProperties.Contains(PropertyType.RightClickEffectScopeColorB) &&
                !indeterminateProperties.Contains(PropertyType.RightClickEffectScopeColorG);


            //Cursor Highlight


            ShowCursorHighlightColorSwatch = !indeterminateProperties.Contains(PropertyType.HighlightColorR) &&
                !indeterminateProperties.Contains(PropertyType.HighlightColorB) &&
                !indeterminateProperties.Contains(PropertyType.HighlightColorG);


            //Cursor Spotlight

            ShowCursorSpotlightColorSwatch = !indeterminateProperties.Contains(PropertyType.SpotlightColorR) &&
                !indeterminateProperties.Contains(PropertyType.SpotlightColorB) &&
                !indeterminateProperties.Contains(PropertyType.SpotlightColorG);

            //Chroma Key
            ShowChromaKeyColorSwatch = !indeterminateProperties.Contains(PropertyType.ChromaKeyColorR) &&
                !indeterminateProperties.Contains(PropertyType.ChromaKeyColorG) &&
                !indeterminateProperties.Contains(PropertyType.ChromaKeyColorB);

            //Drop Shadow
            ShowDropShadowColorSwatch = !indeterminateProperties.Contains(PropertyType.DropShadowR) &&
                !indeterminateProperties.Contains(PropertyType.DropShadowG) &&
                !indeterminateProperties.Contains(PropertyType.DropShadowB);

            // Border
            ShowBorderColorSwatch = !indeterminateProperties.Contains(PropertyType.BorderColorR) &&
                    !indeterminateProperties.Contains(PropertyType.BorderColorG) &&
                    !indeterminateProperties.Contains(PropertyType.BorderColorB);

            //Colorize
            ShowColorizeColorSwatch = !indeterminateProperties.Contains(PropertyType.ColorisedColorR) &&
                !indeterminateProperties.Contains(PropertyType.ColorisedColorG) &&
                !indeterminateProperties.Contains(PropertyType.ColorisedColorB);

            IsDeviceFrameTypeIndeterminate = indeterminateProperties.Contains(PropertyType.DeviceFrameType);

            var DropShadowAngleIsIndeterminate = indeterminateProperties.Contains(PropertyType.DropShadowAngle);

            // The angle is only cleared when it is indeterminate. A determinate angle leaves
            // QuickDropShadowAngle and its visibility as they were.
            if (DropShadowAngleIsIndeterminate)
            {
                QuickDropShadowAngle = Direction.Unknown;
                ShowQuickDropShadowAngle = false;

            }
        }

        private void UpdateRevertableProperties(List<PropertyType> revertableProperties)
        {
            // Scale counts as revertable if either axis is, because the panel offers a single
            // scale control.
            ScaleRevertable = revertableProperties.Contains(PropertyType.ScaleX) ||
                revertableProperties.Contains(PropertyType.ScaleY);

            OpacityRevertable = revertableProperties.Contains(PropertyType.Opacity);

            PositionXRevertable = revertableProperties.Contains(PropertyType.PositionX);

            PositionYRevertable = revertableProperties.Contains(PropertyType.PositionY);

            PositionZRevertable = revertableProperties.Contains(PropertyType.PositionZ);

            RotationXRevertable = revertableProperties.Contains(PropertyType.RotationX);

            RotationYRevertable = revertableProperties.Contains(PropertyType.RotationY);

            RotationZRevertable = revertableProperties.Contains(PropertyType.RotationZ);

            // This aggregate must be recomputed after the individual flags above. It drives the
            // revert option for the whole basic group.
            BasicRevertable =
                    ScaleRevertable ||
                    OpacityRevertable ||
                    PositionXRevertable ||
                    PositionYRevertable ||
                    PositionZRevertable ||
                    RotationXRevertable ||
                    RotationYRevertable ||
                    RotationZRevertable;

            UpdateCursorRevertableProperties(revertableProperties);
            UpdateDropShadowRevertableProperties(revertableProperties);
            UpdateColorizeRevertableProperties(revertableProperties);
            UpdateDeviceFrameRevertableProperties(revertableProperties);
        }

        private void UpdateCursorRevertableProperties(List<PropertyType> revertableProperties)
        {
            IsCursorOpacityRevertable = revertableProperties.Contains(PropertyType.CursorOpacity);
            // The change is raised by hand here, so the binding updates even if these properties
            // do not notify on their own.
            OnPropertyChanged("IsCursorOpacityRevertable");

            IsCursorScaleRevertable = revertableProperties.Contains(PropertyType.CursorScale);
            OnPropertyChanged("IsCursorScaleRevertable");
        }

        private void UpdateDropShadowRevertableProperties(List<PropertyType> revertableProperties)
        {
            IsDropShadowAngleRevertable = revertableProperties.Contains(PropertyType.DropShadowAngle);
            OnPropertyChanged("IsDropShadowAngleRevertable");
            IsDropShadowOffsetRevertable = revertableProperties.Contains(PropertyType.DropShadowOffset);
            OnPropertyChanged("IsDropShadowOffsetRevertable");
            // Any one changed channel, alpha included, makes the whole colour revertable.
            IsDropShadowColorRevertable =
                revertableProperties.Contains(PropertyType.DropShadowA) ||
                revertableProperties.Contains(PropertyType.DropShadowR) ||
                revertableProperties.Contains(PropertyType.DropShadowG) ||
                revertableProperties.Contains(PropertyType.DropShadowB);
            OnPropertyChanged("IsDropShadowColorRevertable");
            IsDropShadowOpacityRevertable = revertableProperties.Contains(PropertyType.DropShadowOpacity);
            OnPropertyChanged("IsDropShadowOpacityRevertable");
            IsDropShadowBlurRevertable = revertableProperties.Contains(PropertyType.DropShadowBlur);
            OnPropertyChanged("IsDropShadowBlurRevertable");
        }

        private void UpdateDeviceFrameRevertableProperties(List<PropertyType> revertableProperties)
        {
            ShouldShowRevertDeviceFrameType = revertableProperties.Contains(PropertyType.DeviceFrameType);
        }

        private void UpdateColorizeRevertableProperties(List<PropertyType> revertableProperties)
        {
            IsColorizeColorRevertable =
                revertableProperties.Contains(PropertyType.ColorisedColorA) ||
                revertableProperties.Contains(PropertyType.ColorisedColorR) ||
                revertableProperties.Contains(PropertyType.ColorisedColorG) ||
                revertableProperties.Contains(PropertyType.ColorisedColorB);
            OnPropertyChanged("IsColorizeColorRevertable");
            IsColorizeAmountRevertable = revertableProperties.Contains(PropertyType.ColorisedAmount);
            OnPropertyChanged("IsColorizeAmountRevertable");
        }

        private void ChangeMediaView(MediaTabType mediaTabType)
        {

            // Unlike SetSelectedTabIndex alone, this records the tab as the preferred one.
            // ShowMediaView will then try to return to it on later selection changes.
            _manuallySelectedTab = mediaTabType;

            SetSelectedTabIndex(mediaTabType);
        }

        /// <summary>
        /// Precedence is text-only callout, then annotation, then visual, then audio. A
        /// hotspot-only callout skips both callout tabs and falls through to the visual or audio
        /// check.
        /// </summary>
        private void ShowMediaDefaultTab()
        {
            if (TextOnlyCalloutSelected && !HotspotOnlyCalloutSelected)
            {
                SetSelectedTabIndex(MediaTabType.TextTab);
            }
            else if (AnnotationSelected && !HotspotOnlyCalloutSelected)
            {
                SetSelectedTabIndex(MediaTabType.AnnotationTab);
            }
            else if (VisualMediaSelected)
            {
                SetSelectedTabIndex(MediaTabType.VisualTab);
            }
            else if (AudioMediaSelected)
            {
                SetSelectedTabIndex(MediaTabType.AudioTab);
            }
            else
            {
                SetSelectedTabIndex(MediaTabType.None);
            }
        }

        private void SetSelectedTabIndex(MediaTabType tabType)
        {
            // The flag goes back to true right after the assignment, so true is its resting state.
            // The property setter reads it to tell a programmatic change from a user one. Nothing
            // restores it if the setter throws.
            _manuallySelectingTab = false; // to prevent calling SignalTrackerbirdForManuallyOpeningTab
            SelectedTabIndex = (int)tabType;
            _manuallySelectingTab = true;
        }

        private void ChangeMediaTab(MediaTabType tab)
        {
            // Each tab is kept only when the current selection can show it. Otherwise the default
            // tab for the selection is used. Unlisted tab values leave the selection unchanged.
            switch (tab)
            {
                default: break;
                case MediaTabType.None:
                    ShowMediaDefaultTab();
                    break;
                case MediaTabType.TextTab:
                    if (AnnotationSelected && ShowTextTab)
                    {
                        SetSelectedTabIndex(tab);
                    }
                    else
                    {
                        ShowMediaDefaultTab();
                    }
                    break;
                case MediaTabType.AnnotationTab:
                    if (AnnotationSelected && ShowAnnotationTab)
                    {
                        SetSelectedTabIndex(tab);
                    }
                    else
                    {
                        ShowMediaDefaultTab();
                    }
                    break;
                case MediaTabType.VisualTab:
                    if (AnnotationSelected || VisualMediaSelected)
                    {
                        SetSelectedTabIndex(tab);
                    }
                    else
                    {
                        ShowMediaDefaultTab();
                    }
                    break;
                case MediaTabType.AudioTab:
                    if (AudioMediaSelected)
                    {
                        SetSelectedTabIndex(tab);
                    }
                    else
                    {
                        ShowMediaDefaultTab();
                    }
                    break;
                case MediaTabType.CursorTab:
                    if (ShowBasicCursorProperties)
                    {
                        SetSelectedTabIndex(tab);
                    }
                    else
                    {
                        ShowMediaDefaultTab();
                    }
                    break;
                case MediaTabType.BehaviorsTab:
                    if (VisualMediaSelected && ShowBehaviorsTab)
                    {
                        SetSelectedTabIndex(tab);
                    }
                    else
                    {
                        ShowMediaDefaultTab();
                    }
                    break;
            }
        }

        private void ChangeMediaTabOnAddingMultipleMedia()
        {
            ChangeMediaTab((MediaTabType)SelectedTabIndex);
        }

        private void ShowMediaView()
        {
            // The panel is not scrolled to the bottom when the view switches for a new selection.
            ShouldScrollToBottom = false;
            // With a multi-selection, a preferred tab that does not fit the selection is simply
            // left as is, with no fallback to a default. Only None goes through ChangeMediaTab,
            // using the currently shown tab.
            if (Multiselect)
            {

                switch (_manuallySelectedTab)
                {
                    default: break;
                    case MediaTabType.None:
                        ChangeMediaTabOnAddingMultipleMedia();
                        break;
                    case MediaTabType.TextTab:
                        if (AnnotationSelected && ShowTextTab)
                        {
                            SetSelectedTabIndex(_manuallySelectedTab);
                        }
                        break;
                    case MediaTabType.AnnotationTab:
                        if (AnnotationSelected && ShowAnnotationTab)
                        {
                            SetSelectedTabIndex(_manuallySelectedTab);
                        }
                        break;
                    case MediaTabType.VisualTab:
                        if (AnnotationSelected || VisualMediaSelected)
                        {
                            SetSelectedTabIndex(_manuallySelectedTab);
                        }
                        break;
                    case MediaTabType.CursorTab:
                        if (ShowBasicCursorProperties)
                        {
                            SetSelectedTabIndex(_manuallySelectedTab);
                        }
                        break;
                    case MediaTabType.AudioTab:
                        if (AudioMediaSelected)
                        {
                            SetSelectedTabIndex(_manuallySelectedTab);
                        }
                        break;
                    case MediaTabType.BehaviorsTab:
                        if (VisualMediaSelected && ShowBehaviorsTab)
                        {
                            SetSelectedTabIndex(_manuallySelectedTab);
                        }
                        break;
                }

            }
            else
            {
                ChangeMediaTab(_manuallySelectedTab);
            }
        }

        private void UpdateTranitionSelectionProperties(TransitionSelectionArgs args)
        {
            TransitionSelected = args.TransitionSelected;
            TransitionKind = args.TransitionKind;
            ShowUseTrimmedContentCheckBox = args.ShowUseTrimmedContentCheckBox;
            UseTrimmedContent = args.UseTrimmedContent;
        }

        private void UpdateQuizSelectionProperties(QuizSelectionArgs args)
        {
            BlockedQuizSelected = args.IsSelectedQuizBlocked;
            // A blocked quiz is never reported as a single selected quiz. It still counts toward
            // MultipleQuizzesSelected when more than one is selected.
            SingleQuizSelected = !BlockedQuizSelected && args.NumQuizzesSelected == 1;
            MultipleQuizzesSelected = args.NumQuizzesSelected > 1;
        }

        private void UpdateEffectsSelectedTotal()
        {
            // Every non-behaviour effect type is zeroed first. This lets the += below index any
            // key, and stops counts from a previous selection from carrying over.
            foreach (var effect in Enum.GetValues(typeof(EffectType)))
            {
                if (EffectTypeHelper.EffectCategoryFromType((EffectType)effect) != EffectCategory.Behavior)
                {
                    EffectsSelectedTotal[(EffectType)effect] = 0;
                }
            }

            foreach (var effectSelected in EffectsSelected.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(effectSelected) != EffectCategory.Behavior)
                {
                    EffectsSelectedTotal[effectSelected] += EffectsSelected[effectSelected];
                }
            }

            // A type present both as selected and on the selected media is summed. For example, 2
            // selected plus 3 on media gives a total of 5.
            foreach (var effectOnSelectedMedia in EffectsOnSelectedMedia.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(effectOnSelectedMedia) != EffectCategory.Behavior)
                {
                    EffectsSelectedTotal[effectOnSelectedMedia] += EffectsOnSelectedMedia[effectOnSelectedMedia];
                }
            }
            OnPropertyChanged("EffectsSelectedTotal");
        }

        private void UpdateNumberOfUnsupportedEffectsSelected()
        {
            // Only DeviceFrame, Hand and ZoomAndPan effects count as unsupported. The first loop
            // reads EffectsSelectedTotal, so it relies on UpdateEffectsSelectedTotal having run
            // first.
            NumberOfUnsupportedEffectsSelected = 0;

            foreach (var effectSelected in EffectsSelected.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(effectSelected) == EffectCategory.DeviceFrame ||
                    EffectTypeHelper.EffectCategoryFromType(effectSelected) == EffectCategory.Hand ||
                    EffectTypeHelper.EffectCategoryFromType(effectSelected) == EffectCategory.ZoomAndPan)
                {
                    NumberOfUnsupportedEffectsSelected += EffectsSelectedTotal[effectSelected];
                }
            }

            foreach (var effectOnSelectedMedia in EffectsOnSelectedMedia.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(effectOnSelectedMedia) == EffectCategory.DeviceFrame ||
                    EffectTypeHelper.EffectCategoryFromType(effectOnSelectedMedia) == EffectCategory.Hand ||
                    EffectTypeHelper.EffectCategoryFromType(effectOnSelectedMedia) == EffectCategory.ZoomAndPan)
                {
                    NumberOfUnsupportedEffectsSelected += EffectsOnSelectedMedia[effectOnSelectedMedia];
                }
            }
            OnPropertyChanged("NumberOfUnsupportedEffectsSelected");
        }

        private void PopulateBehaviorSections(EffectSelectionArgs args)
        {
            List<ObjectId> selectedMedia;
            var newBehaviorSections = new List<BehaviorSectionViewModel>();

            // Explicitly selected behaviours take priority. Behaviours on the selected media are
            // used only when none are selected.
            selectedMedia = args.ListBehaviorsSelected.Any() ? args.ListBehaviorsSelected : args.ListBehaviorsOnSelectedMedia;

            // An empty list returns early, so the previous BehaviorSections stay in place rather
            // than being cleared.
            if (!selectedMedia.Any())
                return;

            // Skipping an unchanged list keeps the existing section view models and their state,
            // instead of rebuilding them on every update.
            if (IsSameList(selectedMedia, _prevBehaviorIdList))
                return;

            foreach (var behaviorId in selectedMedia)
            {
                var added = false;
                // An id is added to every existing section that claims it. A new section is
                // created only when no section matches.
                foreach (var behaviorSection in newBehaviorSections)
                {
                    if (behaviorSection.SectionIsRepresentativeForId(behaviorId))
                    {
                        behaviorSection.BehaviorIdList.Add(behaviorId);
                        added = true;
                    }
                }

                if (!added)
                {
                    var newBehaviorSection = new BehaviorSectionViewModel(this, _propertiesPanel, behaviorId, EditorGate.GetTrackerbirdGate());
                    newBehaviorSections.Add(newBehaviorSection);
                }
            }

            // The list is remembered only after a rebuild, so the sameness check compares against
            // what is actually displayed.
            BehaviorSections = newBehaviorSections;
            _prevBehaviorIdList = selectedMedia;
        }

        private void UpdateBehaviorsSelectedTotal()
        {
            foreach (var effect in Enum.GetValues(typeof(EffectType)))
            {
                if (EffectTypeHelper.EffectCategoryFromType((EffectType)effect) == EffectCategory.Behavior)
                {
                    BehaviorsSelectedTotal[(EffectType)effect] = 0;
                }
            }

            foreach (var effectSelected in BehaviorsSelected.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(effectSelected) == EffectCategory.Behavior)
                {
                    BehaviorsSelectedTotal[effectSelected] += BehaviorsSelected[effectSelected];
                }
            }

            foreach (var behaviorOnSelectedMedia in BehaviorsOnSelectedMedia.Keys)
            {
                if (EffectTypeHelper.EffectCategoryFromType(behaviorOnSelectedMedia) == EffectCategory.Behavior)
                {
                    BehaviorsSelectedTotal[behaviorOnSelectedMedia] += BehaviorsOnSelectedMedia[behaviorOnSelectedMedia];
                }
            }
            OnPropertyChanged("BehaviorsSelectedTotal");
        }

        private void UpdateEffectSelectionProperties(EffectSelectionArgs args)
        {
            // The dictionaries must be assigned before the totals are recomputed. The unsupported
            // count must follow the effect totals, because it reads them.
            EffectsSelected = args.EffectsSelected;
            EffectsOnSelectedMedia = args.EffectsOnSelectedMedia;
            ListEffectsSelected = args.ListEffectsSelected;
            ListEffectsOnSelectedMedia = args.ListEffectsOnSelectedMedia;
            UpdateEffectsSelectedTotal();
            UpdateNumberOfUnsupportedEffectsSelected();

            BehaviorsSelected = args.BehaviorsSelected;
            BehaviorsOnSelectedMedia = args.BehaviorsOnSelectedMedia;

            // Behaviour sections are built from the args directly, not from the behaviour
            // dictionaries assigned just above.
            PopulateBehaviorSections(args);

            UpdateBehaviorsSelectedTotal();

            MultipleVisualEffectsSelected = args.MultipleVisualEffectsSelected;
            MultipleVisualEffectsOnSelectedMedia = args.MultipleVisualEffectsOnSelectedMedia;
            MultipleAudioEffectsSelected = args.MultipleAudioEffectsSelected;
            MultipleAudioEffectsOnSelectedMedia = args.MultipleAudioEffectsOnSelectedMedia;
            UnsupportedEffectSelected = args.UnsupportedEffectSelected;
            UnsupportedEffectOnSelectedMedia = args.UnsupportedEffectOnSelectedMedia;

            // This runs last so it sees every count and flag set in this method.
            UpdateEffectStates();
        }

        private void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            CursorHighlightEaseIn = args.CursorHighlightEaseIn;
            CursorHighlightEaseOut = args.CursorHighlightEaseOut;

            CursorSpotlightEaseIn = args.CursorSpotlightEaseIn;
            CursorSpotlightEaseOut = args.CursorSpotlightEaseOut;

            CursorMagnifyEaseIn = args.CursorMagnifyEaseIn;
            CursorMagnifyEaseOut = args.CursorMagnifyEaseOut;

            DropShadowEaseIn = args.DropShadowEaseIn;
            // Revertable flags for the drop shadow eases come ready-made in the event args, rather
            // than from the revertable property list.
            IsDropShadowEaseInRevertable = args.DropShadowEaseInRevertable;
            OnPropertyChanged("IsDropShadowEaseInRevertable");

            DropShadowEaseOut = args.DropShadowEaseOut;
            IsDropShadowEaseOutRevertable = args.DropShadowEaseOutRevertable;
            OnPropertyChanged("IsDropShadowEaseOutRevertable");

            ColorizeEaseIn = args.ColorizeEaseIn;
            ColorizeEaseOut = args.ColorizeEaseOut;

            ColorAdjustmentEaseIn = args.ColorAdjustmentEaseIn;
            ColorAdjustmentEaseOut = args.ColorAdjustmentEaseOut;

        }

        private void UpdateStringProperties(Dictionary<PropertyType, string> stringProps)
        {
            foreach (KeyValuePair<WPFCommonFiles.DataTypes.PropertyType, string> strProp in stringProps)
            {
                // Keys other than these four are ignored. The conversion helpers decide how
                // unrecognised strings are mapped.
                switch (strProp.Key)
                {
                    case PropertyType.LeftClickSoundType:
                        LeftClickSoundType = ConvertToClickSoundEffectType(strProp.Value);
                        break;
                    case PropertyType.RightClickSoundType:
                        RightClickSoundType = ConvertToClickSoundEffectType(strProp.Value);
                        break;
                    case PropertyType.NoiseRemovalTrainingType:
                        NoiseRemovalTrainingType = ConvertToNoiseTrainingType(strProp.Value);
                        break;
                    case PropertyType.DeviceFrameType:
                        SetDeviceFrame(strProp.Value);
                        break;
                }
            }

        }
    }
}
