// Stand-in for the host's InteropDependencies.QuickProperties data: the quick properties of the selected media, each
// controlling one or more objects of it (more than one: linked), as the editor hands them to the panel.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using InteropDependencies.Text;
using WPFCommonFiles.DataTypes;

namespace InteropDependencies.QuickProperties
{
    public enum QuickPropertyType
    {
        Text,
        Callout,
        Arrow,
        Visual,
        Audio
    }

    public abstract class BaseQuickProperty
    {
        public string Label { get; set; }
        /// <summary>The objects of the media this quick property controls.</summary>
        public List<ObjectId> LinkedObjectIds { get; set; } = new List<ObjectId>();
        /// <summary>The theme resource each of its values follows, by value tag ("fill", "font-color", ...).</summary>
        public Dictionary<string, string> ThemeMappings { get; set; } = new Dictionary<string, string>();
        public abstract QuickPropertyType QuickPropertyType { get; }

        /// <summary>A copy controlling the given objects.</summary>
        public BaseQuickProperty CloneWith(IEnumerable<ObjectId> linkedObjectIds)
        {
            var clone = (BaseQuickProperty)MemberwiseClone();
            clone.LinkedObjectIds = linkedObjectIds.ToList();
            clone.ThemeMappings = new Dictionary<string, string>(ThemeMappings);
            return clone;
        }
    }

    /// <summary>A media file of the media: an image or video, or an audio clip.</summary>
    public abstract class BaseMediaQuickProperty : BaseQuickProperty
    {
        public string Filepath { get; set; }
        /// <summary>Whether the file is there.</summary>
        public bool Online { get; set; }
    }

    public class QuickPropertiesTextProperty : BaseQuickProperty
    {
        public override QuickPropertyType QuickPropertyType => QuickPropertyType.Text;
        public string Text { get; set; }
        public AdvancedTextProperties AdvancedTextProperties { get; set; } = new AdvancedTextProperties();
    }

    public class QuickPropertiesCalloutProperty : BaseQuickProperty
    {
        public override QuickPropertyType QuickPropertyType => QuickPropertyType.Callout;
        public Color Color { get; set; }
        /// <summary>The shape's callout file.</summary>
        public string Shape { get; set; }
        public Color OutlineColor { get; set; }
        public bool HasFill { get; set; }
        public bool HasOutline { get; set; }
    }

    public class QuickPropertiesArrowProperty : BaseQuickProperty
    {
        public override QuickPropertyType QuickPropertyType => QuickPropertyType.Arrow;
        public Color Color { get; set; }
        public double StrokeWidth { get; set; }
        /// <summary>The stroke style under the editor's name for it.</summary>
        public string Style { get; set; }
    }

    public class QuickPropertiesVisualProperty : BaseMediaQuickProperty
    {
        public override QuickPropertyType QuickPropertyType => QuickPropertyType.Visual;
        /// <summary>The media's size in pixels.</summary>
        public Size Dimensions { get; set; }
    }

    public class QuickPropertiesAudioProperty : BaseMediaQuickProperty
    {
        public override QuickPropertyType QuickPropertyType => QuickPropertyType.Audio;
    }
}
