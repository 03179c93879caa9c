/*
 * Records, as bindable flags, which kinds of callout the current selection holds, and derives two
 * combined remix flags from them. The four remix flags are set through SetRemixProperty. When a
 * value really changes, that method also raises change notices for RemixCalloutWithTextSelected
 * and RemixCalloutSelected, since those computed properties have no setters to raise them. The
 * other flags use plain SetProperty, because nothing else in this class is computed from them.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    /// <summary>
    /// Which callout kinds the selection holds; the panel sets the flags on each selection update.
    /// </summary>
    public class CalloutSelectionStateViewModel : ViewModelBase, ICalloutSelectionStateViewModel
    {
        private bool _hasRemixTextCallout;
        private bool _hasRemixTextOnlyCallout;
        private bool _hasRemixLineCallout;
        private bool _hasRemixShapeCallout;
        private bool _hasKeystrokeCallout;
        private bool _hasSketchMotionCallout;
        private bool _hasHighlightCallout;
        private bool _hasBlurCallout;
        private bool _hasSpotlightOrPixelateCallout;
        private bool _textOnlyCalloutSelected;
        private bool _calloutSelected;

        public bool HasRemixTextCallout
        {
            get { return _hasRemixTextCallout; }
            set { SetRemixProperty(ref _hasRemixTextCallout, value, "HasRemixTextCallout"); }
        }

        public bool HasRemixTextOnlyCallout
        {
            get { return _hasRemixTextOnlyCallout; }
            set { SetRemixProperty(ref _hasRemixTextOnlyCallout, value, "HasRemixTextOnlyCallout"); }
        }

        public bool HasRemixLineCallout
        {
            get { return _hasRemixLineCallout; }
            set { SetRemixProperty(ref _hasRemixLineCallout, value, "HasRemixLineCallout"); }
        }

        public bool HasRemixShapeCallout
        {
            get { return _hasRemixShapeCallout; }
            set { SetRemixProperty(ref _hasRemixShapeCallout, value, "HasRemixShapeCallout"); }
        }

        public bool HasKeystrokeCallout
        {
            get { return _hasKeystrokeCallout; }
            set { SetProperty(ref _hasKeystrokeCallout, value, "HasKeystrokeCallout"); }
        }

        public bool HasSketchMotionCallout
        {
            get { return _hasSketchMotionCallout; }
            set { SetProperty(ref _hasSketchMotionCallout, value, "HasSketchMotionCallout"); }
        }

        public bool HasHighlightCallout
        {
            get { return _hasHighlightCallout; }
            set { SetProperty(ref _hasHighlightCallout, value, "HasHighlightCallout"); }
        }

        public bool HasBlurCallout
        {
            get { return _hasBlurCallout; }
            set { SetProperty(ref _hasBlurCallout, value, "HasBlurCallout"); }
        }

        public bool HasSpotlightOrPixelateCallout
        {
            get { return _hasSpotlightOrPixelateCallout; }
            set { SetProperty(ref _hasSpotlightOrPixelateCallout, value, "HasSpotlightOrPixelateCallout"); }
        }

        public bool TextOnlyCalloutSelected
        {
            get { return _textOnlyCalloutSelected; }
            set { SetProperty(ref _textOnlyCalloutSelected, value, "TextOnlyCalloutSelected"); }
        }

        public bool CalloutSelected
        {
            get { return _calloutSelected; }
            set { SetProperty(ref _calloutSelected, value, "CalloutSelected"); }
        }

        /// <summary>
        /// True when either remix text flag is set; with only a line or shape remix callout it
        /// stays false.
        /// </summary>
        public bool RemixCalloutWithTextSelected => HasRemixTextCallout || HasRemixTextOnlyCallout;

        /// <summary>
        /// True when any of the four remix flags is set, e.g. only HasRemixShapeCallout true gives
        /// true; all four false gives false.
        /// </summary>
        public bool RemixCalloutSelected => RemixCalloutWithTextSelected || HasRemixLineCallout || HasRemixShapeCallout;

        /// <summary>
        /// The name must match the property's own name, since it is the name sent in the change
        /// notice for that flag.
        /// </summary>
        private void SetRemixProperty(ref bool field, bool value, string name)
        {
            // SetProperty returns false when the new value equals the stored one, so setting a
            // flag to its current value raises no notices at all, derived ones included.
            if (SetProperty(ref field, value, name))
            {
                OnPropertyChanged(nameof(RemixCalloutWithTextSelected));
                OnPropertyChanged(nameof(RemixCalloutSelected));
            }
        }
    }
}
