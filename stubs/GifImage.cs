// Stand-in for the GIF library's image and frame types, which no registry serves: only the members
// that the page and the decoder use.
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Jillzhang.GifUtility
{
    public class GifImage
    {
        public GifImage()
        {
            this.Frames = new List<GifFrame>();
        }

        public List<GifFrame> Frames { get; private set; }
    }

    public class GifFrame
    {
        public WriteableBitmap Image { get; set; }
    }
}
