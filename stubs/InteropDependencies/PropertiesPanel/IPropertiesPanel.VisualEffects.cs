// Stand-in for the host's IPropertiesPanel: the members the visual effects call.
namespace InteropDependencies.PropertiesPanel
{
    public partial interface IPropertiesPanel
    {
        /// <summary>True while the editor is pushing its state into the panel.</summary>
        bool IsUIUpdating();
        void ChangeClipSpeedValue(double clipSpeed);
        bool CanRevertHotspot();
        void ChangeHotspotPauseAtEndValue(bool pauseAtEnd);
        void ChangeHotspotType(HotspotJumpTypes jumpType);
        void ChangeHotspotURL(string url);
        void ChangeHotspotOpenInNewTab(bool openInNewTab);
        void ChangeHotspotGotoMarker(Marker marker);
        void ChangeHotspotGotoTime(long time);
        /// <summary>Sets the hotspot's jump time to the playhead.</summary>
        void HotspotCurrentPosition();
        void TestHotspot();
        void RevertHotSpot();
    }
}
