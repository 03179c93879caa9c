// Plain stand-in of the editor's IPropertiesPanel: the behaviors' part. It keeps the behaviors of the selected media,
// the style of each phase and the attributes and parameters the panel set, and raises UpdateUI after each change.
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;

namespace EditorHost
{
    /// <summary>A behavior on the timeline.</summary>
    public class EditorBehavior
    {
        public ObjectId Id { get; set; }
        public EffectDef Def { get; set; }
        /// <summary>Whether the behavior's media is text that can animate per character, word or line.</summary>
        public bool AllowsPerTextType { get; set; }
        public Dictionary<SubBehaviorType, EditorSubBehavior> Phases { get; } = new Dictionary<SubBehaviorType, EditorSubBehavior>();
    }

    /// <summary>One phase of a behavior: its style and the values the panel set; a value not here has its default.</summary>
    public class EditorSubBehavior
    {
        public string StyleName { get; set; }
        public Dictionary<BehaviorAttributeType, double> Attributes { get; } = new Dictionary<BehaviorAttributeType, double>();
        public Dictionary<string, double> Parameters { get; } = new Dictionary<string, double>();
    }

    public partial class EditorPropertiesPanel
    {
        /// <summary>The style each phase has when a behavior is added, which a revert restores.</summary>
        public static readonly IReadOnlyDictionary<SubBehaviorType, string> StockStyles = new Dictionary<SubBehaviorType, string>
        {
            [SubBehaviorType.In] = "fade", [SubBehaviorType.During] = "none", [SubBehaviorType.Out] = "fade"
        };

        /// <summary>Attribute defaults, in the units the panel shows (seconds, percent); a loop count of -1 loops forever.</summary>
        public static readonly IReadOnlyDictionary<BehaviorAttributeType, double> AttributeDefaults = new Dictionary<BehaviorAttributeType, double>
        {
            [BehaviorAttributeType.Type] = (int)BehaviorRenderType.WholeElement,
            [BehaviorAttributeType.CharacterOrder] = (int)BehaviorCharacterOrderType.Forward,
            [BehaviorAttributeType.Movement] = (int)BehaviorMovementType.Smooth,
            [BehaviorAttributeType.DurationPercent] = 50,
            [BehaviorAttributeType.Bounciness] = 50,
            [BehaviorAttributeType.Tension] = 5,
            [BehaviorAttributeType.Offset] = 0.5,
            [BehaviorAttributeType.LoopTime] = 1,
            [BehaviorAttributeType.Delay] = 0,
            [BehaviorAttributeType.Loops] = 1
        };

        /// <summary>The parameters of each style with their defaults, in model units (a percent as a fraction).</summary>
        public static readonly IReadOnlyDictionary<string, BehaviorParameterInfo[]> StyleParameters = new Dictionary<string, BehaviorParameterInfo[]>
        {
            ["none"] = new BehaviorParameterInfo[0],
            ["fade"] = new BehaviorParameterInfo[0],
            ["slide"] = new[]
            {
                new BehaviorParameterInfo { Name = "direction", InterfaceType = ParameterUserInterfaceType.Directional, CurrentValue = (int)BehaviorDirectionType.Left }
            },
            ["pop"] = new[]
            {
                new BehaviorParameterInfo { Name = "scale", InterfaceType = ParameterUserInterfaceType.Numeric, UnitType = ParameterUnitType.Percent,
                                            MinValue = 0, MaxValue = 2, CurrentValue = 1 }
            },
            ["reveal"] = new[]
            {
                new BehaviorParameterInfo { Name = "movement", InterfaceType = ParameterUserInterfaceType.Movement, CurrentValue = (int)BehaviorMovementType.Smooth },
                new BehaviorParameterInfo { Name = "rotation", InterfaceType = ParameterUserInterfaceType.Numeric, UnitType = ParameterUnitType.Degrees,
                                            MinValue = -360, MaxValue = 360, CurrentValue = 0 }
            }
        };

        /// <summary>The behaviors of the selected media.</summary>
        public List<EditorBehavior> Behaviors { get; } = new List<EditorBehavior>();

        public void AddBehavior(long id, string modelName, bool allowsPerTextType)
        {
            var behavior = new EditorBehavior { Id = new ObjectId(id), Def = new EffectDef { ModelName = modelName, Category = "categoryBehaviors" },
                                                AllowsPerTextType = allowsPerTextType };
            foreach (var phase in StockStyles)
            {
                behavior.Phases[phase.Key] = new EditorSubBehavior { StyleName = phase.Value };
            }
            Behaviors.Add(behavior);
            ForceUIUpdate();
        }

