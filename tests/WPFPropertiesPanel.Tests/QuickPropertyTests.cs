/*
 * Runs the quick property panel against the editor object without WPF. Selecting media makes the
 * editor raise UpdateUI, and the handler wired in the constructor then rebuilds the panel's cards
 * through the resolver and the local audio creator. Card commands write back to the editor, which
 * raises UpdateUI again, so a card's new state is read after that round trip. The quick property
 * editor view model is built fresh from the same editor, creator and linking service. After its
 * primary button, the panel shows the saved order and links.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EditorHost;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.QuickProperties;
using SharedManagedTypes.SupportedFileExtensions;
using Theming.PickerControl;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.QuickProperties;

namespace WPFPropertiesPanel.Tests
{
    /// <summary>
    /// The quick properties that load without WPF (the audio card, the resolver, the quick property editor with its linking
    /// and reordering), as the example joins them with the editor stand-in, which sends UpdateUI after each change. The
    /// creator's methods name WPF colours and sizes, so its audio branch is rebuilt here; the text, shape, arrow and image
    /// cards, the views, the drag behaviors and the dialog window are not loaded here.
    /// </summary>
    public class QuickPropertyTests
    {
        /// <summary>
        /// Shared by the cards, the resolver handler, the linking service and each editor view
        /// model, so a change made through one is seen by the others.
        /// </summary>
        private readonly Editor _editor = new Editor();
        /// <summary>
        /// Answers the cards' file dialog. A test sets FilesToChoose before running a command, and
        /// the cancel test passes an empty array for a dialog closed without a choice.
        /// </summary>
        private readonly FileDialogAnswer _dialog = new FileDialogAnswer();
        private readonly AudioCreator _creator;
        private readonly QuickPropertyLinkingService _linking;
        private readonly Launcher _launcher = new Launcher();
        private readonly QuickPropertiesViewModel _quickProperties;
        /// <summary>
        /// Counts every UpdateUI, including the ones the handler below skips, so a test can compare
        /// it before and after to see that the editor sent none.
        /// </summary>
        private int _updates;

        public QuickPropertyTests()
        {
            // The creator needs this instance to reach the dialog, the editor and Gate. It is
            // therefore made here rather than in a field initializer, and before the linking
            // service that takes it.
            _creator = new AudioCreator(this);
            _linking = new QuickPropertyLinkingService(_creator, Gate);
            _quickProperties = new QuickPropertiesViewModel(new ThemePickerFactory(), _launcher);
            var resolver = new QuickPropertyViewModelResolver(_creator);
            // As the example: on an UpdateUI for a new selection, or after its quick properties changed, the panel shows them.
            var changed = false;
            Gate.Changed += (sender, args) => changed = true;
            _editor.PropertiesPanel.UpdateUI += (sender, args) =>
            {
                _updates++;
                // An update that is neither a new selection nor preceded by Gate.Changed leaves
                // the cards untouched; the flag is cleared only when a rebuild consumes it.
                if (!args.MediaSelectionChanged && !changed)
                {
                    return;
                }
                changed = false;
                // The rebuild runs with UIUpdating set and clears it afterwards, so anything the
                // cards write while being built happens during the panel's own update.
                _editor.PropertiesPanel.UIUpdating = true;
                _quickProperties.MultipleSelected = Gate.MultipleSelected;
                _quickProperties.SectionHeaderTitle = Gate.SelectedMediaName;
                // The existing collection is handed in to be updated, and the replace test shows
                // that the same card object survives this rebuild.
                resolver.BuildQuickPropertyViewModels(_quickProperties.QuickPropertyViewModels, Gate.GetQuickPropertiesForSelectedMedia());
                // With no quick properties for the selection, the content view is hidden.
                _quickProperties.ShouldShowContentView = _quickProperties.QuickPropertyViewModels.Any();
                _editor.PropertiesPanel.UIUpdating = false;
            };
        }

        private EditorQuickProperties Gate => _editor.QuickProperties;

        /// <summary>
        /// Each property is linked to one object whose id matches its label number; for example,
        /// Audio(2, "b.mp3") is "Clip 2" on object 2 with a file that is not online.
        /// </summary>
        private static QuickPropertiesAudioProperty Audio(long id, string path = null, bool online = false) =>
            new QuickPropertiesAudioProperty { Label = "Clip " + id, Filepath = path, Online = online, LinkedObjectIds = { new ObjectId(id) } };

        /// <summary>Selects a media with clips 1 (online), 2 (missing), 3 (none) and more empty ones; the first shown of them are shown.</summary>
        private void SelectClips(int shown, int clips = 3) =>
            Gate.SelectMedia("Intro", new[] { Audio(1, "a.mp3", true), Audio(2, "b.mp3") }.Concat(Enumerable.Range(3, clips - 2).Select(id => Audio(id))), shown);

        /// <summary>
        /// The cast holds because AudioCreator builds only audio cards.
        /// </summary>
        private QuickPropertiesAudioViewModel Card(int index) => (QuickPropertiesAudioViewModel)_quickProperties.QuickPropertyViewModels[index];

        /// <summary>
        /// Reads the file from the editor's object, not from a card, so it checks what a command
        /// wrote to the editor.
        /// </summary>
        private string FileOf(long id) => ((BaseMediaQuickProperty)Gate.Objects[new ObjectId(id)]).Filepath;

        /// <summary>
        /// Each call builds a new editor view model from the current editor state, which is how
        /// tests see what an earlier save kept.
        /// </summary>
        private QuickPropertyEditorViewModel OpenEditor() => new QuickPropertyEditorViewModel(Gate, _creator, _linking, _editor.UrlLauncher);

        /// <summary>
        /// Joins the linked ids with spaces, so a group of objects 1 and 2 reads "1 2".
        /// </summary>
        private static string Ids(IQuickPropertyEditorQuickProperty quickProperty) => string.Join(" ", quickProperty.LinkedObjectIds.Select(id => id.Value));

        [Fact]
        public void ShowsTheQuickPropertiesOfTheSelectedMediaInTheirMediaStates()
        {
            // Four properties with three shown, so the fourth, empty clip gets no card.
            SelectClips(3, clips: 4);
            Assert.Equal(string.Format(Resources.IDS_QuickProperties_SectionHeaderTitle, "Intro"), _quickProperties.SectionHeaderTitle);
            Assert.Contains("Intro", _quickProperties.SectionHeaderTitle);
            Assert.True(_quickProperties.ShouldShowContentView);
            Assert.Equal(new[] { 0, 1, 2 }, _quickProperties.QuickPropertyViewModels.Select(card => card.Index));
            // Clip 1 has a file and is online, clip 2 has a file but is not online, and clip 3 has
            // none; these map to the three media states in order.
            Assert.Equal(new[] { QuickPropertyMediaViewStates.OnlineMedia, QuickPropertyMediaViewStates.MissingMedia, QuickPropertyMediaViewStates.ImportMedia },
                         _quickProperties.QuickPropertyViewModels.Cast<QuickPropertiesAudioViewModel>().Select(card => card.CurrentMediaState));
            Assert.Equal("a.mp3", Card(0).FileNameWithExtension);
        }

        [Fact]
        public void ReplacingOrRemovingAClipChangesItInTheEditorAndTheSameCardShowsIt()
        {
            SelectClips(3);
            // The card is kept so the test can check below that the rebuild after the write reuses
            // it instead of making a new one.
            var card = Card(0);
            _dialog.FilesToChoose = new[] { "media/c.wav" };
            card.ReplaceAudioCommand.Execute(null);
            Assert.Equal("media/c.wav", FileOf(1));
            Assert.Same(card, Card(0));
            Assert.Equal("c.wav", card.FileNameWithExtension);
            // The new file is not marked online, so the card shows it as missing.
            Assert.Equal(QuickPropertyMediaViewStates.MissingMedia, card.CurrentMediaState);
            Assert.Null(_dialog.Filter);

            card.RemoveAudioCommand.Execute(null);
            // Removal clears the editor's path, and the same card drops to the import state.
            Assert.Null(FileOf(1));
            Assert.Equal(QuickPropertyMediaViewStates.ImportMedia, card.CurrentMediaState);
        }

        /// <summary>The editor sends no update for a value it already has: the shape and arrow cards write theirs on every build.</summary>
        [Fact]
        public void ACancelledDialogOrAnUnchangedValueChangesNothingAndSendsNoUpdate()
        {
            SelectClips(3);
            var updates = _updates;
            // The three commands are: no file chosen, then the file clip 2 already has, then a
            // removal on clip 3, which has none; each leaves the editor as it was.
            _dialog.FilesToChoose = new string[0];
            Card(1).ReplaceAudioCommand.Execute(null);
            _dialog.FilesToChoose = new[] { "b.mp3" };
            Card(1).ReplaceAudioCommand.Execute(null);
            Card(2).RemoveAudioCommand.Execute(null);
            Assert.Equal(updates, _updates);
            Assert.Equal("b.mp3", FileOf(2));
        }

        [Fact]
        public void TheEditorOffersTheUnusedPropertiesAndSavesTheShownOnes()
        {
            SelectClips(2);
            // The panel's command only asks the launcher; the editor view model is opened by hand
            // below.
            _quickProperties.LaunchQuickPropertyEditorCommand.Execute(null);
            Assert.Equal(1, _launcher.Launches);
            var editor = OpenEditor();
            Assert.Equal(Resources.IDS_Quick_Property_Editor, editor.HeaderText);
            Assert.Equal(new[] { "Clip 1", "Clip 2" }, editor.VisibleProperties.Select(q => q.Label));
            // Clip 3 is the only unused property, since two of the three are shown, and adding it
            // empties the available list.
            editor.AddPropertyCommand.Execute(Assert.Single(editor.AvailableProperties));
            Assert.False(editor.HasAvailableProperties);
            // The secondary button closes without saving, so the panel still has two cards.
            editor.SecondaryButtonCommand.Execute(null);
            Assert.False(editor.DialogResult);
            Assert.Equal(2, _quickProperties.QuickPropertyViewModels.Count);

            editor = OpenEditor();
            editor.AddPropertyCommand.Execute(editor.AvailableProperties[0]);
            // Saving makes the panel rebuild with clip 3 appended and the indexes renumbered from
            // 0.
            editor.PrimaryButtonCommand.Execute(null);
            Assert.True(editor.DialogResult);
            Assert.Equal(new[] { "Clip 1", "Clip 2", "Clip 3" }, _quickProperties.QuickPropertyViewModels.Select(card => card.Label));
            Assert.Equal(new[] { 0, 1, 2 }, _quickProperties.QuickPropertyViewModels.Select(card => card.Index));

            editor.HelpCommand.Execute(null);
            Assert.Equal(HelpTopics.QUICK_PROPERTIES, Assert.Single(_editor.UrlLauncher.Opened));
        }

        [Fact]
        public void ALinkedPropertyControlsItsObjectsTogetherUntilUnlinked()
        {
            SelectClips(3);
            var editor = OpenEditor();
            // The first entry has nothing above it to link to.
            Assert.Equal(new[] { false, true, true }, editor.VisibleProperties.Select(q => q.CanBeLinkedToQuickPropertyAbove));
            // Linking entry 1 merges it into the entry above, which keeps its own label and gains
            // object 2.
            editor.LinkObjectsCommand.Execute(editor.VisibleProperties[1]);
            Assert.Equal(new[] { "1 2", "3" }, editor.VisibleProperties.Select(Ids));
            Assert.Equal("Clip 1", editor.VisibleProperties[0].Label);
            Assert.Equal(new[] { false, true }, editor.VisibleProperties.Select(q => q.CanBeLinkedToQuickPropertyAbove));
            editor.PrimaryButtonCommand.Execute(null);

            _dialog.FilesToChoose = new[] { "d.mp3" };
            // After saving, the one card for the group writes the new file to both linked objects
            // and leaves object 3 alone.
            Card(0).ReplaceAudioCommand.Execute(null);
            Assert.Equal(new[] { "d.mp3", "d.mp3", null }, new[] { FileOf(1), FileOf(2), FileOf(3) });

            editor = OpenEditor();
            // Unlinking the group splits it back into one entry per object, in the same order.
            editor.UnlinkObjectsCommand.Execute(editor.VisibleProperties[0]);
            Assert.Equal(new[] { "1", "2", "3" }, editor.VisibleProperties.Select(Ids));
        }

        [Fact]
        public void RemovingALinkedPropertyOffersEachOfItsObjectsAgain()
        {
            SelectClips(2);
            var editor = OpenEditor();
            editor.LinkObjectsCommand.Execute(editor.VisibleProperties[1]);
            // Removing the linked group returns objects 1 and 2 to the available list as separate
            // entries, placed after clip 3, which was already unused.
            editor.RemovePropertyCommand.Execute(editor.VisibleProperties[0]);
            Assert.Equal(new[] { "3", "1", "2" }, editor.AvailableProperties.Select(Ids));
            Assert.False(editor.HasVisibleProperties);
        }

        [Fact]
        public void OnlyAPropertyBelowOneOfTheSameKindCanBeLinkedAndTheFirstCannot()
        {
            SelectClips(3);
            // The list is built directly from the creator so that a visual entry can be inserted;
            // linkability is then set by the linking service alone.
            var list = _creator.CreateEditorViewModels(Gate.GetQuickPropertiesForSelectedMedia().ToList()).ToObservableCollection();
            // Logo goes at index 2, between clip 2 and clip 3, so neither it nor clip 3 follows an
            // entry of its own type.
            list.Insert(2, new QuickPropertyEditorVisualMediaViewModel(_editor.PropertiesPanel, "Logo", new ObservableCollection<ObjectId> { new ObjectId(9) },
                                                                       QuickPropertyType.Visual, "logo.png", null));
            _linking.EvaluateLinkability(list);
            // Only clip 2 can be linked: clip 1 is first, Logo follows audio, and clip 3 follows
            // Logo.
            Assert.Equal(new[] { false, true, false, false }, list.Select(q => q.CanBeLinkedToQuickPropertyAbove));
        }

        [Fact]
        public void UnlinkingSplitsAGroupInPlaceAndLeavesASingleObjectAlone()
        {
            SelectClips(4, clips: 4);
            var list = _creator.CreateEditorViewModels(Gate.GetQuickPropertiesForSelectedMedia().ToList()).ToObservableCollection();
            _linking.LinkObjects(list, list[2]);
            Assert.Equal(new[] { "1", "2 3", "4" }, list.Select(Ids));
            var single = list[0];
            // Unlinking an entry with one object changes nothing, down to keeping the same object
            // at index 0.
            _linking.UnlinkObjects(list, single);
            Assert.Same(single, list[0]);
            // The group splits where it stands, so 2 and 3 stay between 1 and 4.
            _linking.UnlinkObjects(list, list[1]);
            Assert.Equal(new[] { "1", "2", "3", "4" }, list.Select(Ids));
        }

        [Fact]
        public void DraggingOntoEitherEndMovesThePropertyThereAndTheSavedOrderIsShown()
        {
            SelectClips(3);
            var editor = OpenEditor();
            var items = editor.VisibleProperties;
            var (first, middle, last) = (items[0], items[1], items[2]);
            // Going by the results, the entry passed third is moved to the index of the entry
            // passed second; here last moves to the top.
            var up = new QuickPropertyReorderLogic(items, first, last);
            Assert.True(up.IsValidDrag());
            up.SetDropHighlightZone();
            // The moved entry comes from below, so the target lights its upper zone.
            Assert.True(first.ShouldHighlightUpperDropZone);
            Assert.False(first.ShouldHighlightLowerDropZone);
            up.MoveDropTarget();
            Assert.Equal(new[] { last, first, middle }, items);
            Assert.False(first.ShouldHighlightUpperDropZone);

            // Middle now sits last and last sits first, so last moves down onto middle's index and
            // middle lights its lower zone.
            var down = new QuickPropertyReorderLogic(items, middle, last);
            down.SetDropHighlightZone();
            Assert.True(middle.ShouldHighlightLowerDropZone);
            down.MoveDropTarget();
            Assert.Equal(new[] { first, middle, last }, items);
            Assert.False(middle.ShouldHighlightLowerDropZone);

            // Moves middle onto first's index, giving the order clip 2, clip 1, clip 3 that the
            // save then shows.
            new QuickPropertyReorderLogic(items, first, middle).MoveDropTarget();
            editor.PrimaryButtonCommand.Execute(null);
            Assert.Equal(new[] { "Clip 2", "Clip 1", "Clip 3" }, _quickProperties.QuickPropertyViewModels.Select(card => card.Label));
        }

        [Fact]
        public void ADropOnItselfOrOnAnEntryOfTheOtherListIsNoDrag()
        {
            SelectClips(2);
            var editor = OpenEditor();
            var items = editor.VisibleProperties;
            // An entry dropped on itself is no drag, and neither is a drop whose target comes from
            // the available list rather than the visible one.
            Assert.False(new QuickPropertyReorderLogic(items, items[0], items[0]).IsValidDrag());
            Assert.False(new QuickPropertyReorderLogic(items, editor.AvailableProperties[0], items[0]).IsValidDrag());
        }

        private class Launcher : IQuickPropertyEditorLauncher
        {
            public int Launches { get; private set; }

            public void Launch() => Launches++;
        }

        /// <summary>The creator's audio branch, with the example's services.</summary>
        private class AudioCreator(QuickPropertyTests tests) : IQuickPropertyViewModelCreator
        {
            /// <summary>
            /// Builds one audio card per property, with the index taken from its position; any
            /// other kind of property fails the cast.
            /// </summary>
            public IEnumerable<BaseQuickPropertyViewModel> CreatePropertiesPanelViewModels(IEnumerable<BaseQuickProperty> quickProperties) =>
                quickProperties.Cast<QuickPropertiesAudioProperty>().Select((audio, index) => new QuickPropertiesAudioViewModel(
                    tests._dialog, tests.Gate, new SupportedFileExtensionChecker(), new SupportedFileExtensionFilterBuilder(), index, audio.Label,
                    audio.Filepath, audio.Online, tests._editor.Analytics)).ToList();

            public IEnumerable<IQuickPropertyEditorQuickProperty> CreateEditorViewModels(IList<BaseQuickProperty> quickProperties) =>
                quickProperties.Select(quickProperty => CreateEditorViewModel(quickProperty, quickProperty.LinkedObjectIds)).ToList();

            /// <summary>
            /// Uses the ids passed in rather than the property's own, so an entry can be made for a
            /// merged set of objects.
            /// </summary>
            public IQuickPropertyEditorQuickProperty CreateEditorViewModel(BaseQuickProperty quickProperty, IEnumerable<ObjectId> linkedObjectIds) =>
                new QuickPropertyEditorAudioMediaViewModel(quickProperty.Label, linkedObjectIds.ToObservableCollection(), QuickPropertyType.Audio,
                                                           ((QuickPropertiesAudioProperty)quickProperty).Filepath);
        }
    }
}
