using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using Jillzhang.GifUtility;
using SkiaSharp;

namespace Silverlight.Samples
{
    public static class GIFDecoder
    {
        // Decodes every frame of the GIF in the stream. Each frame's Image has the size of the GIF's
        // logical screen and holds the whole picture as it stands at that frame. The stream is left open.
        public static GifImage Decode(Stream stream)
        {
            using (SKManagedStream input = new SKManagedStream(stream))
            using (SKCodec codec = SKCodec.Create(input))
            {
                if (codec == null || codec.EncodedFormat != SKEncodedImageFormat.Gif)
                    throw new InvalidDataException("The stream holds no GIF image.");

                SKImageInfo info = new SKImageInfo(codec.Info.Width, codec.Info.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
                SKCodecFrameInfo[] frameInfo = codec.FrameInfo;
                GifImage gif = new GifImage();
                for (int i = 0; i < codec.FrameCount; i++)
                {
                    WriteableBitmap bitmap = new WriteableBitmap(info.Width, info.Height);
                    // The frame is drawn over the finished picture of the frame it requires, if any.
                    int required = frameInfo[i].RequiredFrame;
                    if (required >= 0)
                        Array.Copy(gif.Frames[required].Image.Pixels, bitmap.Pixels, bitmap.Pixels.Length);

                    GCHandle pixels = GCHandle.Alloc(bitmap.Pixels, GCHandleType.Pinned);
                    try
                    {
                        SKCodecResult result = codec.GetPixels(info, pixels.AddrOfPinnedObject(), new SKCodecOptions(i, required));
                        // A GIF cut short in its image data still gives what it holds.
                        if (result != SKCodecResult.Success && result != SKCodecResult.IncompleteInput)
                            throw new InvalidDataException("Frame " + i + " of the GIF can't be decoded: " + result);
                    }
                    finally
                    {
                        pixels.Free();
                    }

                    GifFrame frame = new GifFrame();
                    frame.Image = bitmap;
                    gif.Frames.Add(frame);
                }
                return gif;
            }
        }
    }
}
