// Stand-in for the maker's WPFCommonFiles.Controls.HoverPreviewControlBase: a control that shows a preview video
// while the mouse rests on it. The derived control does the showing; this base starts and ends it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace WPFCommonFiles.Controls
{
    public class HoverPreviewControlBase : UserControl
    {
        public static readonly DependencyProperty MediaFolderProperty = DependencyProperty.Register(
            nameof(MediaFolder), typeof(string), typeof(HoverPreviewControlBase), new PropertyMetadata(null, OnPreviewPropertyChanged));

        public static readonly DependencyProperty ControlPreviewVideoProperty = DependencyProperty.Register(
            nameof(ControlPreviewVideo), typeof(string), typeof(HoverPreviewControlBase), new PropertyMetadata(null, OnPreviewPropertyChanged));

        private readonly DispatcherTimer _hoverTimer;

        /// <param name="hoverDelay">Milliseconds the mouse must rest on the control before the preview starts.</param>
        protected HoverPreviewControlBase(int hoverDelay)
        {
            _hoverTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(hoverDelay) };
            _hoverTimer.Tick += (s, e) =>
            {
                _hoverTimer.Stop();
                ShowPreviewVideo();
            };
            Loaded += (s, e) => SetThumbnailImage();
        }

        /// <summary>Folder of the preview video, ending with a separator.</summary>
        public string MediaFolder
        {
            get => (string)GetValue(MediaFolderProperty);
            set => SetValue(MediaFolderProperty, value);
        }

        /// <summary>File name of the preview video in MediaFolder.</summary>
        public string ControlPreviewVideo
        {
            get => (string)GetValue(ControlPreviewVideoProperty);
            set => SetValue(ControlPreviewVideoProperty, value);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (_hoverTimer.Interval == TimeSpan.Zero)
            {
                ShowPreviewVideo();
            }
            else
            {
                _hoverTimer.Start();
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            _hoverTimer.Stop();
            CleanUpAndHidePreview();
        }

        protected virtual void ShowPreviewVideo()
        {
        }

        protected virtual void CleanUpAndHidePreview()
        {
        }

        protected virtual void SetThumbnailImage()
        {
        }

        protected virtual void OnControlPreviewVideoPropertyChanged()
        {
        }

        private static void OnPreviewPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((HoverPreviewControlBase)d).OnControlPreviewVideoPropertyChanged();
    }
}
