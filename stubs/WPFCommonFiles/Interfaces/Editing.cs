// Stand-in for the maker's editing interfaces (WPFCommonFiles.Interfaces, .ViewModel, .AttachedBehaviors): history grouping, the
// colour picker state and live preview of hovered items.
using InteropDependencies.Project;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>A view model whose controls group their changes through its history freezer.</summary>
    public interface IHistoryFreezerProvider
    {
        IHistoryFreezer HistoryFreezer { get; }
    }
}

namespace WPFCommonFiles.ViewModel
{
    public interface IColorPickerStateViewModel
    {
        bool IsColorPickerOpen { get; set; }
    }

    /// <summary>Whether a colour picker of the panel is open.</summary>
    public class ColorPickerStateViewModel : ViewModelBase, IColorPickerStateViewModel
    {
        private bool _isColorPickerOpen;
        public bool IsColorPickerOpen
        {
            get { return _isColorPickerOpen; }
            set { SetProperty(ref _isColorPickerOpen, value); }
        }
    }
}

namespace WPFCommonFiles.AttachedBehaviors
{
    /// <summary>A view model that applies a hovered list item at once and refreshes its view when the hover ends.</summary>
    public interface ILivePreviewable
    {
        bool IsLivePreviewActive { get; set; }
        void RunLivePreview(object livePreviewItem);
        void SyncLiveProperties();
    }
}

namespace Theming.Colors
{
    /// <summary>Makes the colour palettes of the panel's colour pickers.</summary>
    public interface IThemeColorPaletteFactory
    {
    }

    public class ThemeColorPaletteFactory : IThemeColorPaletteFactory
    {
    }
}
