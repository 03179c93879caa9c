// Stand-in for the maker's WPFCommonFiles cursor parts: the cursor path edit coordinator (WPFCommonFiles.CursorPath),
// the custom cursor events (WPFCommonFiles.Events) and their arguments (WPFCommonFiles.EventArguments).
using System.Windows.Media.Imaging;
using InteropDependencies;
using InteropDependencies.CursorPath;
using Prism.Events;
using WPFCommonFiles.EventArguments;

namespace WPFCommonFiles.CursorPath
{
    public interface ICursorPathEditCoordinator
    {
        bool ShouldCoordinateEditing();
        /// <summary>Starts editing the selected media's cursor path, or finishes it when it is being edited.</summary>
        void CoordinateEditing();
        bool CanEdit();
        void StartEditing();
    }

    /// <summary>Edits the cursor path of the selected media through the editor's cursor path gate; editing needs a path.</summary>
    public class CursorPathEditCoordinator : ICursorPathEditCoordinator
    {
        private readonly IEditorInterop _editorInterop;

        public CursorPathEditCoordinator(IEditorInterop editorInterop)
        {
            _editorInterop = editorInterop;
        }

        private ICursorPathGate Gate => _editorInterop.GetCursorPathGate();

        public bool ShouldCoordinateEditing() => CanEdit();

        public bool CanEdit() => Gate.CanEditCursorPath();

        public void StartEditing()
        {
            if (CanEdit())
            {
                Gate.StartEditingCursorPath();
            }
        }

        public void CoordinateEditing()
        {
            if (Gate.IsAnySelectedMediaInCursorPathEditingMode())
            {
                Gate.StopEditingCursorPath();
            }
            else
            {
                StartEditing();
            }
        }
    }
}

namespace WPFCommonFiles.Events
{
    /// <summary>Starts editing the hotspot of the named custom cursor.</summary>
    public class StartedEditingCustomCursorEvent : PubSubEvent<string>
    {
    }

    public class LeaveEditingCustomCursorEvent : PubSubEvent
    {
    }

    public class DeletedCustomCursorEvent : PubSubEvent<string>
    {
    }

    public class AddedCustomCursorEvent : PubSubEvent<CustomCursorAddedEventArgs>
    {
    }

    public class CursorImageReplaceSelectionChangedEvent : PubSubEvent
    {
    }
}

namespace WPFCommonFiles.EventArguments
{
    public class CustomCursorAddedEventArgs
    {
        public CustomCursorAddedEventArgs(string cursorName, BitmapSource bitmap)
        {
            CursorName = cursorName;
            Bitmap = bitmap;
        }

        public string CursorName { get; }
        public BitmapSource Bitmap { get; }
    }
}