        /// <summary>The behaviors as the editor reports them to the panel.</summary>
        public List<BehaviorPropertyArgs> GetBehaviorPropertyArgs() => Behaviors.Select(b => new BehaviorPropertyArgs
        {
            BehaviorId = b.Id,
            BehaviorDef = b.Def,
            SubBehaviorPropertiesList = b.Phases.Select(p => new SubBehaviorPropertyArgs
            {
                SubBehaviorType = p.Key,
                SubBehaviorName = p.Value.StyleName,
                IsRevertable = p.Value.StyleName != StockStyles[p.Key],
                SubBehaviorAttributesList = AttributeDefaults.Keys.Select(a => new SubBehaviorAttributeArgs
                {
                    BehaviorAttributeType = a, Value = Attribute(b.Id, p.Key, a), IsRevertable = p.Value.Attributes.ContainsKey(a)
                }).ToList(),
                SubBehaviorParametersList = GetBehaviorParameterInfo(b.Id, p.Key)
            }).ToList()
        }).ToList();

        private EditorBehavior Behavior(ObjectId behaviorId) => Behaviors.First(b => b.Id == behaviorId);

        private EditorSubBehavior Phase(ObjectId behaviorId, SubBehaviorType subBehaviorType) => Behavior(behaviorId).Phases[subBehaviorType];

        private double Attribute(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType) =>
            Phase(behaviorId, subBehaviorType).Attributes.TryGetValue(attributeType, out var value) ? value : AttributeDefaults[attributeType];

        public string GetBehaviorName(ObjectId behaviorId) => Behavior(behaviorId).Def.ModelName;

        public string EffectModelNameFromId(ObjectId behaviorId) => Behavior(behaviorId).Def.ModelName;

        public string GetDefaultSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType) => StockStyles[subBehaviorType];

        public string GetSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType) => Phase(behaviorId, subBehaviorType).StyleName;

        public bool ParentMediaAllowsPerCharacterBehavior(ObjectId behaviorId) => Behavior(behaviorId).AllowsPerTextType;

        public int GetBehaviorIntAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType) =>
            (int)Attribute(behaviorId, subBehaviorType, attributeType);

        public double GetBehaviorDoubleAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType) =>
            Attribute(behaviorId, subBehaviorType, attributeType);

        public List<BehaviorParameterInfo> GetBehaviorParameterInfo(ObjectId behaviorId, SubBehaviorType subBehaviorType)
        {
            var phase = Phase(behaviorId, subBehaviorType);
            return StyleParameters[phase.StyleName].Select(p => new BehaviorParameterInfo
            {
                Name = p.Name, InterfaceType = p.InterfaceType, UnitType = p.UnitType, MinValue = p.MinValue, MaxValue = p.MaxValue,
                CurrentValue = phase.Parameters.TryGetValue(p.Name, out var value) ? value : p.CurrentValue,
                IsRevertable = phase.Parameters.ContainsKey(p.Name)
            }).ToList();
        }

        /// <summary>A new style starts with its default parameters.</summary>
        public void ChangeSubBehavior(ObjectId behaviorId, SubBehaviorType subBehaviorType, string subBehaviorName)
        {
            if (!StyleParameters.ContainsKey(subBehaviorName))
            {
                throw new ArgumentException("Unknown style " + subBehaviorName, nameof(subBehaviorName));
            }
            Change(() =>
            {
                var phase = Phase(behaviorId, subBehaviorType);
                phase.StyleName = subBehaviorName;
                phase.Parameters.Clear();
            });
        }

        public void ChangeBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType, double value,
                                                 PropertySetter propertySetter) =>
            Change(() => Phase(behaviorId, subBehaviorType).Attributes[attributeType] = value, propertySetter);

        public void ChangeBehaviorParameterValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, double value,
                                                 PropertySetter propertySetter) =>
            Change(() => Phase(behaviorId, subBehaviorType).Parameters[parameterName] = value, propertySetter);

        public void RevertBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType,
                                                 PropertySetter propertySetter) =>
            Change(() => Phase(behaviorId, subBehaviorType).Attributes.Remove(attributeType), propertySetter);

        public void RevertBehaviorParameterValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, PropertySetter propertySetter) =>
            Change(() => Phase(behaviorId, subBehaviorType).Parameters.Remove(parameterName), propertySetter);
    }
}
