/*
 * Keeps four observable flags that gate the Annotation, Text, Behaviors and Cursor tabs. Each
 * setter stores its value through SetProperty from ViewModelBase.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
    public class AvailableTabsState : ViewModelBase
    {
        private bool _showAnnotationTab;
        public bool ShowAnnotationTab
        {
            get => _showAnnotationTab;
            set => SetProperty(ref _showAnnotationTab, value);
        }

        /// <summary>
        /// SelectedTabManager.GetCurrentTab keeps a manual Cursor pick only while this flag is
        /// true.
        /// </summary>
        private bool _showBasicCursorProperties;
        public bool ShowBasicCursorProperties
        {
            get => _showBasicCursorProperties;
            set => SetProperty(ref _showBasicCursorProperties, value);
        }

        private bool _showBehaviorsTab;
        public bool ShowBehaviorsTab
        {
            get => _showBehaviorsTab;
            set => SetProperty(ref _showBehaviorsTab, value);
        }

        private bool _showTextTab;
        public bool ShowTextTab
        {
            get => _showTextTab;
            set => SetProperty(ref _showTextTab, value);
        }
    }
}
