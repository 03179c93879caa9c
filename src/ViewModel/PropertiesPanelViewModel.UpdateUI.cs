/*
 * Applies one UpdateUIEventArgs snapshot to the properties panel view model. UpdateUIHandler
 * checks each optional argument group and sends the ones that are present to an update method,
 * either here or on a child view model such as VisualEffects, CursorSection, Transitions,
 * DeviceFrames or an audio effect. Those methods set the panel's flags for selection, revert and
 * indeterminate state. They run in a fixed order, and tab selection and panel opening come after
 * all data groups are applied. A separate handler attaches asynchronously loaded thumbnails to
 * markers that are still selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonControls;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using ObjectId = WPFCommonFiles.DataTypes.ObjectId;
using WPFElementsRes;
using Microsoft.Win32;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Thumbnail;

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {

        /// <summary>
        /// The tab index is cast to MediaTabType by the SelectedTabManager, so the tab control's order
        /// must match that enum's values. Index 1 is the one treated as the audio tab for
        /// AudioEditingMode.
        /// </summary>
        public int SelectedTabIndex
        {
            // Reads through to the tab manager, so the getter returns its current index and not a
            // copy kept on this view model.
            get => SelectedTabManager.SelectedTabIndex;
            set
            {

                // AudioEditingMode is set before SelectedTabManager's equality check. Re-assigning the
                // current index still refreshes it, even though no change notification is raised.
                if (value == (int)MediaTabType.AudioTab)
                {
                    AudioEditingMode = true;
                }
                else
                {
                    AudioEditingMode = false;
                }

                SelectedTabManager.SelectedTabIndex = value;
            }
        }


        /// <summary>
        /// Each group in the event arguments is optional. A null group leaves the matching panel
        /// state as it was, so one event may refresh only part of the panel.
        /// </summary>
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
                // Unlike most branches, this passes the whole event arguments rather than just the
                // basic group.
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

            if (CalloutText != null)
            {
                UpdateTextProperties(args);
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

            // Hotspot state is refreshed when either hotspots or markers change, and it receives
            // the full arguments so it can read both groups.
            if (args.HotspotArgs != null || args.MarkersArgs != null)
            {
                VisualEffects?.UpdateHotspotProperties(args);
            }

            // The cursor section reads every group it needs (cursor, path, images, ease, values) itself.
            CursorSection?.UpdateUI(args);

            if (args.QuizArgs != null)
            {
                UpdateQuizProperties(args.QuizArgs);
            }

            if (args.BehaviorListArgs != null)
            {
                UpdateBehaviorProperties(args.BehaviorListArgs);
            }

            // Runs on every event, whether or not any audio group was present.
            SetVolumeLevelingPresetBasedOnValues();

            if (args.EditAllAnimationsArgs != null)
            {
                UpdateEditAllAnimations(args.EditAllAnimationsArgs);
            }

            if (args.RevertableProperties != null)
            {
                UpdateRevertableProperties(args.RevertableProperties);
            }

            if (args.IndeterminateProperties != null)
            {
                UpdateIndeterminateProperties(args.IndeterminateProperties);
            }

            // The text tab is chosen before the media-selection check. When both flags are set,
            // the view changer runs last and may pick a different tab.
            if (args.IsEditingText)
            {
                ChangeMediaView(MediaTabType.TextTab);
            }

            if (args.MediaSelectionChanged)
            {
                ShowMediaView();
            }
            // Called on every event, including ones with no selection change, and it receives the
            // full arguments to decide for itself.
            PropertiesPanelViewChanger?.OpenPropertiesPanelOnSelectionChange(args);

        }

        /// <summary>
        /// Thumbnails arrive by event, possibly after the marker selection has changed, so the
        /// result is matched to a currently selected marker by id.
        /// </summary>
        private void ParameterThumbnailLoadedHander(
            Object sender,
            ThumbnailLoadedEventArgs args)
        {
            // If several selected markers share the id, only the first one found gets the
            // thumbnail.
            var selectedMarker = _SelectedMarkers.Where(sm => sm.MarkerId == args.MediaId).FirstOrDefault();
            if (selectedMarker == null)
            {
                // A thumbnail for a marker that is no longer selected is dropped without being
                // stored.
                return;
            }
            if (args.Thumbnail == null)
            {
                return;
            }
            // The image is frozen before the marker takes it, so it can no longer be modified once
            // the marker holds it.
            args.Thumbnail.Freeze();
            selectedMarker.Thumbnail = args.Thumbnail;
        }

        /// <summary>
        /// Each flag here is recomputed from the list. An empty list clears the device frame flag
        /// rather than leaving it set.
        /// </summary>
        private void UpdateIndeterminateProperties(List<PropertyType> indeterminateProperties)
        {
            VisualEffects?.UpdateIndeterminateProperties(indeterminateProperties);
            IsDeviceFrameTypeIndeterminate = indeterminateProperties.Contains(PropertyType.DeviceFrameType);
        }

        /// <summary>
        /// Every flag is reassigned from the list, so types missing from it reset to false. For
        /// example, a list holding only Opacity sets OpacityRevertable and BasicRevertable to true
        /// and the other seven flags to false.
        /// </summary>
        private void UpdateRevertableProperties(List<PropertyType> revertableProperties)
        {
            // Scale X and scale Y share one flag, so the scale control counts as revertable if
            // either axis is.
            ScaleRevertable = revertableProperties.Contains(PropertyType.ScaleX) ||
                revertableProperties.Contains(PropertyType.ScaleY);

            OpacityRevertable = revertableProperties.Contains(PropertyType.Opacity);

            PositionXRevertable = revertableProperties.Contains(PropertyType.PositionX);

            PositionYRevertable = revertableProperties.Contains(PropertyType.PositionY);

            PositionZRevertable = revertableProperties.Contains(PropertyType.PositionZ);

            RotationXRevertable = revertableProperties.Contains(PropertyType.RotationX);

            RotationYRevertable = revertableProperties.Contains(PropertyType.RotationY);

            RotationZRevertable = revertableProperties.Contains(PropertyType.RotationZ);

            // Summary flag for the basic section, true when at least one of the eight flags above
            // is true.
            BasicRevertable =
                    ScaleRevertable ||
                    OpacityRevertable ||
                    PositionXRevertable ||
                    PositionYRevertable ||
                    PositionZRevertable ||
                    RotationXRevertable ||
                    RotationYRevertable ||
                    RotationZRevertable;

            // Child view models that are null are skipped. The rest each receive the full list and
            // pick out their own types.
            VisualEffects?.UpdateRevertableProperties(revertableProperties);
            AudioCompression?.UpdateRevertableProperties(revertableProperties);
            NoiseRemoval?.UpdateRevertableProperties(revertableProperties);
            AudioEmphasize?.UpdateRevertableProperties(revertableProperties);
            UpdateDeviceFrameRevertableProperties(revertableProperties);
        }
        private void UpdateDeviceFrameRevertableProperties(List<PropertyType> revertableProperties)
        {
            DeviceFrames?.UpdateDeviceFrameRevertableProperties(revertableProperties);
        }
        private void ChangeMediaView(MediaTabType mediaTabType)
        {

            // Unlike setting SelectedTabIndex alone, this records the tab as the preferred one.
            // The tab manager will then try to return to it on later selection changes.
            PropertiesPanelViewChanger?.ChangeMediaView(mediaTabType);
        }
        /// <summary>
        /// Only clears the scroll-to-bottom request. The tab itself is left to the view changer
        /// called afterwards.
        /// </summary>
        private void ShowMediaView()
        {
            ShouldScrollToBottom = false;
        }

        /// <summary>
        /// The selection flags are always applied. The reversed and bypassed state and the
        /// attributes are applied only when the Transitions view model exists.
        /// </summary>
        private void UpdateTranitionSelectionProperties(TransitionSelectionArgs args)
        {
            TransitionSelected = args.TransitionSelected;
            TransitionKind = args.TransitionKind;
            ShowUseTrimmedContentCheckBox = args.ShowUseTrimmedContentCheckBox;
            UseTrimmedContent = args.UseTrimmedContent;
            if (Transitions != null)
            {
                Transitions.IsReversed = args.IsReversed;
                Transitions.IsBypassed = args.IsBypassed;
                Transitions.UpdateTransitionAttributes(args.Attributes);
            }
        }

        private void UpdateQuizSelectionProperties(QuizSelectionArgs args)
        {
            // Examples: one blocked quiz gives Single false and Multiple false; one unblocked quiz
            // gives Single true; three quizzes give Multiple true whether or not they are blocked;
            // zero gives both false.
            BlockedQuizSelected = args.IsSelectedQuizBlocked;
            SingleQuizSelected = !BlockedQuizSelected && args.NumQuizzesSelected == 1;
            MultipleQuizzesSelected = args.NumQuizzesSelected > 1;
        }
        private void UpdateEffectSelectionProperties(EffectSelectionArgs args)
        {
            // The timeline selection state is updated with the effect data first and the behavior
            // data second, each from the same arguments.
            TimelineSelectionState.UpdateEffectSelectionProperties(args);
            // The effect lists are converted to effect types before they are stored.
            ListEffectsSelected = ToEffectTypes(args.EffectsSelected);
            ListEffectsOnSelectedMedia = ToEffectTypes(args.EffectsOnSelectedMedia);
            TimelineSelectionState.UpdateBehaviorSelectionProperties(args);


            MultipleVisualEffectsSelected = args.MultipleVisualEffectsSelected;
            MultipleVisualEffectsOnSelectedMedia = args.MultipleVisualEffectsOnSelectedMedia;
            MultipleAudioEffectsSelected = args.MultipleAudioEffectsSelected;
            MultipleAudioEffectsOnSelectedMedia = args.MultipleAudioEffectsOnSelectedMedia;
            UnsupportedEffectSelected = args.UnsupportedEffectSelected;
            UnsupportedEffectOnSelectedMedia = args.UnsupportedEffectOnSelectedMedia;
            // Only entries of type PropertiesEffectDef are passed on; other items in the selection
            // are skipped. Visible effects, dynamic properties and the bypassable list are
            // refreshed in this order.
            VisualEffects?.UpdateVisibleEffects(args.EffectsInSelection.OfType<PropertiesEffectDef>());
            VisualEffects?.UpdateDynamicEffectProperties(args.EffectsInSelection.OfType<PropertiesEffectDef>());
            VisualEffects?.UpdateBypassableEffects();
            // Each single-effect view model that exists re-reads its bypassed state after the
            // selection above has been applied.
            DeviceFrames?.BypassableEffectViewModel.UpdateIsBypassed();
            AudioCompression?.BypassableEffectViewModel.UpdateIsBypassed();
            NoiseRemoval?.BypassableEffectViewModel.UpdateIsBypassed();
            AudioEmphasize?.BypassableEffectViewModel.UpdateIsBypassed();
        }

        private void UpdateEaseInOutProperties(EaseInOutEventArgs args)
        {
            VisualEffects?.UpdateEaseInOutProperties(args);
        }

        /// <summary>
        /// An empty dictionary changes nothing locally, but VisualEffects is still called with it.
        /// </summary>
        private void UpdateStringProperties(Dictionary<PropertyType, string> stringProps)
        {
            foreach (KeyValuePair<PropertyType, string> strProp in stringProps)
            {
                // Keys other than these two are ignored here. The conversion helpers decide how
                // unrecognised strings are mapped.
                switch (strProp.Key)
                {
                    case PropertyType.NoiseRemovalTrainingType:
                        NoiseRemoval?.UpdateNoiseTrainingType(strProp.Value);
                        break;
                    case PropertyType.DeviceFrameType:
                        SetDeviceFrame(strProp.Value);
                        break;
                }
            }
            // The whole dictionary is forwarded, including the two keys already handled above, so
            // VisualEffects also sees them.
            VisualEffects?.UpdateStringProperties(stringProps);
        }
    }
}
