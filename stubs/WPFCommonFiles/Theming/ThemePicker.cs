// Stand-in for the maker's Theming.PickerControl: the theme picker of the callout sections. The plain views of the panel
// show no theme picker, so it has nothing to show.
namespace Theming.PickerControl
{
    public interface IThemePickerViewModel
    {
    }

    public interface IThemePickerFactory
    {
        IThemePickerViewModel CreateCalloutThemePicker();
        IThemePickerViewModel CreateQuickPropertiesThemePicker();
    }

    public class ThemePickerViewModel : IThemePickerViewModel
    {
    }

    public class ThemePickerFactory : IThemePickerFactory
    {
        public IThemePickerViewModel CreateCalloutThemePicker() => new ThemePickerViewModel();
        public IThemePickerViewModel CreateQuickPropertiesThemePicker() => new ThemePickerViewModel();
    }
}
