#region using
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WPFCommonFiles.Commands;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DeviceFrames;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonViewModel.DeviceFrames;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Interfaces.ViewModel;
using WPFPropertiesPanel.Tests.Mock.ViewModel;
using WPFPropertiesPanel.View;
using System.Windows.Input;
using ColorTable = System.Collections.Generic.Dictionary<string, System.Windows.Media.Color>;
using ColorCategories = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Windows.Media.Color>>;
using PanelStyleInfo = System.Collections.Generic.Dictionary<string, WPFCommonFiles.DataTypes.StyleTable>;
using DynamicTypes = System.Collections.Generic.Dictionary<string, System.Pair<WPFCommonFiles.ViewModel.StylePropertyUIData[], System.Collections.Generic.Dictionary<int, WPFCommonFiles.ViewModel.StylePropertyUIData[]>>>;
using System.Windows.Controls;
using WPFCommonFiles;
#endregion

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {
        #region Private properties
        
        private List<BehaviorSectionViewModel> _BehaviorSections = new List<BehaviorSectionViewModel>();
        private bool _ShowRemixShapeFillColorSwatch = true;
        private bool _ShowRemixShapeBorderColorSwatch = true;
        /// <summary>
        /// Starts true, and is paired with _manuallySelectedTab, which starts with no tab chosen.
        /// </summary>
        private bool _manuallySelectingTab = true;
        private MediaTabType _manuallySelectedTab = MediaTabType.None;
        /// <summary>
        /// Filled and replaced through EffectsSelectedTotal; the constructor calls
        /// UpdateEffectsSelectedTotal after Clear.
        /// </summary>
        private Dictionary<EffectType, int> _effectsSelectedTotal = new Dictionary<EffectType, int>();
        private Dictionary<EffectType, int> _behaviorsSelectedTotal = new Dictionary<EffectType, int>();
        /// <summary>
        /// Behavior ids from an earlier selection, kept so a later selection can be compared
        /// against them.
        /// </summary>
        private List<ObjectId> _prevBehaviorIdList = new List<ObjectId>();

        private ObservableCollection<LegacyCalloutStyleComboBoxItem> _AvailableLegacyCalloutStyles = new ObservableCollection<LegacyCalloutStyleComboBoxItem>
            {
                // offering none doesn't make sense as legacy callouts are always styled
                new LegacyCalloutStyleComboBoxItem {Style = LegacyCalloutStyle.Glow, DisplayString = Resources.IDS_Glow},
                new LegacyCalloutStyleComboBoxItem {Style = LegacyCalloutStyle.Solid, DisplayString = Resources.IDS_Solid},
                new LegacyCalloutStyleComboBoxItem {Style = LegacyCalloutStyle.Glossy, DisplayString = Resources.IDS_Glossy},
                new LegacyCalloutStyleComboBoxItem {Style = LegacyCalloutStyle.ThreeDEdge, DisplayString = Resources.IDS_3D_Edge}
            };


        /// <summary>
        /// Shape options are grouped by callout category, separately for legacy and remix callouts.
        /// Both dictionaries start empty.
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
        /// Read-only reference: bound views keep this one instance, so it must be changed in place
        /// and never replaced.
        /// </summary>
        private readonly ObservableCollection<MarkerItem> _SelectedMarkers = new ObservableCollection<MarkerItem>();
        private readonly ObservableCollection<RemixCalloutStyleComboBoxItem> _AvailableRemixCalloutFillStyles = new ObservableCollection<RemixCalloutStyleComboBoxItem>
            {
                new RemixCalloutStyleComboBoxItem {Style = RemixCalloutFillStyle.Solid, DisplayString = Resources.IDS_Solid},
                new RemixCalloutStyleComboBoxItem {Style = RemixCalloutFillStyle.Gradient, DisplayString = Resources.IDS_Gradient},
            };
        // Remix UI
        private bool _ShowRemixCalloutFillColorSwatch = true;

        /// <summary>
        /// Fixed list that bound views read; the same five styles are always offered.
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



        private readonly ObservableCollection<RemixCalloutStrokeStyle> _RemixBoldLineStyles =
            new ObservableCollection<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.DashDot,
            };



        private readonly ObservableCollection<RemixCalloutStrokeStyle> _RemixAbstractLineStyles =
            new ObservableCollection<RemixCalloutStrokeStyle>
            {
                RemixCalloutStrokeStyle.Solid,
                RemixCalloutStrokeStyle.Dotted,
                RemixCalloutStrokeStyle.DashDotDot,
            };

        private bool _ShowSketchMotionCalloutBorderColorSwatch = true;

        #region - Transition Values -
        /// <summary>
        /// Upper bound for the sketch-motion draw time slider.
        /// </summary>
        private double _SketchMotionDrawTimeSliderMax = 5;

        private TransitionKind _TransitionKind = TransitionKind.Custom;
        #endregion
        #region Sound Effect Values

        /* These values are _NOT_ i18n-able! they are provided by the NLE!
         * If near future we may always set SoundEffect Default values via the /source/support/config/preferences.xml
         * this will make more sense when we have to cater for more then enUS
         */
        // internal values, legacy from version 8.1 for the presenterView's use only
        private int _VolumeLevelingRatioLow = 5;
        private int _VolumeLevelingRatioMedium = 10;
        private int _VolumeLevelingRatioHigh = 20;
        private int _VolumeLevelingRatioCustom = 10;

        /// <summary>
        /// Thresholds are negative and drop as the preset gets stronger, from -15 for Low down to
        /// -30 for High.
        /// </summary>
        private int _VolumeLevelingThresholdLow = -15;
        private int _VolumeLevelingThresholdMedium = -20;
        private int _VolumeLevelingThresholdHigh = -30;
        private int _VolumeLevelingThresholdCustom = -20;

        /// <summary>
        /// Gain grows with the preset strength: 3 for Low, 9 for Medium and 19 for High.
        /// </summary>
        private int _VolumeLevelingGainLow = 3;
        private int _VolumeLevelingGainMedium = 9;
        private int _VolumeLevelingGainHigh = 19;
        private int _VolumeLevelingGainCustom = 9;

        /// <summary>
        /// This structure holds the values for the volume adjustment variation
        /// </summary>
        private ObservableCollection<VolumeVariationBoxItem> _VariationPresetOptions = GenerateVariationPresets();

        #endregion

        #region Cursor Highlight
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

        /// <summary>
        /// This structure holds the values for the 'specific'/tailored Click Sounds
        /// </summary>
        private ObservableCollection<ClickSoundBoxItem> _LeftClickSoundOptions = GenerateClickSoundOptions();
        #endregion

        #region RightClick:RepeatiRightClick

        private bool _showRightClickRingsColorSwatch = true;
        #endregion

        #region RightClick:FocusRightClick

        private bool _showRightClickScopeColorSwatch = true;
        #endregion

        #region RightClick:Target

        private bool _showRightClickTargetColorSwatch = true;
        #endregion

        #region RightClick:PlaySound

        /// <summary>
        /// This structure holds the values for the 'specific'/tailored RightClick Sounds
        /// </summary>
        private ObservableCollection<ClickSoundBoxItem> _RightClickSoundOptions = GenerateClickSoundOptions();

        #endregion
        #endregion
        #region Text-Font
       /// <summary>
       /// Built from four static style items, so those statics must already be set before this
       /// field's initializer runs.
       /// </summary>
       private IEnumerable<FontStyleComboxItem> _AvailableFontStyles = new ObservableCollection<FontStyleComboxItem>{_regularStyle,_regularItalicStyle,_boldStyle,_boldItalicStyle};
        
        private int _fontSize=16;
		private System.Windows.Media.Color _textSelectionColor = System.Windows.Media.Colors.White;

		// Are we showing the compact color swatch?
		private bool _showTextSelectionColorSwatch = true;
        #region Alignment

        private bool _textSelectionHAlignCenter = true;
        private bool _textSelectionVAlignCenter = true;
        #endregion
        #endregion
        #region Quiz Values
        private ObservableCollection<QuizQuestion> _Questions = new ObservableCollection<QuizQuestion>();
        #endregion
        #region Drop Shadow
        /// <summary>
        /// Holds the last drop shadow offset, starting at 4, so a value can be brought back after
        /// it has been overwritten.
        /// </summary>
        private double previousDropShadowOffsetCache = 4;
        private Color _DropShadowColor = Colors.Black;

        // Are we showing the compact color swatch?
        private bool _showDropShadowColorSwatch = true;
        #endregion
        #region Colorize

        private Color _ColorizeColor = System.Windows.Media.Colors.Green;

        // Are we showing the compact color swatch?
        private bool _showColorizeColorSwatch = true;
        #endregion
        #region Border
        private Color _BorderColor = System.Windows.Media.Colors.Black;

        // Are we showing the compact color swatch?
        private bool _showBorderColorSwatch = true;
        #endregion
        #region Chroma Key
        private bool _showChromaKeyColorSwatch = true;
        #endregion

        #endregion

        #region Magic numbers

        /// <summary>
        /// Frames per second used for timeline time conversions; at 30, for example, 2 seconds is
        /// 60 frames.
        /// </summary>
        public double _TimelineFrameRate = 30;

        #endregion

        #region Constructor
        /// <summary>
        /// The constructor's steps depend on each other in this order. The handlers are attached
        /// before the defaults load, and Clear resets the selection state before the first totals
        /// are computed from it. The four dictionaries are created first because Clear and the
        /// update methods read them.
        /// </summary>
        public PropertiesPanelViewModel(IPropertiesPanel propertiesPanel, IProgramInfoGate programInfoGate, IUrlLauncherGate urlLauncherGate, IEditorInterop editorGate)
        {
            _propertiesPanel = propertiesPanel;
            _programInfoGate = programInfoGate;
            _urlLauncherGate= urlLauncherGate;
            EditorGate = editorGate;

            // These must be non-null before any reader runs, because EffectSelected and
            // BehaviorSelected call Count without a null check.
            EffectsSelected = new Dictionary<EffectType, int>();
            EffectsOnSelectedMedia = new Dictionary<EffectType, int>();
            BehaviorsSelected = new Dictionary<EffectType, int>();
            BehaviorsOnSelectedMedia = new Dictionary<EffectType, int>();

            _DeviceFramePopulator = new DeviceFramePopulator(new SystemWrapper.IO.DirectoryWrap(), _propertiesPanel);

            _propertiesPanel.UpdateUI += new System.EventHandler<UpdateUIEventArgs>(UpdateUIHandler);
            _propertiesPanel.ParameterThumbnailLoaded += new System.EventHandler<ThumbnailLoadedEventArgs>(ParameterThumbnailLoadedHander);
            PopulateDeviceFrames();
            GetDefaultPropertiesValues();
            GenerateTransitonCategoryOptions();
            // Clear runs after the defaults are loaded, so the starting selection state is reset
            // on top of settled default values.
            Clear();
            UpdateEffectsSelectedTotal();
            UpdateNumberOfUnsupportedEffectsSelected();
        }
        #endregion

        #region Local Properties
        public bool NothingSelected
        {
            get
            {
                // Derived with no backing field, so every setter feeding it must raise
                // "NothingSelected" itself; a new selection kind added here also needs that notice
                // in its setter.
                return !(MediaSelected || EffectSelected || BehaviorSelected || TransitionSelected || AnyQuizSelected || MarkerSelected);
            }
        }

        public bool MediaSelected
        {
            get
            {
                // Derived only; the four setters named here raise "MediaSelected" and
                // "NothingSelected" when they change, and a new media kind must do the same.
                return (AnnotationSelected || UnsupportedMediaSelected || VisualMediaSelected || AudioMediaSelected);
            }
        }

        public bool EffectSelected
        {
            get
            {
                // Counts entries, not the values stored in them, so an entry holding 0 still
                // counts as selected. Changing the dictionary's contents in place raises no
                // notice; only assigning a new dictionary updates the panels bound to this.
                return EffectsSelected.Count > 0;
            }
        }

        public bool BehaviorSelected
        {
            get
            {
                // Same rule as EffectSelected: this is true for any entry at all, and only
                // assigning a new dictionary tells bound views.
                return BehaviorsSelected.Count > 0;
            }
        }

        public bool ShowEffectsPanel
        {
            get
            {
                // Behaviors take priority: while any behavior is selected the effects panel hides,
                // even if effects are selected too, so the two panels never show at once.
                return EffectSelected && !BehaviorSelected;
            }
        }
        
        public bool ShowBehaviorsPanel
        {
            get
            {
                return BehaviorSelected;
            }
        }

        #region Effect and Behavior Buttons
        private bool _editAllAnimationsButtonsAreVisible = false;
        /// <summary>
        /// Hidden until set; a notice goes out only when the value changes.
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
        public bool ShouldScrollToBottom
        {
            get { return _shouldScrollToBottom; }
            // Raises a notice on every set, even for the same value, so setting true again can
            // trigger another scroll; SetProperty would skip that.
            set { _shouldScrollToBottom = value; OnPropertyChanged("ShouldScrollToBottom"); }
        }

        #region What is selected
        private bool _annotationSelected;
        public bool AnnotationSelected
        {
            get { return _annotationSelected; }
            set
            {
                if (SetProperty<bool>(ref _annotationSelected, value, "AnnotationSelected"))
                {
                    OnPropertyChanged("MediaSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }


        private bool _unsupportedMediaSelected;
        public bool UnsupportedMediaSelected
        {
            get { return _unsupportedMediaSelected; }
            set
            {
                if (SetProperty<bool>(ref _unsupportedMediaSelected, value, "UnsupportedMediaSelected"))
                {
                    OnPropertyChanged("MediaSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        
        private bool _textOnlyCalloutSelected;
        public bool TextOnlyCalloutSelected
        {
            get { return _textOnlyCalloutSelected; }
            set
            {
                SetProperty<bool>(ref _textOnlyCalloutSelected, value, "TextOnlyCalloutSelected");
            }
        }

        private bool _hotspotOnlyCalloutSelected;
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
        private bool _showTextTab;
        public bool ShowTextTab
        {
            get { return _showTextTab; }
            set
            {
                SetProperty<bool>(ref _showTextTab, value, "ShowTextTab");
            }
        }

        /// <summary>
        /// This is used to programatically show or hide the Annotation tab.
        /// </summary>
        private bool _showAnnotationTab;
        public bool ShowAnnotationTab
        {
            get { return _showAnnotationTab; }
            set
            {
                SetProperty<bool>(ref _showAnnotationTab, value, "ShowAnnotationTab");
            }
        }

        private bool _showBehaviorsTab;
        public bool ShowBehaviorsTab
        {
            get { return _showBehaviorsTab; }
            set
            {
                // Setting the same value returns before anything runs, so ShowMediaDefaultTab
                // fires only when the tab actually goes from shown to hidden, not on every
                // repeated false.
                if (_showBehaviorsTab == value)
                    return;

                _showBehaviorsTab = value;

                // The default media tab is picked before ShowBehaviorsTab is announced, so bound
                // views see the replacement tab already chosen by the time the behaviors tab
                // disappears.
                if (!_showBehaviorsTab)
                    ShowMediaDefaultTab();

                OnPropertyChanged("ShowBehaviorsTab");
            }
        }
        
        private bool _showVisualMediaProperties;
        public bool ShowVisualMediaProperties
        {
            get { return _showVisualMediaProperties; }
            set 
            {
                SetProperty<bool>(ref _showVisualMediaProperties, value, "ShowVisualMediaProperties");
            }
        }
        private bool _visualMediaSelected;
        public bool VisualMediaSelected 
        {
            get { return _visualMediaSelected; }
            set
            {
                if (SetProperty<bool>(ref _visualMediaSelected, value, "VisualMediaSelected"))
                {
                    OnPropertyChanged("MediaSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }

        private bool _audioMediaSelected;
        public bool AudioMediaSelected
        {
            get { return _audioMediaSelected; }
            set
            {
                if (SetProperty<bool>(ref _audioMediaSelected, value, "AudioMediaSelected"))
                {
                    OnPropertyChanged("MediaSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }

        private bool _audioEditingMode;
        public bool AudioEditingMode
        {
            get { return _audioEditingMode; }
            set 
            {
                if (SetProperty<bool>(ref _audioEditingMode, value, "AudioEditingMode"))
                {
                    // Raised only on a real change, after the property notice has gone out.
                    OnAudioEditingModeChanged(EventArgs.Empty);
                }
            }
        }

        public event EventHandler AudioEditingModeChanged;
        protected virtual void OnAudioEditingModeChanged(EventArgs e)
        {
            if (AudioEditingModeChanged != null) AudioEditingModeChanged(this, e);
        }
        #endregion


        #region titles and multiple handling
        /// <summary>
        /// This holds the Properties List Header - Configuration based, viz. "Media:Effects"
        /// </summary>
        private string _headerTitle;
        public string HeaderTitle
        {
            get { return _headerTitle; }
            set
            {
                SetProperty<string>(ref _headerTitle, value, "HeaderTitle");
            }
        }

        /// <summary>
        /// This flag indicates if the current selection is a single item, or multiple items... 
        /// (Determines whether to show 'Multiple' next to the HeaderTitle)
        /// </summary>
        private bool _multiselect;
        public bool Multiselect
        {
            get { return _multiselect; }
            set
            {
                SetProperty<bool>(ref _multiselect, value, "Multiselect");
            }
        }


        private bool _multipleAnnotationsSelected;
        public bool MultipleAnnotationsSelected
        {
            get { return _multipleAnnotationsSelected; }
            set
            {
                SetProperty<bool>(ref _multipleAnnotationsSelected, value, "MultipleAnnotationsSelected");
            }
        }
        private bool _showAllEffectsOnMedia;
        public bool ShowAllEffectsOnMedia
        {
            get { return _showAllEffectsOnMedia; }
            set
            {
                // Every Show...Properties value listed below depends on ShowAllEffectsOnMedia, so
                // the bound views re-read them only when this actually changes. Add a new effect's
                // Show property here or its view will go stale.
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

        /// <summary>
        /// The current settings from the config
        /// </summary>
        private EditorConfig _config;
        public EditorConfig Config
        {
            get { return _config; }
            set
            {
                // Config sends no change notice, so only code that reads Config directly sees the
                // new value.
                if (_config == value) return;
                _config = value;
            }
        }
        #endregion

        #region Unsupported Effect Properties
        /// <summary>
        /// An unsupported effect on the media shows only while ShowAllEffectsOnMedia is on, so the
        /// ShowAllEffectsOnMedia setter also raises this property.
        /// </summary>
        public bool ShowUnsupportedEffectProperties { get { return UnsupportedEffectSelected || (ShowAllEffectsOnMedia && UnsupportedEffectOnSelectedMedia); } }

        private bool _UnsupportedEffectOnSelectedMedia;
        public bool UnsupportedEffectOnSelectedMedia
        {
            get { return _UnsupportedEffectOnSelectedMedia; }
            set
            {
                if (SetProperty<bool>(ref _UnsupportedEffectOnSelectedMedia, value, "UnsupportedEffectOnSelectedMedia"))
                {
                    OnPropertyChanged("ShowUnsupportedEffectProperties");
                }
            }
        }

        /// <summary>
        /// Plain auto property with no change notice, so bound views do not see later updates to
        /// it.
        /// </summary>
        public int NumberOfUnsupportedEffectsSelected { get; set; }

        private bool _UnsupportedEffectSelected;
        public bool UnsupportedEffectSelected
        {
            get { return _UnsupportedEffectSelected; }
            set
            {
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
        public bool IsColorPickerOpen
        {
            get { return _IsColorPickerOpen; }
            set
            {
                SetProperty<bool>(ref _IsColorPickerOpen, value, "IsColorPickerOpen");
            }
        }
        #endregion

        /// <summary>
        /// Refreshes each effect's state in a fixed order. A new effect needs an Update...State
        /// call here, as well as a notice in ShowAllEffectsOnMedia.
        /// </summary>
        private void UpdateEffectStates()
        {
            UpdateDropShadowState();
            UpdateColorizeState();
            UpdateColorAdjustmentState();
            UpdateBorderState();
            UpdateChromaKeyState();
            UpdateClipSpeedState();
            UpdateHotSpotState();
            UpdateVolumeLevelingState();
            UpdateNoiseRemovalState();
            UpdateCursorHighlightState();
            UpdateCursorSpotlightState();
            UpdateCursorMagnifyState();
            UpdateLeftClickRingsState();
            UpdateLeftClickRippleState();
            UpdateLeftClickWarpState();
            UpdateLeftClickScopeState();
            UpdateLeftClickTargetState();
            UpdateLeftClickSoundState();
            UpdateRightClickRingsState();
            UpdateRightClickRippleState();
            UpdateRightClickWarpState();
            UpdateRightClickScopeState();
            UpdateRightClickTargetState();
            UpdateRightClickSoundState();
        }

        private Dictionary<EffectType, int> _effectsSelected;
        public Dictionary<EffectType, int> EffectsSelected
        {
            get { return _effectsSelected; }
            set
            {
                // Change notices go out only when a different dictionary instance is set, which is
                // why the panel and selection flags are raised here and not when the contents
                // change.
                if (SetProperty<Dictionary<EffectType, int>>(ref _effectsSelected, value, "EffectsSelected"))
                {
                    OnPropertyChanged("ShowEffectsPanel");
                    OnPropertyChanged("ShowBehaviorsPanel");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }

        private Dictionary<EffectType, int> _behaviorsSelected;
        public Dictionary<EffectType, int> BehaviorsSelected
        {
            get { return _behaviorsSelected; }
            set
            {
                // Notices go out only when a new instance is assigned, as with EffectsSelected;
                // both panels depend on this value, so both are raised.
                if (SetProperty<Dictionary<EffectType, int>>(ref _behaviorsSelected, value, "BehaviorsSelected"))
                {
                    OnPropertyChanged("ShowEffectsPanel");
                    OnPropertyChanged("ShowBehaviorsPanel");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        #region Transition
        private bool _transitionSelected;
        public bool TransitionSelected
        {
            get { return _transitionSelected; }
            set
            {
                if (SetProperty<bool>(ref _transitionSelected, value, "TransitionSelected"))
                {
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        #endregion
        #region Quiz
        /// <summary>
        /// Reads the backing fields directly, so each of the three quiz setters must raise
        /// "AnyQuizSelected" as well as "NothingSelected".
        /// </summary>
        public bool AnyQuizSelected { get { return _singleQuizSelected || _multipleQuizzesSelected || _blockedQuizSelected; } }
        private bool _singleQuizSelected;
        public bool SingleQuizSelected
        {
            get { return _singleQuizSelected; }
            set
            {
                if (SetProperty<bool>(ref _singleQuizSelected, value, "SingleQuizSelected"))
                {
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
                    OnPropertyChanged("AnyQuizSelected");
                    OnPropertyChanged("NothingSelected");
                }
            }
        }
        #endregion

        private List<EffectType> _listEffectsOnSelectedMedia;
        public List<EffectType> ListEffectsOnSelectedMedia
        {
            get { return _listEffectsOnSelectedMedia; }
            set
            {
                // An equal list is dropped here, so the stored reference is kept and the new
                // instance is never held; callers must not rely on the property returning the list
                // they just set.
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
                // Same rule as ListEffectsOnSelectedMedia: an equal new list is not stored and
                // raises no change notice.
                if (IsSameList(_listEffectsSelected, value))
                    return;
                _listEffectsSelected = value;
                OnPropertyChanged("ListEffectsSelected");
            }
        }

        private bool IsSameList<T>(List<T> oldList, List<T> newList)
        {
            // A null on either side always counts as different, so the first assignment (null to
            // list) and any reset to null still raise a change notice, even when both sides are
            // null.
            if (oldList == null || newList == null)
                return false;
            // Order matters: [A, B] against [B, A] counts as a change and raises a notice, while a
            // new list holding the same items in the same order is dropped without a notice.
            return oldList.SequenceEqual(newList);
        }

        private Dictionary<EffectType, int> _effectsOnSelectedMedia;
        public Dictionary<EffectType, int> EffectsOnSelectedMedia
        {
            get { return _effectsOnSelectedMedia; }
            set { SetProperty<Dictionary<EffectType, int>>(ref _effectsOnSelectedMedia, value, "EffectsOnSelectedMedia"); }
        }

        private Dictionary<EffectType, int> _behaviorsOnSelectedMedia;
        public Dictionary<EffectType, int> BehaviorsOnSelectedMedia
        {
            get { return _behaviorsOnSelectedMedia; }
            set { SetProperty<Dictionary<EffectType, int>>(ref _behaviorsOnSelectedMedia, value, "BehaviorsOnSelectedMedia"); }
        }

        private bool _editAllAnimations;
        public bool EditAllAnimations
        {
            get { return _editAllAnimations; }
            set { SetProperty<bool>(ref _editAllAnimations, value, "EditAllAnimations"); }
        }

        public Dictionary<EffectType, int> EffectsSelectedTotal
        {
            get { return _effectsSelectedTotal; }
            set { SetProperty<Dictionary<EffectType, int>>(ref _effectsSelectedTotal, value, "EffectsSelectedTotal"); }
        }

        public Dictionary<EffectType, int> BehaviorsSelectedTotal
        {
            get { return _behaviorsSelectedTotal; }
            set { SetProperty<Dictionary<EffectType, int>>(ref _behaviorsSelectedTotal, value, "BehaviorsSelectedTotal"); }
        }
        #endregion
    }
}
