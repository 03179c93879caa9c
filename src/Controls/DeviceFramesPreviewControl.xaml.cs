using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles.Controls;

namespace WPFPropertiesPanel.Controls
{
    /// <summary>
    /// A video preview control, shows an animated preview on mouse hover and a static preview when hover ends.
    /// </summary>
    public partial class DeviceFramesPreviewControl : HoverPreviewControlBase
    {
        /// <summary>
        /// Created once in UpdateControlPreview and reused; it stays null until the deferred load
        /// callback or a video property change runs.
        /// </summary>
        private MediaElement _PreviewVideo;

        /// <summary>
        /// Plain concatenation, so MediaFolder must already end with a separator, e.g. "Media\" and
        /// "a.mp4" give "Media\a.mp4". The result feeds new Uri(string), which throws on a relative
        /// path.
        /// </summary>
        private string ControlPreviewVideoPath
        {
            get
            {
                if (!string.IsNullOrEmpty(MediaFolder) && !string.IsNullOrEmpty(ControlPreviewVideo))
                {
                    return MediaFolder + ControlPreviewVideo;
                }
                // Empty when either part is missing; UpdateControlPreview then leaves the current
                // source unchanged.
                return string.Empty;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DeviceFramesPreviewControl() : base(0)
        {
            InitializeComponent();
            Loaded += OnLoaded;
        }

        /// <summary>
        /// First time the control is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            //At Loaded time, the element hasn't yet been measured and therefore all drawing operations (Pause() in this case)
            // on that element won't happen. We need to invoke the code that does the Pause so that it gets executed 
            // when the element is fully loaded.
            Dispatcher.BeginInvoke(new Action(() =>
                                              {
                                                  // Must run first: it creates _PreviewVideo, which
                                                  // the lines below dereference.
                                                  UpdateControlPreview();

                                                  // Lets a paused MediaElement render a frame, so Play
                                                  // then Pause shows the first frame as a still.
                                                  _PreviewVideo.ScrubbingEnabled = true;

                                                  //Display the first frame as a static preview
                                                  _PreviewVideo.Play();
                                                  _PreviewVideo.Pause();
                                              }));

        }

        /// <inheritdoc/>
        protected override void ShowPreviewVideo()
        {
            // Null when hover starts before the deferred Loaded callback has run.
            if (_PreviewVideo != null)
            {
                // Loops until the hover ends; CleanUpAndHidePreview detaches it again.
                _PreviewVideo.MediaEnded += OnPreviewMediaEnded;
                _PreviewVideo.Play();
            }
        }

        /// <inheritdoc/>
        protected override void CleanUpAndHidePreview()
        {
            // Null when hover ends before the deferred Loaded callback has run.
            if (_PreviewVideo != null)
            {
                _PreviewVideo.MediaEnded -= OnPreviewMediaEnded;
                _PreviewVideo.Stop();
                // Rewinds so the next hover plays from the start.
                _PreviewVideo.Position = TimeSpan.Zero;
            }
        }

        /// <inheritdoc/>
        protected override void SetThumbnailImage()
        {
            //Nothing to do here
        }

        /// <inheritdoc/>
        protected override void OnControlPreviewVideoPropertyChanged()
        {
            UpdateControlPreview();
        }

        private void UpdateControlPreview()
        {
            //It is time to create the UI element only one time
            if (_PreviewVideo == null)
            {
                // Play, Pause and Stop calls are only honored in Manual mode; with another
                // LoadedBehavior, WPF rejects them.
                _PreviewVideo = new MediaElement
                                {
                                    LoadedBehavior = MediaState.Manual,
                                    UnloadedBehavior = MediaState.Stop
                                };
            }

            if (!string.IsNullOrEmpty(ControlPreviewVideoPath))
            {
                _PreviewVideo.Source = new Uri(ControlPreviewVideoPath);
                // Replaces whatever child the Border held.
                PreviewVideoContainer.Child = _PreviewVideo; //The default UI element is already added to the visual tree with XAML.
            }
        }

        private void OnPreviewMediaEnded(object sender, RoutedEventArgs e)
        {
            //if video shouldn't be looped, bail out.
            if (string.IsNullOrEmpty(ControlPreviewVideo))
            {
                return;
            }
            //  Video Loop:  stop and play the video again from beginning to repeat it.
            if (_PreviewVideo != null)
            {
                // Stop rewinds to the start, so the following Play loops the clip.
                _PreviewVideo.Stop();
                _PreviewVideo.Play();
            }
        }
    }
}
