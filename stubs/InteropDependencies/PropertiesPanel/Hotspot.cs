// Stand-in for the host's hotspot and marker data.
using System.Collections.Generic;

namespace InteropDependencies.PropertiesPanel
{
    /// <summary>A marker on the timeline.</summary>
    public class Marker
    {
        public string Name { get; set; }
        public long Time { get; set; }
        public WPFCommonFiles.DataTypes.ObjectId Id { get; set; }
        public string Uuid { get; set; }

        public override string ToString() => Name;
    }

    public enum HotspotJumpTypes
    {
        ClickToContinue,
        Marker,
        FrameTime,
        Url
    }

    public class HotspotEventArgs
    {
        public Marker CurrentMarker { get; set; }
        public bool HotspotPauseAtEnd { get; set; }
        public HotspotJumpTypes HotspotJumpType { get; set; }
        public string HotspotJumpURL { get; set; }
        public bool HotspotOpenInNewTab { get; set; }
        /// <summary>In timeline units.</summary>
        public long HotspotJumpTime { get; set; }
    }

    public class MarkersEventArgs
    {
        public List<Marker> Markers { get; set; } = new List<Marker>();
    }
}
