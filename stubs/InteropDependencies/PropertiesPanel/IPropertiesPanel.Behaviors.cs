// Stand-in for the host's IPropertiesPanel: the members the behaviors call.
using System.Collections.Generic;
using InteropDependencies.Effects;
using WPFCommonFiles.DataTypes;

namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        string GetBehaviorName(ObjectId behaviorId);
        string EffectModelNameFromId(ObjectId behaviorId);
        /// <summary>The style a phase of the behavior has when it is added; empty when the phase has none.</summary>
        string GetDefaultSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType);
        string GetSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType);
        /// <summary>Gives the phase another style, which starts with that style's default parameters.</summary>
        void ChangeSubBehavior(ObjectId behaviorId, SubBehaviorType subBehaviorType, string subBehaviorName);
        /// <summary>Whether the behavior's media is text that can animate per character, word or line.</summary>
        bool ParentMediaAllowsPerCharacterBehavior(ObjectId behaviorId);
        List<BehaviorParameterInfo> GetBehaviorParameterInfo(ObjectId behaviorId, SubBehaviorType subBehaviorType);
        int GetBehaviorIntAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType);
        double GetBehaviorDoubleAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType);
        void ChangeBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType, double value,
                                          PropertySetter propertySetter);
        void ChangeBehaviorParameterValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, double value,
                                          PropertySetter propertySetter);
        void RevertBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType attributeType,
                                          PropertySetter propertySetter);
        void RevertBehaviorParameterValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, PropertySetter propertySetter);
    }
}
