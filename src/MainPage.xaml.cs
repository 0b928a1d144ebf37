/*
 * Lets the user pick a GIF file, decodes it with GIFDecoder, and lists every frame in the imgs
 * panel. Select_Click fills _gif. Animate_Click copies its frames into _bitmaps and starts the
 * timer, and each tick shows the next bitmap in the animated panel. The timer is created only in
 * Page_Loaded, and Animate_Click reads it without a null check, so it relies on the page having
 * loaded first. The slider sets the tick interval in milliseconds.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;

using Silverlight.Samples;

namespace GIFDecoderSample
{
    public partial class MainPage : UserControl
    {
        private Image _image;
        /// <summary>
        /// The decoded GIF from the last file chosen, read by both the animation toggle and the
        /// tick handler.
        /// </summary>
        private Jillzhang.GifUtility.GifImage _gif = null;
        private DispatcherTimer _dt = null;
        /// <summary>
        /// Index into _bitmaps of the frame being shown; it wraps back to zero after the last
        /// frame.
        /// </summary>
        private int _idx = 0;
        private WriteableBitmap[] _bitmaps = null;

        public MainPage()
        {
            InitializeComponent();
        }
          
        private void Select_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "Image Files|*.gif";

            // A null dialog result counts as a cancel, the same as false.
            if (!d.ShowDialog().GetValueOrDefault())
                return;

            // The stream is closed in the finally block, so it is closed even if decoding throws.
            Stream s = d.File.OpenRead();
            try
            {
                // reset animation speed to 100 ms...
                slider.Value = 100;
                // decode the GIF...
                _gif = GIFDecoder.Decode(s);
                // Render all the frames in the StackPanel using the Image Control...
                imgs.Children.Clear();
                // The old animation is cleared and the timer stopped, so ticks do not keep showing
                // frames of the previous GIF.
                animated.Children.Clear();
                if (_dt != null)
                    _dt.Stop();
                for(int i=0; i < _gif.Frames.Count; i++)
                {
                    Image frame = new Image();
                    // Stretch.None shows each frame at its own pixel size, stacked from the top.
                    frame.Stretch = System.Windows.Media.Stretch.None;
                    frame.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    frame.Source = _gif.Frames[i].Image;
                    imgs.Children.Add(frame);
                }
                // if we have more than one frame, turn on the animation button and slider...
                if (_gif.Frames.Count > 1)
                {
                    // Animation is offered only when there are at least two frames, because a
                    // single frame has nothing to cycle through.
                    anim.IsEnabled = true;
                    slider.IsEnabled = true;
                }
                else
                {
                    anim.IsEnabled = false;
                    slider.IsEnabled = false;
                }
            }
            finally
            {
                s.Close();
            }
        }

        private void Animate_Click(object sender, RoutedEventArgs e)
        {
            // The button toggles: a running timer is stopped, and otherwise the animation restarts
            // from frame 0.
            if (_dt.IsEnabled == true)
            {
                _dt.Stop();
            }
            else
            {
                animated.Children.Clear();
                _image = new Image();
                _image.Stretch = System.Windows.Media.Stretch.None;
                _image.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                _image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                _idx = 0;
                _bitmaps = new WriteableBitmap[_gif.Frames.Count];
                for (int i = 0; i < _gif.Frames.Count; i++)
                {
                    _bitmaps[i] = _gif.Frames[i].Image;
                }
                _image.Source = _bitmaps[_idx];
                animated.Children.Add(_image); 
                _dt.Start();
            }

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            _dt = new DispatcherTimer();
            // The slider value is truncated to whole milliseconds, e.g. 100 gives a 100 ms tick.
            _dt.Interval = new TimeSpan(0,0,0,0, (int)slider.Value);
            _dt.Tick += new EventHandler(AnimateGifHandler);
        }

        private void AnimateGifHandler(object sender, EventArgs e)
        {
            ++_idx;
            // With 3 frames, the index runs 0, 1, 2, then wraps to 0.
            if (_idx >= _gif.Frames.Count)
                _idx = 0;
            _image.Source = _bitmaps[_idx];            
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider can fire before Page_Loaded has created the timer, so a null timer is
            // skipped. Otherwise the new interval also applies to a running timer.
            if (_dt != null)
                _dt.Interval = new TimeSpan(0, 0, 0, 0, (int)(sender as Slider).Value); 
        }

    }
}
