// Stand-in for the maker's WPFCommonFiles.Helpers.EffectTypeHelper: the effect type of an effect's model name.
using System;
using System.Collections.Generic;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Helpers
{
    public static partial class EffectTypeHelper
    {
        /// <summary>Model names that differ from the name of their effect type.</summary>
        private static readonly Dictionary<string, EffectType> ModelNameTypes = new Dictionary<string, EffectType>
        {
            ["CursorHilight"] = EffectType.CursorHighlight,
            ["DeviceFrameEffect"] = EffectType.DeviceFrame,
            ["Hot Spot"] = EffectType.Hotspot,
            ["WinCompression"] = EffectType.VolumeLeveling
        };

        /// <summary>The effect type of an effect model name; None for an effect that has no type of its own.</summary>
        public static EffectType EffectTypeFromModelName(string modelName)
        {
            if (modelName != null && ModelNameTypes.TryGetValue(modelName, out var effectType))
            {
                return effectType;
            }
            return Enum.TryParse(modelName, out effectType) && Enum.IsDefined(effectType) ? effectType : EffectType.None;
        }
    }
}
