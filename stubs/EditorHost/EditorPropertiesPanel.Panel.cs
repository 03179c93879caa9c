// Plain stand-in of the editor's IPropertiesPanel: the panel's own part (the selection it reports with UpdateUI, and the
// frames of the markers).
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Thumbnail;
using WPFCommonFiles.DataTypes;

namespace EditorHost
{
    public partial class EditorPropertiesPanel
    {
        /// <summary>The editor's timeline selection; UpdateUI carries its state.</summary>
        public EditorSelection Selection { get; set; }
        /// <summary>The picture the editor shows as a marker's frame; null makes no marker thumbnails.</summary>
        public string MarkerFrameFile { get; set; }

        /// <summary>Sends the panel the state of a new selection.</summary>
        public void RaiseSelectionChanged() => RaiseUpdateUI(Selection.CreateUpdateUIEventArgs(true));

        /// <summary>Sends the panel the marker's frame, as the editor does once it has made it.</summary>
        public void LoadMarkerThumbnail(ObjectId markerId) =>
            ParameterThumbnailLoaded?.Invoke(this, new ThumbnailLoadedEventArgs("Marker", MarkerFrameFile, EditorThumbnails.Make(MarkerFrameFile, 160)) { MediaId = markerId });
    }
}
