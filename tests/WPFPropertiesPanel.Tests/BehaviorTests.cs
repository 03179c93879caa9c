/*
 * Tests the behaviors part of the properties panel against the Editor wrapped by JoinedPanel. The
 * constructor builds one BehaviorsViewModel over the shared panel, selection state and history
 * freezer, hands it to the joined panel view model and selects a behavior. After that, each panel
 * update rebuilds or refreshes its sections. Tests add behaviors to the panel and make control
 * blocks against a section as the view would. They then read the results back from the panel's
 * attributes, sub-behavior names, undo steps and last property setter. Two tests cover the
 * edit-all-animations toggle and its tip dialog, answered through TipAnswers.
 */
using System.Collections.Generic;
using System.Linq;
using EditorHost;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.SelectionLogic;
using WPFPropertiesPanel.ViewModel;
using WPFPropertiesPanel.ViewModel.Behaviors;
using WPFSharedFiles.Dialogs;
using Block = WPFPropertiesPanel.ViewModel.BehaviorControlBlockViewModel;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>
    /// The behaviors as the example joins them with the editor stand-in: the panel's view model holds the behaviors view
    /// model, and on each UpdateUI it hands the editor's behaviors to the selection state and to the behaviors view model.
    /// The behaviors are selected on the timeline. The blocks are made as the section view makes them.
    /// </summary>
    public class BehaviorTests
    {
        /// <summary>
        /// Ids 1 and 2 are the first two behaviors the tests add; id 3 is used only for a behavior
        /// of a second model.
        /// </summary>
        private static readonly ObjectId First = new ObjectId(1), Second = new ObjectId(2);
        /// <summary>
        /// Supplies the editor, the selection state and the panel view model that the behaviors
        /// view model is attached to.
        /// </summary>
        private readonly JoinedPanel _joined = new JoinedPanel();
        private readonly Editor _editor;
        private readonly TimelineSelectionState _selection;
        private readonly BehaviorsViewModel _behaviors;

        public BehaviorTests()
        {
            _editor = _joined.Editor;
            _selection = _joined.Selection;
            // The behaviors view model shares the history freezer with the editor, so tests can
            // count its undo steps.
            _behaviors = new BehaviorsViewModel(Panel, new EffectModifier(Panel), _editor.HistoryFreezer, _editor.ProjectRates,
                                                new GetPropertySetterProvider(_editor.EditAllAnimations), _selection, new PresetStandIn());
            // Attached before the selection below, so that update already reaches the behaviors
            // view model.
            _joined.Panel.Behaviors = _behaviors;
            _editor.Selection.Select(SelectionKind.Behavior);
        }

        private EditorPropertiesPanel Panel => _editor.PropertiesPanel;

        /// <summary>Two behaviors of one model: one section for both.</summary>
        private BehaviorSectionViewModel AddSlidingSection()
        {
            // Both behaviors share the sliding model, so edits made through this section must
            // reach both ids.
            Panel.AddBehavior(1, "sliding", true);
            Panel.AddBehavior(2, "sliding", false);
            // Single fails unless exactly one section exists, which checks that the two behaviors
            // share it.
            return _behaviors.BehaviorSections.Single();
        }

        private double Attribute(ObjectId id, SubBehaviorType phase, BehaviorAttributeType attribute) =>
            Panel.GetBehaviorDoubleAttributeValue(id, phase, attribute);

        [Fact]
        public void EachBehaviorModelOfTheSelectionGetsOneSectionWithItsCount()
        {
            // Behavior 2 is added after popUp but still joins the sliding section, which stays
            // first with a count of 2; the section names are shown as "Sliding" and "Pop Up".
            Panel.AddBehavior(1, "sliding", true);
            Panel.AddBehavior(3, "popUp", false);
            Panel.AddBehavior(2, "sliding", false);

            Assert.Equal(new[] { "Sliding", "Pop Up" }, _behaviors.BehaviorSections.Select(s => s.PanelName));
            Assert.Equal(new[] { First, Second }, _behaviors.BehaviorSections[0].BehaviorIdList);
            Assert.Equal(2, _behaviors.BehaviorSections[0].PanelTypeSelectedTotal);
            Assert.True(_selection.ShowBehaviorsPanel);
        }

        [Fact]
        public void SectionsAreKeptWhileTheBehaviorsStayAndEachGetsOnlyItsOwnValues()
        {
            Panel.AddBehavior(1, "sliding", false);
            Panel.AddBehavior(3, "popUp", false);
            var sliding = _behaviors.BehaviorSections[0];
            List<BehaviorPropertyArgs> handed = null;
            sliding.UpdatePropertiesEvent += (sender, args) => handed = args.BehaviorPropertyArgsList;

            // A forced update keeps the same section object and hands it only behavior 1's
            // properties, not those of popUp.
            Panel.ForceUIUpdate();
            Assert.Same(sliding, _behaviors.BehaviorSections[0]);
            Assert.Equal(First, handed.Single().BehaviorId);
        }

        [Fact]
        public void RemovingABehaviorRemovesItsSectionAndTheLastOneIsKeptHidden()
        {
            Panel.AddBehavior(1, "sliding", false);
            Panel.AddBehavior(3, "popUp", false);
            var popUp = _behaviors.BehaviorSections[1];

            // Deleting popUp removes its section; deleting the last behavior keeps the sliding
            // section object but hides the behaviors panel.
            popUp.EffectModifier.DeleteEffectCommand.Execute(popUp.BehaviorDef);
            Assert.DoesNotContain(Panel.Behaviors, b => b.Def.ModelName == "popUp");
            var sliding = _behaviors.BehaviorSections.Single();

            sliding.EffectModifier.DeleteEffectCommand.Execute(sliding.BehaviorDef);
            Assert.Empty(Panel.Behaviors);
            Assert.Same(sliding, _behaviors.BehaviorSections.Single());
            Assert.False(_selection.ShowBehaviorsPanel);
        }

        [Fact]
        public void PickingAStyleChangesItForEveryBehaviorOfTheSection()
        {
            var section = AddSlidingSection();
            // A style block on the Out phase; its combo box offers no Mixed entry.
            var style = new Block(SubBehaviorType.Out, BehaviorAttributeType.Style, section, "Style");
            style.PopulateStyleComboBox();
            Assert.DoesNotContain(BehaviorStyleType.Mixed, style.ComboBoxItems);

            // Pop becomes the Out style of both behaviors, behavior 2 gets pop's "scale"
            // parameter, and the whole change is one undo step.
            style.SelectedComboBoxItem = BehaviorStyleType.Pop;
            Assert.Equal(new[] { "pop", "pop" }, section.BehaviorIdList.Select(id => Panel.GetSubBehaviorName(id, SubBehaviorType.Out)));
            Assert.Equal("scale", Panel.GetBehaviorParameterInfo(Second, SubBehaviorType.Out).Single().Name);
            Assert.Single(_editor.HistoryFreezer.UndoSteps);
        }

        [Fact]
        public void MovementSlidersAndParametersReachTheEditorWithTheSetterOfEditAllAnimations()
        {
            var section = AddSlidingSection();
            // Tension 8 reaches behavior 2 as well, written with the regular setter while
            // edit-all-animations is off.
            var tension = new Block(SubBehaviorType.In, BehaviorAttributeType.Tension, section, "Tension", 1, 10, false, false);
            tension.Value = 8;
            Assert.Equal(8, Attribute(Second, SubBehaviorType.In, BehaviorAttributeType.Tension));
            Assert.Equal(PropertySetter.RegularPropertySetter, Panel.LastPropertySetter);

            // With edit-all-animations on, the movement pick uses the simple setter and is stored
            // as the enum's int.
            _editor.EditAllAnimations.EditAllAnimations = true;
            var movement = new Block(SubBehaviorType.In, BehaviorAttributeType.Movement, section, "Movement");
            movement.PopulateMovementComboBox();
            movement.SelectedComboBoxItem = BehaviorMovementType.Bounce;
            Assert.Equal((int)BehaviorMovementType.Bounce, Attribute(First, SubBehaviorType.In, BehaviorAttributeType.Movement));
            Assert.Equal(PropertySetter.SimplePropertySetter, Panel.LastPropertySetter);

            // A percent parameter is shown as a percent and kept by the editor as a fraction.
            Panel.ChangeSubBehavior(First, SubBehaviorType.In, "pop");
            // Behavior 1's In phase is first switched to pop so it has the scale parameter; 150 is
            // stored as 1.5, and the section turns 1.5 back into 150 for the view.
            var scale = new Block(SubBehaviorType.In, "scale", section, "Scale", 0, 200) { ParameterUnitType = ParameterUnitType.Percent };
            scale.Value = 150;
            Assert.Equal(1.5, Panel.GetBehaviorParameterInfo(First, SubBehaviorType.In).Single().CurrentValue);
            Assert.Equal(150, section.ConvertParameterValueForView(1.5, ParameterUnitType.Percent));
        }

        [Fact]
        public void LoopForeverIsItsOwnValueAndClearingItRestoresTheCountShown()
        {
            var section = AddSlidingSection();
            // A plain loop count of 3 is stored and shown as 3.
            var loops = new Block(SubBehaviorType.During, BehaviorAttributeType.Loops, section, "Loops", 0, 10, true);
            loops.Value = 3;
            Assert.Equal(3, section.ConvertAttributeValueForView(3, BehaviorAttributeType.Loops));

            // Ticking loop forever stores -1; with PrevLoopDisplayValue at 3, the view still shows
            // 3 for -1, and unticking writes 3 back to both behaviors.
            loops.IsChecked = true;
            Assert.Equal(-1, Panel.GetBehaviorIntAttributeValue(First, SubBehaviorType.During, BehaviorAttributeType.Loops));
            section.PrevLoopDisplayValue = 3;
            Assert.Equal(3, section.ConvertAttributeValueForView(-1, BehaviorAttributeType.Loops));

            loops.IsChecked = false;
            Assert.Equal(3, Attribute(Second, SubBehaviorType.During, BehaviorAttributeType.Loops));
        }

        [Fact]
        public void TextAnimatesPerWordInTheOrderPickedAndRevertsToWholeElement()
        {
            var section = AddSlidingSection();
            var type = new Block(SubBehaviorType.In, BehaviorAttributeType.Type, section, "Type");
            // This block shows a combo box with a flyout for the character order.
            type.PopulateTypeAndCharacterOrderComboBox();
            Assert.True(type.ShowComboBoxWithFlyoutBlock);

            // Per word and random order reach both behaviors, and reverting the flyout puts back
            // whole element and forward.
            type.SelectedComboBoxItem = BehaviorRenderType.PerWord;
            type.BehaviorCharacterOrderType = BehaviorCharacterOrderType.Random;
            Assert.Equal((int)BehaviorRenderType.PerWord, Attribute(First, SubBehaviorType.In, BehaviorAttributeType.Type));
            Assert.Equal((int)BehaviorCharacterOrderType.Random, Attribute(Second, SubBehaviorType.In, BehaviorAttributeType.CharacterOrder));

            type.RevertComboBoxFlyout();
            Assert.Equal((int)BehaviorRenderType.WholeElement, Attribute(First, SubBehaviorType.In, BehaviorAttributeType.Type));
            Assert.Equal((int)BehaviorCharacterOrderType.Forward, Attribute(First, SubBehaviorType.In, BehaviorAttributeType.CharacterOrder));
        }

        [Fact]
        public void ValuesMergedInByTheViewAndMixedValuesAreNotSent()
        {
            var section = AddSlidingSection();
            var tension = new Block(SubBehaviorType.In, BehaviorAttributeType.Tension, section, "Tension", 1, 10, false, false);
            var style = new Block(SubBehaviorType.In, BehaviorAttributeType.Style, section, "Style");
            // While IsUpdating or IsConstructing is set, block changes are merges from the view
            // and are not sent, and a Mixed style is never sent; so no attribute reaches the
            // panel, the In style stays "fade" and no undo step is made.
            section.IsUpdating = true;
            tension.Value = 7;
            section.IsUpdating = false;
            section.IsConstructing = true;
            style.BehaviorStyleType = BehaviorStyleType.Pop;
            section.IsConstructing = false;
            style.BehaviorStyleType = BehaviorStyleType.Mixed;

            Assert.All(Panel.Behaviors, b => Assert.Empty(b.Phases[SubBehaviorType.In].Attributes));
            Assert.Equal("fade", Panel.GetSubBehaviorName(First, SubBehaviorType.In));
            Assert.Empty(_editor.HistoryFreezer.UndoSteps);
        }

        [Fact]
        public void RevertPutsEveryStyleAndValueBackInOneEditAndRefreshesEachTab()
        {
            var section = AddSlidingSection();
            var tension = new Block(SubBehaviorType.In, BehaviorAttributeType.Tension, section, "Tension", 1, 10, false, false);
            // Only the tension block is in the In tab; with nothing changed, the section is not
            // revertable.
            section.InTabControlBlocks.ReplaceRange(new[] { tension });
            section.UpdateRevertState();
            Assert.False(section.Revertable);

            Panel.ChangeSubBehavior(First, SubBehaviorType.Out, "slide");
            Panel.ChangeSubBehavior(Second, SubBehaviorType.During, "pop");
            tension.Value = 9;
            // Revertable is set on the block directly; UpdateRevertState then makes the section
            // revertable.
            tension.Revertable = true;
            section.UpdateRevertState();
            Assert.True(section.Revertable);

            // Revert raises a refresh for In, During and Out in that order, resets the styles to
            // fade, none and fade and tension to 5, and does it in one undo step, leaving the
            // revert section inactive.
            var refreshed = new List<SubBehaviorType>();
            section.RefreshTabEvent += (sender, args) => refreshed.Add(args.SubBehaviorType);
            var undoSteps = _editor.HistoryFreezer.UndoSteps.Count;
            section.RevertCommand.Execute(null);

            Assert.Equal(new[] { SubBehaviorType.In, SubBehaviorType.During, SubBehaviorType.Out }, refreshed);
            Assert.All(Panel.Behaviors, b => Assert.Equal(new[] { "fade", "none", "fade" }, b.Phases.Values.Select(p => p.StyleName)));
            Assert.Equal(5, Attribute(Second, SubBehaviorType.In, BehaviorAttributeType.Tension));
            Assert.Equal(undoSteps + 1, _editor.HistoryFreezer.UndoSteps.Count);
            Assert.False(_editor.HistoryFreezer.IsEditing);
            Assert.False(section.RevertPanelSectionActive);
        }

        [Fact]
        public void TheTipAsksBeforeAllAnimationsAreEditedUntilItIsTicked()
        {
            // By default the tip is answered no: the first toggle shows it with Yes and No, a
            // check box and no close button, and editing stays off.
            var dialogs = new TipAnswers();
            var toggle = new EditAllAnimationsToggle(_editor.EditAllAnimations, dialogs);
            toggle.EditAllAnimationsToggledCommand.Execute(null);
            Assert.False(_editor.EditAllAnimations.EditAllAnimations);
            var tip = dialogs.Shown.Single();
            Assert.Equal((Resources.IDS_EditAllAnimations_Tip_HeaderText, Resources.IDS_Yes, Resources.IDS_No),
                         (tip.HeaderText, tip.PrimaryButtonText, tip.SecondaryButtonText));
            Assert.True(tip.ShowCheckbox && !tip.ShowWindowCloseButton);

            // Answered yes with the box ticked, editing turns on; the next two toggles show no
            // more tips, so only two are shown and editing ends on again.
            dialogs.Answer = dialogs.Tick = true;
            toggle.EditAllAnimationsToggledCommand.Execute(null);
            Assert.True(_editor.EditAllAnimations.EditAllAnimations);
            toggle.EditAllAnimationsToggledCommand.Execute(null);
            toggle.EditAllAnimationsToggledCommand.Execute(null);
            Assert.True(_editor.EditAllAnimations.EditAllAnimations);
            Assert.Equal(2, dialogs.Shown.Count);
        }

        /// <summary>The panel's edit-all-animations buttons and the behavior header's button run the panel's command.</summary>
        [Fact]
        public void AfterEachClickTheEditAllAnimationsButtonsAreToldThePanelsMode()
        {
            var dialogs = new TipAnswers();
            // The panel's mode and its toggle both use the editor's edit-all-animations state.
            _joined.Panel.EditAllAnimationsViewModel = _editor.EditAllAnimations;
            _joined.Panel.EditAllAnimationsToggle = new EditAllAnimationsToggle(_editor.EditAllAnimations, dialogs);
            var notices = new List<string>();
            _joined.Panel.PropertyChanged += (sender, args) => notices.Add(args.PropertyName);

            // The first click is answered no, so the mode stays off, yet the panel still raises
            // EditAllAnimations; the second, answered yes, turns it on.
            _joined.Panel.EditAllAnimationsToggledCommand.Execute(null);
            Assert.False(_joined.Panel.EditAllAnimations);
            Assert.Contains("EditAllAnimations", notices);
            dialogs.Answer = true;
            _joined.Panel.EditAllAnimationsToggledCommand.Execute(null);
            Assert.True(_joined.Panel.EditAllAnimations);
        }

        /// <summary>The editor hands the counts with each update; the header is told its count also when the ids stay.</summary>
        [Fact]
        public void TheSectionHeaderIsToldItsCountOnEveryUpdate()
        {
            Panel.AddBehavior(1, "sliding", false);
            var section = _behaviors.BehaviorSections.Single();
            var notices = new List<string>();
            section.PropertyChanged += (sender, args) => notices.Add(args.PropertyName);

            // A forced update keeps the same section and still raises PanelTypeSelectedTotal, with
            // the count still 1.
            Panel.ForceUIUpdate();
            Assert.Same(section, _behaviors.BehaviorSections.Single());
            Assert.Contains("PanelTypeSelectedTotal", notices);
            Assert.Equal(1, section.PanelTypeSelectedTotal);
        }

        /// <summary>The tip's dialog: answers as set and ticks the check box when asked to.</summary>
        private class TipAnswers : IReusableDialogDisplayer
        {
            public bool Answer { get; set; }
            public bool Tick { get; set; }
            public List<ReusableDialogViewModel> Shown { get; } = new List<ReusableDialogViewModel>();

            public bool? ShowModal(ReusableDialogViewModel viewModel)
            {
                // Each tip shown is recorded, and its check box is set to Tick before Answer is
                // returned, as a user would tick it before clicking.
                Shown.Add(viewModel);
                viewModel.IsChecked = Tick;
                return Answer;
            }
        }
    }
}
