// Stand-in for the host's behavior types (InteropDependencies.Effects): the in, during and out animations of a clip,
// their attributes and style parameters, and the event arguments the panel hands on to its behavior sections.
using System;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;

namespace InteropDependencies.Effects
{
    /// <summary>The three phases of a behavior, in the order the tabs show them.</summary>
    public enum SubBehaviorType
    {
        In,
        During,
        Out
    }

    /// <summary>An attribute of a sub-behavior; None marks a block that shows a style parameter instead.</summary>
    public enum BehaviorAttributeType
    {
        None,
        Style,
        Type,
        CharacterOrder,
        Movement,
        LoopTime,
        Offset,
        Delay,
        Loops,
        Tension,
        Bounciness,
        DurationPercent,
        Duration,
        Spacing,
        Speed,
        Intensity,
        StartValue,
        EndValue,
        Amplitude,
        AmplitudeMin,
        AmplitudeMax,
        AmplitudeScale,
        /// <summary>The loop count of the during phase: the same attribute as Loops; -1 loops forever.</summary>
        LoopCount = Loops
    }

    public enum ParameterUnitType
    {
        Float,
        Degrees,
        Percent,
        Time,
        Custom,
        Angle
    }

    public enum BehaviorMovementType
    {
        Mixed = -1,
        Smooth,
        Linear,
        Bounce,
        Pulse
    }

    public enum BehaviorDirectionType
    {
        Mixed = -1,
        Left,
        Right,
        Up,
        Down
    }

    /// <summary>Whether a text animates as a whole or part by part.</summary>
    public enum BehaviorRenderType
    {
        Mixed = -1,
        WholeElement,
        PerCharacter,
        PerWord,
        PerLine
    }

    public enum BehaviorCharacterOrderType
    {
        Mixed = -1,
        Forward,
        Backward,
        Random
    }

    public enum BehaviorStyleType
    {
        Mixed = -1,
        None,
        Fade,
        Slide,
        Pop,
        Reveal
    }

    /// <summary>A parameter of a sub-behavior's style, in model units.</summary>
    public class BehaviorParameterInfo
    {
        public string Name { get; set; }
        public ParameterUserInterfaceType InterfaceType { get; set; }
        public ParameterUnitType UnitType { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public double CurrentValue { get; set; }
        public bool IsRevertable { get; set; }
    }

    public class SubBehaviorAttributeArgs
    {
        public BehaviorAttributeType BehaviorAttributeType { get; set; }
        public double Value { get; set; }
        public bool IsRevertable { get; set; }
    }

    public class SubBehaviorPropertyArgs
    {
        public SubBehaviorType SubBehaviorType { get; set; }
        /// <summary>The style's model name, e.g. "fade".</summary>
        public string SubBehaviorName { get; set; }
        public bool IsRevertable { get; set; }
        public List<SubBehaviorAttributeArgs> SubBehaviorAttributesList { get; set; } = new List<SubBehaviorAttributeArgs>();
        public List<BehaviorParameterInfo> SubBehaviorParametersList { get; set; } = new List<BehaviorParameterInfo>();
    }

    /// <summary>One behavior on the timeline with the properties of its three phases.</summary>
    public class BehaviorPropertyArgs
    {
        public ObjectId BehaviorId { get; set; }
        public EffectDef BehaviorDef { get; set; }
        public List<SubBehaviorPropertyArgs> SubBehaviorPropertiesList { get; set; } = new List<SubBehaviorPropertyArgs>();
    }

    public class RefreshBehaviorsTabEventArgs : EventArgs
    {
        public RefreshBehaviorsTabEventArgs(SubBehaviorType subBehaviorType)
        {
            SubBehaviorType = subBehaviorType;
        }

        public SubBehaviorType SubBehaviorType { get; }
    }

    public class UpdateBehaviorPropertiesEventArgs : EventArgs
    {
        public UpdateBehaviorPropertiesEventArgs(List<BehaviorPropertyArgs> behaviorPropertyArgsList)
        {
            BehaviorPropertyArgsList = behaviorPropertyArgsList;
        }

        public List<BehaviorPropertyArgs> BehaviorPropertyArgsList { get; }
    }
}
