// Stand-in for Silverlight's WriteableBitmap, which can't be had here: only the members that the
// decoder and the example call. Pixels holds one premultiplied ARGB int a pixel (0xAARRGGBB, a
// transparent pixel is 0), row by row.
namespace System.Windows.Media.Imaging
{
    public class WriteableBitmap
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            this.PixelWidth = pixelWidth;
            this.PixelHeight = pixelHeight;
            this.Pixels = new int[pixelWidth * pixelHeight];
        }

        public int PixelWidth { get; private set; }

        public int PixelHeight { get; private set; }

        public int[] Pixels { get; private set; }
    }
}
