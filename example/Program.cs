using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using Jillzhang.GifUtility;
using Silverlight.Samples;
using SkiaSharp;

namespace GIFDecoderSample.Example
{
    // Does the host's part for "Select GIF...": Silverlight can't be had here, so each frame is
    // written beside the file as FILE.0.png, FILE.1.png, ... where the page would show it.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // The file is opened and decoded as Select_Click does.
            Stream s = File.OpenRead(args[0]);
            GifImage gif;
            try
            {
                gif = GIFDecoder.Decode(s);
            }
            finally
            {
                s.Close();
            }
            for (int i = 0; i < gif.Frames.Count; i++)
            {
                WriteableBitmap image = gif.Frames[i].Image;
                SKImageInfo info = new SKImageInfo(image.PixelWidth, image.PixelHeight, SKColorType.Bgra8888, SKAlphaType.Premul);
                string path = Path.ChangeExtension(args[0], i + ".png");
                using (SKBitmap bitmap = new SKBitmap(info))
                {
                    Marshal.Copy(image.Pixels, 0, bitmap.GetPixels(), image.Pixels.Length);
                    using (SKData png = bitmap.Encode(SKEncodedImageFormat.Png, 100))
                    using (Stream file = File.Create(path))
                    {
                        png.SaveTo(file);
                    }
                }
                Console.WriteLine(path);
            }
        }
    }
}
