/*
 * Backing state for the properties panel view model, covering callouts, device frames, audio,
 * transform, cursor and click effects, text, quizzes, visual effects, clip speed and hotspots.
 * Most editable settings follow one pattern: a value field, a bool flag saying whether the setting
 * can be reverted, and an ICommand that performs the revert. Many groups also carry a group-level
 * flag and command that cover the whole group. The class extends DragAndDropBaseVM and implements
 * IFocusReporter. The three readonly interface fields can only be assigned during construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ViewModel;
using WPFCommonControls;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.ExternalWebAccess;
using WPFPropertiesPanel.DeviceFrames;
using WPFPropertiesPanel.ViewModel.AudioEffects;
using WPFPropertiesPanel.ViewModel.CursorEffects;
using DeviceFrame = WPFPropertiesPanel.DeviceFrames.DeviceFrameViewModel;

namespace WPFPropertiesPanel.ViewModel
{
    public partial class PropertiesPanelViewModel : DragAndDropBaseVM, IFocusReporter
    {
        #region Private Variables

        /// <summary>
        /// Names of two wave sound files. Because they are private const fields, their values are
        /// fixed at compile time and can only be changed by editing them here.
        /// </summary>
        private const string MouseClickSound = "mouse_click_single.wav";
        private const string LaptopClickSound = "laptop_click_single.wav";
        /// <summary>
        /// A fixed string tag. It is declared next to the sound names but sits in topic with the
        /// noise removal training fields further down, whose type is NoiseTrainingType.
        /// </summary>
        private const string AnalyzedTraining = "analyzed";
        /// <summary>
        /// Being readonly, the panel, program-info and URL launcher references can only be set in a
        /// constructor or initializer, so they cannot be replaced later in the object's life.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private bool _tempShouldScrollToBottom;
        /// <summary>
        /// Remix shape settings are shape, fill style, fill opacity, stroke style, border thickness
        /// and border opacity. Each has a value, a revertable flag and a revert command, and
        /// _IsRemixShapeRevertable with _RevertRemixShapeCommand cover the shape as a whole.
        /// </summary>
        private CalloutShapeComboBoxItem _CurrentRemixShape;
        private bool _IsRemixShapeShapeRevertable;
        private ICommand _RevertRemixShapeShapeCommand;
        private RemixCalloutFillStyle _CurrentRemixShapeFillStyle;
        private bool _IsRemixShapeFillColorRevertable;
        private ICommand _RevertRemixShapeFillColorCommand;
        private double _RemixShapeFillOpacity;
        private bool _IsRemixShapeFillOpacityRevertable;
        private ICommand _RevertRemixShapeFillOpacityCommand;
        private RemixCalloutStrokeStyle _CurrentRemixShapeStrokeStyle;
        private bool _IsRemixShapeBorderRevertable;
        private ICommand _RevertRemixShapeBorderCommand;
        private double _RemixShapeBorderThickness;
        private bool _IsRemixShapeBorderThicknessRevertable;
        private ICommand _RevertRemixShapeBorderThicknessCommand;
        private double _RemixShapeBorderOpacity;
        private bool _IsRemixShapeBorderOpacityRevertable;
        private ICommand _RevertRemixShapeBorderOpacityCommand;
        private bool _IsRemixShapeRevertable;
        private ICommand _RevertRemixShapeCommand;
        /// <summary>
        /// Both ease constants are zero, so any ease-in or ease-out reset to these defaults ends up
        /// at 0.0.
        /// </summary>
        private const double EaseInDefault = 0.0;
        private const double EaseOutDefault = 0.0;
        private int _selectedTabIndex;
        private ICommand _deleteEffectCommand;
        private ICommand _editAllAnimationsToggledCommand;
        /// <summary>
        /// There is one presence flag per callout family. Each is an independent bool, so nothing
        /// in these declarations stops several from being true for the same selection.
        /// </summary>
        private bool _HasRemixTextCallout;
        private bool _HasRemixLineCallout;
        private bool _HasRemixShapeCallout;
        private bool _HasAutoRotateText;
        private bool _HasLegacyCallout;
        private bool _HasLegacyArrow;
        private bool _HasLegacyLineCallout;
        private bool _HasKeystrokeCallout;
        private bool _HasSketchMotionCallout;
        private bool _HasHighlightCallout;
        private bool _HasBlurCallout;
        private bool _HasSpotlightOrPixelateCallout;
        /// <summary>
        /// Blur intensity and the invert toggle each have their own revert flag and command, while
        /// _IsBlurRevertable and _RevertBlurCommand cover the blur group.
        /// </summary>
        private double _BlurIntensity;
        private bool _IsBlurIntensityRevertable;
        private ICommand _RevertBlurIntensityCommand;
        /// <summary>
        /// This flag is nullable, so besides true and false it can hold null. A WPF CheckBox bound
        /// to a bool? shows null as its indeterminate state.
        /// </summary>
        private bool? _InvertBlur;
        private bool _IsBlurRevertable;
        private ICommand _RevertBlurCommand;
        private bool _IsHighlightFillColorRevertable;
        private ICommand _RevertHighlightFillColorCommand;
        /// <summary>
        /// Highlight keeps revert state for fill color and for the whole callout, but no fill color
        /// value field is declared in this group.
        /// </summary>
        private bool? _InvertHighlight;
        private bool _IsHighlightCalloutRevertable;
        private ICommand _RevertHighlightCalloutCommand;
        private CalloutShapeComboBoxItem _CurrentKeystrokeCalloutShape;
        /// <summary>
        /// This flag is public, unlike most of its neighbours. Outside code can therefore write it
        /// directly, and such a write runs no setter code.
        /// </summary>
        public bool _IsKeystrokeCalloutShapeRevertable;
        private ICommand _RevertKeystrokeCalloutShapeCommand;
        /// <summary>
        /// Holds the keystroke text as a plain string, with its own revertable flag and revert
        /// command next to it.
        /// </summary>
        private string _keystrokes;
        public bool _IsKeystrokeCalloutKeyRevertable;
        private ICommand _RevertKeystrokeCalloutKeyCommand;
        public bool _IsKeystrokeCalloutRevertable;
        private ICommand _RevertKeystrokeCalloutCommand;
        /// <summary>
        /// The legacy arrow settings are border thickness, fill color, border, flips and shape,
        /// plus a group-level flag and command.
        /// </summary>
        private double _LegacyArrowBorderThickness;
        private bool _IsLegacyArrowBorderThicknessRevertable;
        private ICommand _RevertLegacyArrowBorderThicknessCommand;
        private bool _IsLegacyArrowFillColorRevertable;
        private ICommand _RevertLegacyArrowFillColorCommand;
        private bool _IsLegacyArrowBorderRevertable;
        private ICommand _RevertLegacyArrowBorderCommand;
        /// <summary>
        /// The horizontal and vertical flips are separate nullable flags. Each can be true, false
        /// or null on its own.
        /// </summary>
        private bool? _LegacyArrowFlipHorizontally;
        private bool? _LegacyArrowFlipVertically;
        private CalloutShapeComboBoxItem _CurrentLegacyArrowShape;
        public bool _IsLegacyArrowShapeRevertable;
        private ICommand _RevertLegacyArrowShapeCommand;
        private bool _IsLegacyArrowRevertable;
        private ICommand _RevertLegacyArrowCommand;
        /// <summary>
        /// Legacy callout settings mirror the legacy arrow group field for field, so a change to
        /// one group's pattern usually needs the same change in the other.
        /// </summary>
        private double _LegacyCalloutBorderThickness;
        private bool _IsLegacyCalloutBorderThicknessRevertable;
        private ICommand _RevertLegacyCalloutBorderThicknessCommand;
        private bool _IsLegacyCalloutFillColorRevertable;
        private ICommand _RevertLegacyCalloutFillColorCommand;
        private bool _IsLegacyCalloutBorderRevertable;
        private ICommand _RevertLegacyCalloutBorderCommand;
        private bool? _LegacyCalloutFlipHorizontally;
        private bool? _LegacyCalloutFlipVertically;
        private CalloutShapeComboBoxItem _CurrentLegacyCalloutShape;
        public bool _IsLegacyCalloutShapeRevertable;
        private ICommand _RevertLegacyCalloutShapeCommand;
        private bool _IsLegacyCalloutRevertable;
        private ICommand _RevertLegacyCalloutCommand;
        /// <summary>
        /// Legacy line has thickness, border color and style revert state, plus a group-level flag
        /// and command. It declares no flip or fill fields.
        /// </summary>
        private double _LegacyLineBorderThickness;
        private bool _IsLegacyLineBorderThicknessRevertable;
        private ICommand _RevertLegacyLineBorderThicknessCommand;
        private bool _IsLegacyLineBorderColorRevertable;
        private ICommand _RevertLegacyLineBorderCommand;
        private bool _IsLegacyLineStyleRevertable;
        private ICommand _RevertLegacyLineStyleCommand;
        private bool _IsLegacyLineRevertable;
        private ICommand _RevertLegacyLineCommand;

        private bool _MarkerSelected;
        /// <summary>
        /// Device frame state starts from a populator and a folder path. The frames found there are
        /// kept in an ObservableCollection.
        /// </summary>
        private DeviceFramePopulator _DeviceFramePopulator;
        private string _DeviceFrameFolder;
        /// <summary>
        /// An ObservableCollection raises CollectionChanged when items are added or removed, so
        /// bound lists follow those edits. Assigning a new collection to this field does not raise
        /// anything by itself.
        /// </summary>
        private ObservableCollection<DeviceFrame> _DeviceFramesOnDisk;
        /// <summary>
        /// This is explicitly initialised to false, which is the same value a bool field gets by
        /// default.
        /// </summary>
        private bool _ContainsMissingSource = false;
        private DeviceFrame _SelectedDeviceFrame;
        /// <summary>
        /// Device frames track the type's revert visibility and an indeterminate state separately.
        /// One command sets the selected frame and another reverts it.
        /// </summary>
        private bool _ShouldShowRevertDeviceFrameType;
        private bool _IsDeviceFrameTypeIndeterminate;
        private ICommand _SetSelectedDeviceFrameCommand;
        private ICommand _RevertDeviceFrameCommand;
        /// <summary>
        /// Remix callout uses the same six settings as remix shape. Here all values are declared
        /// first, followed by the flags and commands.
        /// </summary>
        private CalloutShapeComboBoxItem _CurrentRemixCallout;
        private RemixCalloutFillStyle _CurrentRemixCalloutFillStyle;
        private double _RemixCalloutFillOpacity;
        private RemixCalloutStrokeStyle _CurrentRemixCalloutStrokeStyle;
        private double _RemixCalloutBorderThickness;
        private double _RemixCalloutBorderOpacity;
        /// <summary>
        /// Public like the other exposed revert flags, so writes from outside the class run no
        /// setter code.
        /// </summary>
        public bool _IsRemixCalloutShapeRevertable;
        private ICommand _RevertRemixCalloutShapeCommand;
        private bool _IsRemixCalloutFillColorRevertable;
        private ICommand _RevertRemixCalloutFillColorCommand;
        private bool _IsRemixCalloutFillOpacityRevertable;
        private ICommand _RevertRemixCalloutFillOpacityCommand;
        private bool _IsRemixCalloutBorderRevertable;
        private ICommand _RevertRemixCalloutBorderCommand;
        private bool _IsRemixCalloutBorderOpacityRevertable;
        private ICommand _RevertRemixCalloutBorderOpacityCommand;
        private bool _IsRemixCalloutBorderThicknessRevertable;
        private ICommand _RevertRemixCalloutBorderThicknessCommand;
        private bool _IsRemixCalloutRevertable;
        private ICommand _RevertRemixCalloutCommand;
        /// <summary>
        /// Remix line state combines a CalloutStyle, a stroke style, thickness, border color and
        /// opacity revert state, and a chosen left and right end taken from the available ends
        /// collection.
        /// </summary>
        private CalloutStyle _RemixLineStyle;
        private double _RemixLineBorderThickness;
        private bool _IsRemixLineBorderThicknessRevertable;
        private ICommand _RevertRemixLineBorderThicknessCommand;
        private bool _IsRemixLineBorderColorRevertable;
        private ICommand _RevertRemixLineBorderCommand;
        private double _RemixLineBorderOpacity;
        private bool _IsRemixLineBorderOpacityRevertable;
        private ICommand _RevertRemixLineBorderOpacityCommand;
        private RemixCalloutStrokeStyle _CurrentRemixLineRemixStrokeStyle;
        /// <summary>
        /// These are the choices offered for either end of a remix line. Both the left and right
        /// end fields hold RemixLineEnds values of the same type.
        /// </summary>
        private ObservableCollection<RemixLineEnds> _AvailableRemixLineEnds;
        private RemixLineEnds _CurrentRemixLineLeftEnd;
        private RemixLineEnds _CurrentRemixLineRightEnd;
        private bool _IsRemixLineStyleRevertable;
        private ICommand _RevertRemixLineStyleCommand;
        private bool _IsRemixLineRevertable;
        private ICommand _RevertRemixLineCommand;
        /// <summary>
        /// Sketch motion has border thickness, border color, flips and a draw time duration, each
        /// with revert state, plus a group-level flag and command.
        /// </summary>
        private double _SketchMotionCalloutBorderThickness;
        private bool _IsSketchMotionBorderThicknessRevertable;
        private ICommand _RevertSketchMotionBorderThicknessCommand;
        private bool _IsSketchMotionBorderRevertable;
        private ICommand _RevertSketchMotionBorderCommand;
        private bool? _SketchMotionCalloutFlipHorizontally;
        private bool? _SketchMotionCalloutFlipVertically;
        private double _SketchMotionDrawTimeDuration;
        /// <summary>
        /// Public revert flag for the sketch motion draw time, writable from outside the class.
        /// </summary>
        public bool _IsSketchMotionDrawTimeRevertable;
        private ICommand _RevertSketchMotionDrawTimeCommand;
        private bool _IsSketchMotionRevertable;
        private ICommand _RevertSketchMotionCommand;
        /// <summary>
        /// A single intensity value serves both spotlight and pixelate, while its revert flag and
        /// command are named for spotlight only.
        /// </summary>
        private double _SpotlightOrPixelateIntensity;
        private bool _IsSpotlightIntensityRevertable;
        private ICommand _RevertSpotlightIntensityCommand;

        /// <summary>
        /// This is nullable so it can hold a third state, and it is paired with a flag controlling
        /// whether its checkbox is shown.
        /// </summary>
        private bool? _UseTrimmedContent;
        private bool _ShowUseTrimmedContentCheckBox;

        private ICommand _RemoveTransitionsCommand;

        /// <summary>
        /// The audio section starts with a gain constant of 1, then the mix-to-mono toggle, which
        /// is nullable and has a visibility flag, and the volume with its revert command.
        /// </summary>
        private const double GainDefault = 1;
        private bool _ShowMixToMono;
        private bool? _MixToMono;
        private double _Volume;
        private ICommand _RevertAudioVolumeCommand;
        /// <summary>
        /// A plain flag named for a preset changing values. Its type alone does not tie it to the
        /// variation preset field.
        /// </summary>
        private bool _presetChangingValues;
        /// <summary>
        /// Volume leveling ratio, threshold and gain are stored as ints. Noise removal sensitivity
        /// and amount are stored as doubles.
        /// </summary>
        private int _VolumeLevelingRatio;
        private int _VolumeLevelingThreshold;
        private int _VolumeLevelingGain;
        private VariationPresets _VariationPreset;
        private double _NoiseRemovalSensitivity;
        private double _NoiseRemovalAmount;
        /// <summary>
        /// Noise removal training is kept as a NoiseTrainingType value. Two commands, one to apply
        /// analyzed training and one to revert it, sit with it.
        /// </summary>
        private NoiseTrainingType _NoiseRemovalTrainingType;
        private ICommand _RevertVolumeLevelingCommand;
        private ICommand _RevertVolumeLevelingRatioCommand;
        private ICommand _RevertVolumeLevelingThresholdCommand;
        private ICommand _RevertVolumeLevelingGainCommand;
        private ICommand _RevertNoiseRemovalCommand;
        private ICommand _RevertNoiseRemovalSensitivityCommand;
        private ICommand _RevertNoiseRemovalAmountCommand;
        /// <summary>
        /// These two commands are set to null explicitly, which matches the default for a reference
        /// field.
        /// </summary>
        private ICommand _NoiseRemovalAnalyzedTrainingCommand = null;
        private ICommand _RevertNoiseRemovalAnalyzedTrainingCommand = null;
        /// <summary>
        /// Two separate flags: one for several audio effects being selected, and one for several
        /// audio effects being on the selected media.
        /// </summary>
        private bool _MultipleAudioEffectsSelected;
        private bool _MultipleAudioEffectsOnSelectedMedia;
        /// <summary>
        /// Transform values are scale on two axes, opacity, position on three axes and rotation on
        /// three axes, each a double.
        /// </summary>
        private double _ScaleX;
        private double _ScaleY;
        private double _Opacity;
        private double _PositionX;
        private double _PositionY;
        private double _PositionZ;
        private double _RotationX;
        private double _RotationY;
        private double _RotationZ;
        /// <summary>
        /// Scale has one revertable flag and one revert command covering both X and Y. Opacity and
        /// every position and rotation axis each get their own.
        /// </summary>
        private bool _ScaleRevertable;
        private bool _OpacityRevertable;
        private bool _PositionXRevertable;
        private bool _PositionYRevertable;
        private bool _PositionZRevertable;
        private bool _RotationXRevertable;
        private bool _RotationYRevertable;
        private bool _RotationZRevertable;
        /// <summary>
        /// This flag and _RevertBasicCommand cover the transform group as a whole.
        /// </summary>
        private bool _BasicRevertable;
        private ICommand _RevertBasicCommand;
        private ICommand _RevertScaleCommand;
        private ICommand _RevertOpacityCommand;
        private ICommand _RevertRotationXCommand;
        private ICommand _RevertRotationYCommand;
        private ICommand _RevertRotationZCommand;
        private ICommand _RevertPosXCommand;
        private ICommand _RevertPosYCommand;
        private ICommand _RevertPosZCommand;
        /// <summary>
        /// Two separate flags control whether the cursor tab is shown and whether basic cursor
        /// properties are shown.
        /// </summary>
        private bool _ShowCursorTab;
        private bool _ShowBasicCursorProperties;
        /// <summary>
        /// Cursor opacity and scale come first. Highlight, spotlight and magnify follow, each with
        /// its own size and softness and its own ease-in and ease-out pair.
        /// </summary>
        private double _CursorOpacity;
        private double _CursorScale;
        private double _CursorHighlightSize;
        private double _CursorHighlightOpacity;
        private double _CursorHighlightSoftness;
        private double _CursorHighlightEaseIn;
        private double _CursorHighlightEaseOut;
        private double _CursorSpotlightSize;
        private double _CursorSpotlightSoftness;
        private double _CursorSpotlightSaturation;
        private double _CursorSpotlightOpacity;
        private double _CursorSpotlightBlur;
        private double _CursorSpotlightEaseIn;
        private double _CursorSpotlightEaseOut;
        private double _CursorMagnifySize;
        private double _CursorMagnifyZoom;
        private double _CursorMagnifyShadow;
        private double _CursorMagnifySoftness;
        private double _CursorMagnifyEaseIn;
        private double _CursorMagnifyEaseOut;
        /// <summary>
        /// Left-click effects are rings, ripple, warp, scope and target, followed by a click sound.
        /// Each visual effect has a duration and a nullable show-before flag.
        /// </summary>
        private double _LeftClickRingsOpacity;
        private double _LeftClickRingsSize;
        private double _LeftClickRingsWidth;
        private double _LeftClickRingsDuration;
        private bool? _LeftClickRingsShowBefore;
        private double _LeftClickRippleSize;
        private double _LeftClickRippleIntensity;
        private double _LeftClickRippleDuration;
        private bool? _LeftClickRippleShowBefore;
        private double _LeftClickWarpSize;
        private double _LeftClickWarpIntensity;
        private double _LeftClickWarpDuration;
        private bool? _LeftClickWarpShowBefore;
        private double _LeftClickScopeOpacity;
        private double _LeftClickScopeSize;
        private double _LeftClickScopeDuration;
        private bool? _LeftClickScopeShowBefore;
        private double _LeftClickTargetOpacity;
        private double _LeftClickTargetSize;
        /// <summary>
        /// The target ring count is an int, while every other click-effect measure is a double.
        /// </summary>
        private int _LeftClickTargetRings;
        private double _LeftClickTargetDuration;
        private bool? _LeftClickTargetShowBefore;
        /// <summary>
        /// The click sound is a ClickSoundType choice with a double volume.
        /// </summary>
        private ClickSoundType _LeftClickSoundType;
        private double _LeftClickSoundVolume;
        /// <summary>
        /// The right-click fields mirror the left-click fields one for one, so an edit to one side
        /// usually needs the matching edit on the other.
        /// </summary>
        private double _RightClickRingsOpacity;
        private double _RightClickRingsSize;
        private double _RightClickRingsWidth;
        private double _RightClickRingsDuration;
        private bool? _RightClickRingsShowBefore;
        private double _RightClickRippleSize;
        private double _RightClickRippleIntensity;
        private double _RightClickRippleDuration;
        private bool? _RightClickRippleShowBefore;
        private double _RightClickWarpSize;
        private double _RightClickWarpIntensity;
        private double _RightClickWarpDuration;
        private bool? _RightClickWarpShowBefore;
        private double _RightClickScopeOpacity;
        private double _RightClickScopeSize;
        private double _RightClickScopeDuration;
        private bool? _RightClickScopeShowBefore;
        private double _RightClickTargetOpacity;
        private double _RightClickTargetSize;
        private int _RightClickTargetRings;
        private double _RightClickTargetDuration;
        private bool? _RightClickTargetShowBefore;
        private ClickSoundType _RightClickSoundType;
        private double _RightClickSoundVolume;

        /// <summary>
        /// Cursor revert commands work on three levels: all cursor properties, each cursor effect,
        /// and each single setting within an effect.
        /// </summary>
        private ICommand _RevertCursorPropertiesCommand;
        private ICommand _RevertCursorOpacityCommand;
        private ICommand _RevertCursorScaleCommand;
        private ICommand _RevertCursorHighlightCommand;
        private ICommand _RevertCursorHighlightColorCommand;
        private ICommand _RevertCursorHighlightOpacityCommand;
        private ICommand _RevertCursorHighlightSizeCommand;
        private ICommand _RevertCursorHighlightSoftnessCommand;
        private ICommand _RevertCursorHighlightEaseInCommand;
        private ICommand _RevertCursorHighlightEaseOutCommand;
        private ICommand _RevertCursorSpotlightCommand;
        private ICommand _RevertCursorSpotlightColorCommand;
        private ICommand _RevertCursorSpotlightSizeCommand;
        private ICommand _RevertCursorSpotlightSoftnessCommand;
        private ICommand _RevertCursorSpotlightSaturationCommand;
        private ICommand _RevertCursorSpotlightOpacityCommand;
        private ICommand _RevertCursorSpotlightBlurCommand;
        private ICommand _RevertCursorSpotlightEaseInCommand;
        private ICommand _RevertCursorSpotlightEaseOutCommand;
        private ICommand _RevertCursorMagnifyCommand;
        private ICommand _RevertCursorMagnifySizeCommand;
        private ICommand _RevertCursorMagnifyZoomCommand;
        private ICommand _RevertCursorMagnifyShadowCommand;
        private ICommand _RevertCursorMagnifySoftnessCommand;
        private ICommand _RevertCursorMagnifyEaseInCommand;
        private ICommand _RevertCursorMagnifyEaseOutCommand;
        /// <summary>
        /// Left-click revert commands follow the same levels. Color revert commands exist for
        /// rings, scope and target, but none exist for ripple or warp.
        /// </summary>
        private ICommand _RevertLeftClickRingsCommand;
        private ICommand _RevertLeftClickRingsColorCommand;
        private ICommand _RevertLeftClickRingsOpacityCommand;
        private ICommand _RevertLeftClickRingsSizeCommand;
        private ICommand _RevertLeftClickRingsWidthCommand;
        private ICommand _RevertLeftClickRingsDurationCommand;
        private ICommand _RevertLeftClickRingsShowBeforeCommand;
        private ICommand _RevertLeftClickRippleCommand;
        private ICommand _RevertLeftClickRippleSizeCommand;
        private ICommand _RevertLeftClickRippleIntensityCommand;
        private ICommand _RevertLeftClickRippleDurationCommand;
        private ICommand _RevertLeftClickRippleShowBeforeCommand;
        private ICommand _RevertLeftClickWarpCommand;
        private ICommand _RevertLeftClickWarpSizeCommand;
        private ICommand _RevertLeftClickWarpIntensityCommand;
        private ICommand _RevertLeftClickWarpDurationCommand;
        private ICommand _RevertLeftClickWarpShowBeforeCommand;
        private ICommand _RevertLeftClickScopeCommand;
        private ICommand _RevertLeftClickScopeColorCommand;
        private ICommand _RevertLeftClickScopeOpacityCommand;
        private ICommand _RevertLeftClickScopeSizeCommand;
        private ICommand _RevertLeftClickScopeDurationCommand;
        private ICommand _RevertLeftClickScopeShowBeforeCommand;
        private ICommand _RevertLeftClickTargetCommand;
        private ICommand _RevertLeftClickTargetColorCommand;
        private ICommand _RevertLeftClickTargetOpacityCommand;
        private ICommand _RevertLeftClickTargetSizeCommand;
        private ICommand _RevertLeftClickTargetRingsCommand;
        private ICommand _RevertLeftClickTargetDurationCommand;
        private ICommand _RevertLeftClickTargetShowBeforeCommand;
        private ICommand _RevertLeftClickSoundCommand;
        private ICommand _RevertLeftClickSoundTypeCommand;
        private ICommand _RevertLeftClickSoundVolumeCommand;
        /// <summary>
        /// This is not a revert command; it is kept apart for previewing the left-click sound.
        /// </summary>
        private ICommand _LeftPreviewClickSoundCommand;
        /// <summary>
        /// Right-click commands repeat the left-click set exactly, including the color commands for
        /// rings, scope and target and a preview sound command.
        /// </summary>
        private ICommand _RevertRightClickRingsCommand;
        private ICommand _RevertRightClickRingsColorCommand;
        private ICommand _RevertRightClickRingsOpacityCommand;
        private ICommand _RevertRightClickRingsSizeCommand;
        private ICommand _RevertRightClickRingsWidthCommand;
        private ICommand _RevertRightClickRingsDurationCommand;
        private ICommand _RevertRightClickRingsShowBeforeCommand;
        private ICommand _RevertRightClickRippleCommand;
        private ICommand _RevertRightClickRippleSizeCommand;
        private ICommand _RevertRightClickRippleIntensityCommand;
        private ICommand _RevertRightClickRippleDurationCommand;
        private ICommand _RevertRightClickRippleShowBeforeCommand;
        private ICommand _RevertRightClickWarpCommand;
        private ICommand _RevertRightClickWarpSizeCommand;
        private ICommand _RevertRightClickWarpIntensityCommand;
        private ICommand _RevertRightClickWarpDurationCommand;
        private ICommand _RevertRightClickWarpShowBeforeCommand;
        private ICommand _RevertRightClickScopeCommand;
        private ICommand _RevertRightClickScopeColorCommand;
        private ICommand _RevertRightClickScopeOpacityCommand;
        private ICommand _RevertRightClickScopeSizeCommand;
        private ICommand _RevertRightClickScopeDurationCommand;
        private ICommand _RevertRightClickScopeShowBeforeCommand;
        private ICommand _RevertRightClickTargetCommand;
        private ICommand _RevertRightClickTargetColorCommand;
        private ICommand _RevertRightClickTargetOpacityCommand;
        private ICommand _RevertRightClickTargetSizeCommand;
        private ICommand _RevertRightClickTargetRingsCommand;
        private ICommand _RevertRightClickTargetDurationCommand;
        private ICommand _RevertRightClickTargetShowBeforeCommand;
        private ICommand _RevertRightClickSoundCommand;
        private ICommand _RevertRightClickSoundTypeCommand;
        private ICommand _RevertRightClickSoundVolumeCommand;
        private ICommand _RightPreviewClickSoundCommand;

        /// <summary>
        /// Text selection state starts from a font style item, followed by underline and
        /// strikethrough flags.
        /// </summary>
        private FontStyleComboxItem _currentStyle;
        private bool _textSelectionUnderline;
        private bool _textSelectionStrikethrough;
        /// <summary>
        /// Horizontal alignment is held as left and right flags, and vertical as top and bottom.
        /// </summary>
        private bool _textSelectionHAlignLeft;
        private bool _textSelectionHAlignRight;
        private bool _textSelectionVAlignTop;
        private bool _textSelectionVAlignBottom;
        /// <summary>
        /// Text box padding is stored per side as four doubles.
        /// </summary>
        private double _TextBoxLeftPadding;
        private double _TextBoxTopPadding;
        private double _TextBoxRightPadding;
        private double _TextBoxBottomPadding;
        /// <summary>
        /// Auto-rotate text is nullable so it can hold a third state, and it has its own revertable
        /// flag.
        /// </summary>
        private bool? _AutoRotateText;
        private bool _IsAutoRotateTextRevertable;
        /// <summary>
        /// Public revert flag for the callout text, writable directly from outside the class.
        /// </summary>
        public bool _IsCalloutTextRevertable;
        private ICommand _RevertCalloutTextCommand;
        /// <summary>
        /// Quiz state covers whether a question is being added, the selected quiz tab, name focus,
        /// a long identifier, the name and two result and grading flags.
        /// </summary>
        private bool _IsAddingNewQuestion;
        private int _SelectedQuizTabIndex;
        private bool _IsQuizNameFocused;
        private long _QuizID;
        private string _QuizName;
        private bool _QuizResults;
        private bool _QuizGraded;

        /// <summary>
        /// These quiz commands add a question and preview the quiz. Neither is a revert command.
        /// </summary>
        private ICommand _AddQuestionCommand;
        private ICommand _PreviewQuizCommand;

        /// <summary>
        /// A plain flag named for UI updates. These declarations do not show which members read it.
        /// </summary>
        private bool _UpdatingUI;
        /// <summary>
        /// Drop shadow holds a quick angle as a Direction with a show flag, plus numeric offset,
        /// angle, opacity, blur and ease values.
        /// </summary>
        private Direction _QuickDropShadowAngle;
        private bool _ShowQuickDropShadowAngle;
        private double _DropShadowOffset;
        private double _DropShadowAngle;
        private double _DropShadowOpacity;
        private double _DropShadowBlur;
        private double _DropShadowEaseIn;
        private double _DropShadowEaseOut;
        /// <summary>
        /// Colorize and chroma key colors have commit commands.
        /// </summary>
        private ICommand _CommitColorizeColorCommand;
        /// <summary>
        /// Colorize keeps an amount and an ease pair. Its color goes through the commit command
        /// rather than through a stored value field.
        /// </summary>
        private double _ColorizeAmount;
        private double _ColorizeEaseIn;
        private double _ColorizeEaseOut;
        /// <summary>
        /// Color adjustment has brightness, contrast and saturation, each with its own ease-in and
        /// ease-out and its own revert command.
        /// </summary>
        private double _ColorAdjustmentBrightness;
        private double _ColorAdjustmentContrast;
        private double _ColorAdjustmentSaturation;
        private double _ColorAdjustmentEaseIn;
        private double _ColorAdjustmentEaseOut;
        private double _BorderThickness;
        /// <summary>
        /// Chroma key has a commit command for its color, doubles for tolerance, softness, hue and
        /// defringe, and a nullable invert flag.
        /// </summary>
        private ICommand _CommitChromaKeyColorCommand;
        private double _ChromaKeyTolerance;
        private double _ChromaKeySoftness;
        private double _ChromaKeyHue;
        private double _ChromaKeyDefringe;
        private bool? _ChromaKeyInvert;
        /// <summary>
        /// Clip speed has a flag for whether to change it and a speed value. The media duration is
        /// stored both as total frames (a long) and as separate minute, second and frame parts
        /// (ints).
        /// </summary>
        private bool _ShouldChangeClipSpeed;
        private double _ClipSpeedValue;
        private long _MediaDurationFrames;
        private int _MediaDurationMinutesPart;
        private int _MediaDurationSecondsPart;
        private int _MediaDurationFramesPart;
        /// <summary>
        /// This records the duration in frames, as a long, under the name original.
        /// </summary>
        private long _ClipSpeedOriginalDurationFrames;
        private ICommand _RevertHotSpotCommand;
        /// <summary>
        /// Hotspot actions are separate bools for jump to URL, go to marker, go to frame and click
        /// to continue. The field types alone do not enforce that only one of them is set.
        /// </summary>
        private bool? _HotspotPauseAtEnd;
        private bool _HotspotJumpToURL;
        private string _HotspotURLText;
        private bool? _HotspotOpenURLInNewTab;
        private bool _HotspotGoToMarker;
        private MarkerItem _HotspotSelectedMarker;
        private bool _HotspotGoToFrame;
        /// <summary>
        /// The go-to-frame target is split into minute, second and frame ints instead of one frame
        /// count.
        /// </summary>
        private int _HotspotGotoFrameMinute;
        private int _HotspotGotoFrameSecond;
        private int _HotspotGotoFrameFrame;
        private bool _HotspotClickToContinue;

        /// <summary>
        /// These commands cover the hotspot's current position and testing the hotspot.
        /// </summary>
        private ICommand _HotspotCurrentPositionCommand;
        private ICommand _TestHotspotCommand;
        /// <summary>
        /// Markers are held in an ObservableCollection for hotspot marker choice, next to the
        /// timeline length stored as a long.
        /// </summary>
        private ObservableCollection<MarkerItem> _Markers;
        private long _TimelineLength;
        /// <summary>
        /// Two separate flags: one for several visual effects being selected, and one for several
        /// visual effects being on the selected media.
        /// </summary>
        private bool _MultipleVisualEffectsSelected;
        private bool _MultipleVisualEffectsOnSelectedMedia;

        /// <summary>
        /// Visual effect revert commands exist per effect and per setting for drop shadow,
        /// colorize, color adjustment, border and chroma key.
        /// </summary>
        private ICommand _RevertDropShadowCommand;
        private ICommand _RevertDropShadowColorCommand;
        private ICommand _RevertDropShadowOffsetCommand;
        private ICommand _RevertDropShadowAngleCommand;
        private ICommand _RevertDropShadowOpacityCommand;
        private ICommand _RevertDropShadowBlurCommand;
        private ICommand _RevertDropShadowEaseInCommand;
        private ICommand _RevertDropShadowEaseOutCommand;
        private ICommand _RevertColorizeCommand;
        private ICommand _RevertColorizeColorCommand;
        private ICommand _RevertColorizeAmountCommand;
        private ICommand _RevertColorizeEaseInCommand;
        private ICommand _RevertColorizeEaseOutCommand;
        private ICommand _RevertColorAdjustmentCommand;
        private ICommand _RevertColorAdjustmentBrightnessCommand;
        private ICommand _RevertColorAdjustmentContrastCommand;
        private ICommand _RevertColorAdjustmentSaturationCommand;
        private ICommand _RevertColorAdjustmentEaseInCommand;
        private ICommand _RevertColorAdjustmentEaseOutCommand;
        private ICommand _RevertBorderCommand;
        private ICommand _RevertBorderColorCommand;
        private ICommand _RevertBorderThicknessCommand;
        private ICommand _RevertChromaKeyCommand;
        private ICommand _RevertChromaKeyColorCommand;
        private ICommand _RevertChromaKeyToleranceCommand;
        private ICommand _RevertChromaKeySoftnessCommand;
        private ICommand _RevertChromaKeyHueCommand;
        private ICommand _RevertChromaKeyDefringeCommand;
        private ICommand _RevertChromaKeyInvertCommand;
        /// <summary>
        /// Clip speed has a single revert command and no separate commands for its parts.
        /// </summary>
        private ICommand _RevertClipSpeedCommand;
        #endregion
    }
}
