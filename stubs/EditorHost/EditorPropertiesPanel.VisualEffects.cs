// Plain stand-in of the editor's IPropertiesPanel: the visual effects' part (clip speed and the hotspot).
using System.Collections.Generic;
using InteropDependencies.PropertiesPanel;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        /// <summary>True while the editor pushes its state into the panel; the panel then writes nothing back.</summary>
        public bool UIUpdating { get; set; }

        public bool IsUIUpdating() => UIUpdating;

        /// <summary>Speed of the selected clip; 1 is normal speed.</summary>
        public double ClipSpeed { get; private set; } = 1;

        public void ChangeClipSpeedValue(double clipSpeed) => Change(() => ClipSpeed = clipSpeed);

        /// <summary>The hotspot of the selection, in the form the editor reports it back.</summary>
        public HotspotEventArgs Hotspot { get; } = new HotspotEventArgs();
        /// <summary>Markers on the timeline.</summary>
        public List<Marker> Markers { get; } = new List<Marker>();
        /// <summary>What TestHotspot ran, e.g. "Url http://www.example.com".</summary>
        public List<string> TestedHotspotActions { get; } = new List<string>();

        public bool CanRevertHotspot() =>
            Hotspot.HotspotJumpType != HotspotJumpTypes.ClickToContinue || Hotspot.HotspotPauseAtEnd ||
            !string.IsNullOrEmpty(Hotspot.HotspotJumpURL) || Hotspot.HotspotOpenInNewTab ||
            Hotspot.CurrentMarker != null || Hotspot.HotspotJumpTime != 0;

        public void RevertHotSpot() => Change(() =>
        {
            Hotspot.HotspotJumpType = HotspotJumpTypes.ClickToContinue;
            Hotspot.HotspotPauseAtEnd = false;
            Hotspot.HotspotJumpURL = null;
            Hotspot.HotspotOpenInNewTab = false;
            Hotspot.CurrentMarker = null;
            Hotspot.HotspotJumpTime = 0;
        });

        public void ChangeHotspotType(HotspotJumpTypes jumpType) => Change(() => Hotspot.HotspotJumpType = jumpType);

        public void ChangeHotspotPauseAtEndValue(bool pauseAtEnd) => Change(() => Hotspot.HotspotPauseAtEnd = pauseAtEnd);

        public void ChangeHotspotURL(string url) => Change(() => Hotspot.HotspotJumpURL = url);

        public void ChangeHotspotOpenInNewTab(bool openInNewTab) => Change(() => Hotspot.HotspotOpenInNewTab = openInNewTab);

        /// <summary>A marker or a time the person chooses makes the hotspot jump there.</summary>
        public void ChangeHotspotGotoMarker(Marker marker) => Change(() =>
        {
            Hotspot.CurrentMarker = marker;
            Hotspot.HotspotJumpType = HotspotJumpTypes.Marker;
        });

        public void ChangeHotspotGotoTime(long time) => Change(() =>
        {
            Hotspot.HotspotJumpTime = time;
            Hotspot.HotspotJumpType = HotspotJumpTypes.FrameTime;
        });

        /// <summary>The hotspot jumps to where the editor's playhead stands.</summary>
        public void HotspotCurrentPosition() => ChangeHotspotGotoTime(Selection.Playhead);

        public void TestHotspot()
        {
            switch (Hotspot.HotspotJumpType)
            {
                case HotspotJumpTypes.Url:
                    TestedHotspotActions.Add("Url " + Hotspot.HotspotJumpURL);
                    break;
                case HotspotJumpTypes.Marker:
                    TestedHotspotActions.Add("Marker " + Hotspot.CurrentMarker?.Name);
                    break;
                case HotspotJumpTypes.FrameTime:
                    TestedHotspotActions.Add("Time " + Hotspot.HotspotJumpTime);
                    break;
                default:
                    TestedHotspotActions.Add("Continue");
                    break;
            }
        }
    }
}
