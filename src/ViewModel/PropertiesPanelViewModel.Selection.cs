/*
 * Holds the selection and visibility state of the properties panel view model, which views bind
 * to. It has default option lists, such as the Remix callout and line styles and the volume
 * leveling presets, plus many color-swatch flags that all start true. The constructor stores the
 * panel and gate objects, subscribes to the panel's UpdateUI and ParameterThumbnailLoaded events,
 * then calls Clear. Boolean setters raise change notifications through SetProperty. Some also copy
 * the new value into TimelineSelectionState or notify computed properties that read it, such as
 * AnyQuizSelected, NothingSelected and ShowUnsupportedEffectProperties. The two effect-list
 * setters use IsSameList to skip notifying when the new list has the same items in the same order.
 */
#region using
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFElementsRes.Properties;
using System.Windows.Input;
using ColorTable = System.Collections.Generic.Dictionary<string, System.Windows.Media.Color>;
using ColorCategories = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Windows.Media.Color>>;
using System.Windows.Controls;
using WPFCommonFiles;
using InteropDependencies;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Thumbnail;
using WPFPropertiesPanel.ViewModel.Annotations;
#endregion

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {
        #region Private properties
        
        /// <summary>
        /// Like every _Show...ColorSwatch flag in this file, the Remix shape swatch flags start
        /// true.
        /// </summary>
        private bool _ShowRemixShapeFillColorSwatch = true;
        private bool _ShowRemixShapeBorderColorSwatch = true;
        private bool _manuallySelectingTab = true;
        private MediaTabType _manuallySelectedTab = MediaTabType.None;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        private List<ObjectId> _prevBehaviorIdList = new List<ObjectId>();

        /// <summary>
        /// Both shape dictionaries start empty. Indexing a CalloutCategory that was never added
        /// throws KeyNotFoundException.
        /// </summary>
        private Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>> LegacyShapes
                                = new Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>>();

        private Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>> RemixShapes
                                = new Dictionary<CalloutCategory, List<CalloutShapeComboBoxItem>>();

        // Remix UI
        private bool _ShowHighlightCalloutFillColorSwatch = true;

        // Legacy UI
        private bool _ShowLegacyArrowFillColorSwatch = true;
        private bool _ShowLegacyArrowBorderColorSwatch = true;
        private bool _ShowLegacyCalloutFillColorSwatch = true;
        private bool _ShowLegacyCalloutBorderColorSwatch = true;
        private bool _ShowLegacyLineBorderColorSwatch = true;

        /// <summary>
        /// we have two line ends, but we have the data model support to add more
        /// in theory we could abstract this idea more fully and support an arbitrary
        /// line end definition that would support any type of markup on a line end
        /// however, the requirements to date (CamProto v9) prohibit such an extensions
        /// but at a theoretical level perhaps this structure should change to be an
        /// abstraction of a line end rather then it's insulation from the docking
        /// markup
        /// </summary>
        private List<PropertyType> _LineEndsComponents = new List<PropertyType>(){ PropertyType.LineEnd1, PropertyType.LineEnd2};
        /// <summary>
        /// Readonly, so bindings always see the same collection instance. Only its contents change,
        /// and ObservableCollection reports those changes.
        /// </summary>
        private readonly ObservableCollection<MarkerItem> _SelectedMarkers = new ObservableCollection<MarkerItem>();
        /// <summary>
        /// The display strings come from the resource file, so the combo box text follows the
        /// resource culture while Style stays fixed.
        /// </summary>
        private readonly ObservableCollection<RemixCalloutStyleComboBoxItem> _AvailableRemixCalloutFillStyles = new ObservableCollection<RemixCalloutStyleComboBoxItem>
            {
                new RemixCalloutStyleComboBoxItem {Style = RemixCalloutFillStyle.Solid, DisplayString = Resources.IDS_Solid},
                new RemixCalloutStyleComboBoxItem {Style = RemixCalloutFillStyle.Gradient, DisplayString = Resources.IDS_Gradient},
            };
        // Remix UI
        private bool _ShowRemixCalloutFillColorSwatch = true;

        /// <summary>
        /// Five stroke styles, shown in this order.
        /// </summary>
        readonly ObservableCollection<RemixCalloutStrokeStyle> _AvailableRemixCalloutStrokeStyles =
            new ObservableCollection<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.Dashed,
                RemixCalloutStrokeStyle.DashDot,
                RemixCalloutStrokeStyle.DashDotDot,
            };
        // Remix UI
        private bool _ShowRemixCalloutBorderColorSwatch = true;
        /// <summary>
        /// Swatch flag for the Remix line border, true by default.
        /// </summary>
        private bool _ShowRemixLineBorderColorSwatch = true;

        // these values are from the PowerPoint Left-to-Right order, which is
        // copied here from Keynote which says this order is 'standard'
        #region Shapes and their available Line Endings

        private ObservableCollection<RemixCalloutStrokeStyle> _AvailableRemixLineRemixStrokeStyles = new ObservableCollection<RemixCalloutStrokeStyle>();

        /// <summary>
        /// Used by Urban activity only
        /// </summary>
        private readonly ObservableCollection<RemixLineEnds> _RemixUrbanLineEnds =
            new ObservableCollection<RemixLineEnds>
            {
                RemixLineEnds.NoEnds,
                RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.Both,
                RemixLineEnds.BarbedArrowEnd
            };

        /// <summary>
        /// Used by Basic activity only
        /// </summary>
        private readonly ObservableCollection<RemixLineEnds> _RemixBasicLineEnds =
            new ObservableCollection<RemixLineEnds>
            {
                RemixLineEnds.NoEnds,
                RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.Both,
                RemixLineEnds.ArrowEnd
            };

        /// <summary>
        /// Used by Abstract activity only
        /// </summary>
        private readonly ObservableCollection<RemixLineEnds> _RemixAbstractLineEnds =
            new ObservableCollection<RemixLineEnds>
            {
                RemixLineEnds.NoEnds,
                RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.ArrowEnd,
                RemixLineEnds.BarbEnd
            };

        /// <summary>
        /// Used by Bold activity only
        /// </summary>
        private readonly ObservableCollection<RemixLineEnds> _RemixBoldLineEnds =
            new ObservableCollection<RemixLineEnds>
            {
                RemixLineEnds.NoEnds,
                RemixLineEnds.Start, RemixLineEnds.End, RemixLineEnds.SolidArrowEnd,
            };
        #endregion

        // For each of the following arrays, they are a match to the corresponding
        // RemixCalloutStrokeStyle, each, in no particular order
        private readonly ObservableCollection<RemixCalloutStrokeStyle> _RemixBasicModernUrbanLineStyles =
            new ObservableCollection<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.Dashed,
            };



        /// <summary>
        /// The Bold set keeps Solid and Dotted from the Basic/Modern/Urban set but uses DashDot in
        /// place of Dashed.
        /// </summary>
        private readonly ObservableCollection<RemixCalloutStrokeStyle> _RemixBoldLineStyles =
            new ObservableCollection<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.DashDot,
            };



        /// <summary>
        /// The Abstract set uses DashDotDot in third place, so each activity's style list has
        /// exactly three entries.
        /// </summary>
        private readonly ObservableCollection<RemixCalloutStrokeStyle> _RemixAbstractLineStyles =
            new ObservableCollection<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.DashDotDot,
            };

        /// <summary>
        /// Sketch motion callout border swatch flag, true by default.
        /// </summary>
        private bool _ShowSketchMotionCalloutBorderColorSwatch = true;

        #region - Transition Values -
        /// <summary>
        /// Starting maximum of the sketch motion draw time slider.
        /// </summary>
        private double _SketchMotionDrawTimeSliderMax = 5;

        #endregion
        #region Sound Effect Values

        /* These values are _NOT_ i18n-able! they are provided by the NLE!
         * If near future we may always set SoundEffect Default values via the /source/support/config/preferences.xml
         * this will make more sense when we have to cater for more then enUS
         */
        // internal values, legacy from version 8.1 for the presenterView's use only
        private int _VolumeLevelingRatioLow = 5;
        /// <summary>
        /// The ratio doubles at each preset step: Low 5, Medium 10, High 20.
        /// </summary>
        private int _VolumeLevelingRatioMedium = 10;
        private int _VolumeLevelingRatioHigh = 20;
        /// <summary>
        /// Custom starts equal to Medium, as do the Custom threshold (-20) and the Custom gain (9)
        /// below.
        /// </summary>
        private int _VolumeLevelingRatioCustom = 10;

        /// <summary>
        /// Thresholds get more negative as the level rises: -15, -20, -30.
        /// </summary>
        private int _VolumeLevelingThresholdLow = -15;
        private int _VolumeLevelingThresholdMedium = -20;
        private int _VolumeLevelingThresholdHigh = -30;
        private int _VolumeLevelingThresholdCustom = -20;

        /// <summary>
        /// Gain rises with the level: 3, 9, 19.
        /// </summary>
        private int _VolumeLevelingGainLow = 3;
        private int _VolumeLevelingGainMedium = 9;
        private int _VolumeLevelingGainHigh = 19;
        private int _VolumeLevelingGainCustom = 9;


        #endregion

        #region Cursor Highlight
        /// <summary>
        /// The cursor effect swatch flags and the left- and right-click swatch flags below all
        /// start true.
        /// </summary>
        private bool _showCursorHighlightColorSwatch = true;
        #endregion

        #region Cursor Spotlight
        private bool _showCursorSpotlightColorSwatch = true;
        #endregion

        #region MouseClickPresentation

        #region LeftClick:RepeatingRings

        private bool _showLeftClickRingsColorSwatch = true;
        #endregion

        #region LeftClick:FocusScope

        private bool _showLeftClickScopeColorSwatch = true;
        #endregion

        #region LeftClick:Target

        private bool _showLeftClickTargetColorSwatch = true;
        #endregion

        #region LeftClick:PlaySound

        #endregion

        #region RightClick:RepeatiRightClick

        /// <summary>
        /// The right-click flags mirror the left-click ones one for one: rings, scope and target.
        /// </summary>
        private bool _showRightClickRingsColorSwatch = true;
        #endregion

        #region RightClick:FocusRightClick

        private bool _showRightClickScopeColorSwatch = true;
        #endregion

        #region RightClick:Target

        private bool _showRightClickTargetColorSwatch = true;
        #endregion

        #region RightClick:PlaySound


        #endregion
        #endregion
        #region Text-Font
        
        /// <summary>
        /// The text font size starts at 16.
        /// </summary>
        private int _fontSize=16;

		// Are we showing the compact color swatch?
		private bool _showTextSelectionColorSwatch = true;
        #region Alignment

        /// <summary>
        /// The text selection starts centered both horizontally and vertically.
        /// </summary>
        private bool _textSelectionHAlignCenter = true;
        private bool _textSelectionVAlignCenter = true;
        #endregion
        #endregion
        #region Quiz Values
        /// <summary>
        /// Not readonly, so the whole question collection can be replaced, not just its contents.
        /// </summary>
        private ObservableCollection<QuizQuestion> _Questions = new ObservableCollection<QuizQuestion>();
        #endregion
        #region Drop Shadow
        /// <summary>
        /// Cached drop shadow offset, starting at 4.
        /// </summary>
        private double previousDropShadowOffsetCache = 4;

        // Are we showing the compact color swatch?
        private bool _showDropShadowColorSwatch = true;
        #endregion
        #region Colorize


        // Are we showing the compact color swatch?
        private bool _showColorizeColorSwatch = true;
        #endregion
        #region Border

        // Are we showing the compact color swatch?
        private bool _showBorderColorSwatch = true;
        #endregion
        #region Chroma Key
        private bool _showChromaKeyColorSwatch = true;
        #endregion

        #endregion

        #region Magic numbers

        /// <summary>
        /// This is a public field, not a property, so assigning it raises no change notification
        /// and bindings on it do not refresh.
        /// </summary>
        public double _TimelineFrameRate = 30;

        #endregion

        #region Constructor
        /// <summary>
        /// The handlers are attached first, then Clear resets the selection state. The editor hands
        /// the panel its sections' view models afterwards (the joins).
        /// </summary>
        public PropertiesPanelViewModel(IPropertiesPanel propertiesPanel, IProgramInfoGate programInfoGate, IUrlLauncherGate urlLauncherGate, IEditorInterop editorGate)
        {
            // The collaborators are stored before any handler is attached.
            _propertiesPanel = propertiesPanel;
            _programInfoGate = programInfoGate;
            _urlLauncherGate= urlLauncherGate;
            EditorGate = editorGate;
            // _Markers is created before the handlers are attached and before Clear runs, so
            // neither finds it null.
            _Markers = new ObservableCollection<MarkerItem>();

            // Because of these subscriptions the panel holds a reference to this view model, which
            // keeps the view model alive for as long as the panel raises these events.
            _propertiesPanel.UpdateUI += new System.EventHandler<UpdateUIEventArgs>(UpdateUIHandler);
            _propertiesPanel.ParameterThumbnailLoaded += new System.EventHandler<ThumbnailLoadedEventArgs>(ParameterThumbnailLoadedHander);
            Clear();
        }
        #endregion

        #region Local Properties

        #region Effect and Behavior Buttons
        private bool _editAllAnimationsButtonsAreVisible = false;
        /// <summary>
        /// The three edit-all-animations visibility flags start false. Each notifies under its own
        /// name string, which must match the property name or bindings will not update.
        /// </summary>
        public bool EditAllAnimationsButtonsAreVisible
        {
            get { return _editAllAnimationsButtonsAreVisible; }
            set { base.SetProperty<bool>(ref _editAllAnimationsButtonsAreVisible, value, "EditAllAnimationsButtonsAreVisible"); }
        }

        private bool _editAllAnimationsButtonIsVisibleForEffects = false;
        public bool EditAllAnimationsButtonIsVisibleForEffects
        {
            get { return _editAllAnimationsButtonIsVisibleForEffects; }
            set { base.SetProperty<bool>(ref _editAllAnimationsButtonIsVisibleForEffects, value, "EditAllAnimationsButtonIsVisibleForEffects"); }
        }

        private bool _editAllAnimationsButtonIsVisibleForAnnotations = false;
        public bool EditAllAnimationsButtonIsVisibleForAnnotations
        {
            get { return _editAllAnimationsButtonIsVisibleForAnnotations; }
            set { base.SetProperty<bool>(ref _editAllAnimationsButtonIsVisibleForAnnotations, value, "EditAllAnimationsButtonIsVisibleForAnnotations"); }
        }
        #endregion

        private bool _shouldScrollToBottom;
        /// <summary>
        /// Unlike the SetProperty-based setters, this one notifies on every assignment. Setting
        /// true twice signals the view twice, so it can scroll again.
        /// </summary>
        public bool ShouldScrollToBottom
        {
            get { return _shouldScrollToBottom; }
            set { _shouldScrollToBottom = value; OnPropertyChanged("ShouldScrollToBottom"); }
        }

        #region What is selected

        private bool _hotspotOnlyCalloutSelected;
        /// <summary>
        /// Flag for a callout that is only a hotspot. It changes with SetProperty and nothing else.
        /// </summary>
        public bool HotspotOnlyCalloutSelected
        {
            get
            {
                return _hotspotOnlyCalloutSelected;
            }
            set 
            { 
                SetProperty<bool>(ref _hotspotOnlyCalloutSelected, value, "HotspotOnlyCalloutSelected");
            }
        }
        #endregion

        #region what tabs to show
        
        private bool _showVisualMediaProperties;
        /// <summary>
        /// Visibility flag for the visual media property tabs.
        /// </summary>
        public bool ShowVisualMediaProperties
        {
            get { return _showVisualMediaProperties; }
            set 
            {
                SetProperty<bool>(ref _showVisualMediaProperties, value, "ShowVisualMediaProperties");
            }
        }

        private bool _audioEditingMode;
        /// <summary>
        /// AudioEditingModeChanged fires only when SetProperty returns true. Assigning the current
        /// value raises PropertyChanged handling only, not the event.
        /// </summary>
        public bool AudioEditingMode
        {
            get { return _audioEditingMode; }
            set 
            {
                if (SetProperty<bool>(ref _audioEditingMode, value, "AudioEditingMode"))
                {
                    OnAudioEditingModeChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler AudioEditingModeChanged;
        /// <summary>
        /// Raises the event with this view model as sender. Does nothing when no handler is
        /// attached.
        /// </summary>
        protected virtual void OnAudioEditingModeChanged(EventArgs e)
        {
            if (AudioEditingModeChanged != null) AudioEditingModeChanged(this, e);
        }
        #endregion


        #region titles and multiple handling


        private bool _multipleAnnotationsSelected;
        /// <summary>
        /// Flag for a selection of more than one annotation.
        /// </summary>
        public bool MultipleAnnotationsSelected
        {
            get { return _multipleAnnotationsSelected; }
            set
            {
                SetProperty<bool>(ref _multipleAnnotationsSelected, value, "MultipleAnnotationsSelected");
            }
        }
        private bool _showAllEffectsOnMedia;
        /// <summary>
        /// Every name raised below is a computed property that depends on ShowAllEffectsOnMedia. A
        /// new property that reads this flag must add its name here, or the view keeps showing its
        /// old value.
        /// </summary>
        public bool ShowAllEffectsOnMedia
        {
            get { return _showAllEffectsOnMedia; }
            set
            {
                if (SetProperty<bool>(ref _showAllEffectsOnMedia, value, "ShowAllEffectsOnMedia"))
                {
                    /* Tell the view to show/hide the semi-transparent swathe */
                    OnPropertyChanged("ShowDropShadowProperties");
                    OnPropertyChanged("ShowColorizeProperties");
                    OnPropertyChanged("ShowColorAdjustmentProperties");
                    OnPropertyChanged("ShowBorderProperties");
                    OnPropertyChanged("ShowChromaKeyProperties");
                    OnPropertyChanged("ShowClipSpeedProperties");
                    OnPropertyChanged("ShowHotSpotProperties");
                    OnPropertyChanged("ShowVolumeLevelingProperties");
                    OnPropertyChanged("ShowNoiseRemovalProperties");
                    OnPropertyChanged("ShowCursorHighlightProperties");
                    OnPropertyChanged("ShowCursorSpotlightProperties");
                    OnPropertyChanged("ShowCursorMagnifyProperties");
                    OnPropertyChanged("ShowLeftClickRingsProperties");
                    OnPropertyChanged("ShowLeftClickRippleProperties");
                    OnPropertyChanged("ShowLeftClickWarpProperties");
                    OnPropertyChanged("ShowLeftClickScopeProperties");
                    OnPropertyChanged("ShowLeftClickTargetProperties");
                    OnPropertyChanged("ShowLeftClickSoundProperties");
                    OnPropertyChanged("ShowRightClickRingsProperties");
                    OnPropertyChanged("ShowRightClickRippleProperties");
                    OnPropertyChanged("ShowRightClickWarpProperties");
                    OnPropertyChanged("ShowRightClickScopeProperties");
                    OnPropertyChanged("ShowRightClickTargetProperties");
                    OnPropertyChanged("ShowRightClickSoundProperties");
                    OnPropertyChanged("ShowMultipleVisualEffectsText");
                    OnPropertyChanged("AnyVisualPropertiesShowing");
                    OnPropertyChanged("ShowMultipleAudioEffectsText");
                    OnPropertyChanged("AnyAudioPropertiesShowing");
                    OnPropertyChanged("ShowUnsupportedEffectProperties");

                }
            }
        }

        #endregion

        #region Unsupported Effect Properties
        /// <summary>
        /// Has no setter. It refreshes only because the setters of its three inputs raise its name.
        /// Example: UnsupportedEffectSelected false, ShowAllEffectsOnMedia true and
        /// UnsupportedEffectOnSelectedMedia true give true. With ShowAllEffectsOnMedia false, only
        /// UnsupportedEffectSelected counts.
        /// </summary>
        public bool ShowUnsupportedEffectProperties { get { return UnsupportedEffectSelected || (ShowAllEffectsOnMedia && UnsupportedEffectOnSelectedMedia); } }

        private bool _UnsupportedEffectOnSelectedMedia;
        public bool UnsupportedEffectOnSelectedMedia
        {
            get { return _UnsupportedEffectOnSelectedMedia; }
            set
            {
                // The computed property depends on this value, so it is re-announced only when the
                // value actually changed.
                if (SetProperty<bool>(ref _UnsupportedEffectOnSelectedMedia, value, "UnsupportedEffectOnSelectedMedia"))
                {
                    OnPropertyChanged("ShowUnsupportedEffectProperties");
                }
            }
        }


        private bool _UnsupportedEffectSelected;
        public bool UnsupportedEffectSelected
        {
            get { return _UnsupportedEffectSelected; }
            set
            {
                // Same dependency: the direct-selection input of ShowUnsupportedEffectProperties.
                if (SetProperty<bool>(ref _UnsupportedEffectSelected, value, "UnsupportedEffectSelected"))
                {
                    OnPropertyChanged("ShowUnsupportedEffectProperties");
                }
            }
        }
        #endregion

        #region IsColorPickerOpen

        /// <summary>
        /// Holds whether or not the external, 'hosted' color-picker control is showing
        /// </summary>
        private bool _IsColorPickerOpen;
        /// <summary>
        /// Plain bound flag. Opening or closing the hosted picker is left to whatever binds to it.
        /// </summary>
        public bool IsColorPickerOpen
        {
            get { return _IsColorPickerOpen; }
            set
            {
                SetProperty<bool>(ref _IsColorPickerOpen, value, "IsColorPickerOpen");
            }
        }
        #endregion


        #region Transition
        private bool _transitionSelected;
        public bool TransitionSelected
        {
            get { return _transitionSelected; }
            set
            {
                // TimelineSelectionState is updated only on a real change. If it drifts from this
                // field, assigning the same value here does not bring it back in line.
                if (SetProperty<bool>(ref _transitionSelected, value, "TransitionSelected"))
                {
                    TimelineSelectionState.TransitionSelected = value;
                    // NothingSelected is a computed property that reads the selection flags, so it
                    // must be re-announced whenever one changes.
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        #endregion
        #region Quiz
        /// <summary>
        /// Reads the backing fields directly. Example: single false, multiple true and blocked
        /// false give true. Each of the three quiz setters raises this name.
        /// </summary>
        public bool AnyQuizSelected { get { return _singleQuizSelected || _multipleQuizzesSelected || _blockedQuizSelected; } }
        private bool _singleQuizSelected;
        public bool SingleQuizSelected
        {
            get { return _singleQuizSelected; }
            set
            {
                // Each quiz setter follows the same steps: store the value, copy it to
                // TimelineSelectionState, then refresh AnyQuizSelected and NothingSelected.
                if (SetProperty<bool>(ref _singleQuizSelected, value, "SingleQuizSelected"))
                {
                    TimelineSelectionState.SingleQuizSelected = value;
                    OnPropertyChanged("AnyQuizSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        private bool _multipleQuizzesSelected;
        public bool MultipleQuizzesSelected
        {
            get { return _multipleQuizzesSelected; }
            set
            {
                if (SetProperty<bool>(ref _multipleQuizzesSelected, value, "MultipleQuizzesSelected"))
                {
                    // Copies the multiple-quizzes state into the shared timeline selection state.
                    TimelineSelectionState.MultipleQuizzesSelected = value;
                    OnPropertyChanged("AnyQuizSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        private bool _blockedQuizSelected;
        public bool BlockedQuizSelected
        {
            get { return _blockedQuizSelected; }
            set
            {
                if (SetProperty<bool>(ref _blockedQuizSelected, value, "BlockedQuizSelected"))
                {
                    // A blocked quiz counts toward AnyQuizSelected like the other two states.
                    TimelineSelectionState.BlockedQuizSelected = value;
                    OnPropertyChanged("AnyQuizSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        #endregion

        private List<EffectType> _listEffectsOnSelectedMedia;
        /// <summary>
        /// Stores the caller's list reference, not a copy. Changing that list in place later raises
        /// no notification. Assigning the same mutated instance again compares equal to itself and
        /// is ignored too.
        /// </summary>
        public List<EffectType> ListEffectsOnSelectedMedia
        {
            get { return _listEffectsOnSelectedMedia; }
            set
            {
                // A list with the same items in the same order returns early without notifying,
                // even if it is a new instance.
                if (IsSameList(_listEffectsOnSelectedMedia, value))
                    return;
                _listEffectsOnSelectedMedia = value;
                OnPropertyChanged("ListEffectsOnSelectedMedia");
            }
        }

        private List<EffectType> _listEffectsSelected;
        public List<EffectType> ListEffectsSelected
        {
            get { return _listEffectsSelected; }
            set
            {
                // Same equality check as ListEffectsOnSelectedMedia, for the effects that are
                // directly selected.
                if (IsSameList(_listEffectsSelected, value))
                    return;
                _listEffectsSelected = value;
                OnPropertyChanged("ListEffectsSelected");
            }
        }

        /// <summary>
        /// Returns false when either side is null, so any assignment involving null notifies, even
        /// null over null. Otherwise it compares item by item in order with default equality, so
        /// [A, B] versus [B, A] counts as different.
        /// </summary>
        private bool IsSameList<T>(List<T> oldList, List<T> newList)
        {
            if (oldList == null || newList == null)
                return false;
            return oldList.SequenceEqual(newList);
        }


        private bool _editAllAnimations;
        /// <summary>
        /// When the edit-all-animations mode is on, it is a plain bound flag set through
        /// SetProperty.
        /// </summary>
        public bool EditAllAnimations
        {
            get { return _editAllAnimations; }
            set { SetProperty<bool>(ref _editAllAnimations, value, "EditAllAnimations"); }
        }

        #endregion
    }
}
