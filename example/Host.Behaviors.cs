using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Behaviors;
using WPFSharedFiles.Dialogs;

namespace WPFPropertiesPanel.Example
{
    /// <summary>The behaviors: the in, during and out animations of the selected media, and the edit-all-animations tip.</summary>
    public partial class Host
    {
        public BehaviorsViewModel Behaviors { get; private set; }
        public EditAllAnimationsToggle EditAllAnimationsToggle { get; private set; }

        partial void CreateBehaviors()
        {
            var panel = Editor.PropertiesPanel;
            Behaviors = new BehaviorsViewModel(panel, EffectModifier, Editor.HistoryFreezer, Editor.ProjectRates, PropertySetterProvider,
                                               TimelineSelectionState, PresetableEffect);
            EditAllAnimationsToggle = new EditAllAnimationsToggle(Editor.EditAllAnimations, new ReusableDialogDisplayer());

            // The selected clip's behaviors: two media with a behavior of one model (one of them a text that can animate per
            // character, word or line) and a text with another behavior.
            panel.AddBehavior(1, "sliding", true);
            panel.AddBehavior(2, "sliding", false);
            panel.AddBehavior(3, "popUp", true);
        }
    }
}
