using System.IO;
using System.Text;
using Jillzhang.GifUtility;
using Silverlight.Samples;
using Xunit;

namespace GIFDecoderSample.Tests
{
    public class GIFDecoderTests
    {
        // anim.gif was made with ImageMagick on a 4x3 screen:
        // frame 0, the whole screen red but for a transparent pixel at (3,2), disposal none;
        // frame 1, 2x2 blue at +1+1 with a transparent pixel at its own (1,1), disposal background;
        // frame 2, 1x1 green at +0+0.
        // Rows below: R red, B blue, G green, . transparent.
        [Fact]
        public void Decode_GivesEachFrameAsTheWholePicture()
        {
            GifImage gif;
            using (Stream s = File.OpenRead("anim.gif"))
            {
                gif = GIFDecoder.Decode(s);
            }

            Assert.Equal(3, gif.Frames.Count);
            AssertFrame(gif.Frames[0], "RRRR", "RRRR", "RRR.");
            AssertFrame(gif.Frames[1], "RRRR", "RBBR", "RBR.");
            AssertFrame(gif.Frames[2], "GRRR", "R..R", "R...");
        }

        [Fact]
        public void Decode_ThrowsForAStreamHoldingNoGif()
        {
            using (Stream s = new MemoryStream(Encoding.ASCII.GetBytes("This is plain text, not a GIF.")))
            {
                Assert.Throws<InvalidDataException>(delegate { GIFDecoder.Decode(s); });
            }
        }

        private static void AssertFrame(GifFrame frame, params string[] rows)
        {
            Assert.Equal(rows[0].Length, frame.Image.PixelWidth);
            Assert.Equal(rows.Length, frame.Image.PixelHeight);
            StringBuilder seen = new StringBuilder();
            for (int i = 0; i < frame.Image.Pixels.Length; i++)
            {
                if (i > 0 && i % frame.Image.PixelWidth == 0)
                    seen.Append(',');
                switch ((uint)frame.Image.Pixels[i])
                {
                    case 0xFFFF0000: seen.Append('R'); break;
                    case 0xFF0000FF: seen.Append('B'); break;
                    case 0xFF00FF00: seen.Append('G'); break;
                    case 0: seen.Append('.'); break;
                    default: seen.Append('?'); break;
                }
            }
            Assert.Equal(string.Join(",", rows), seen.ToString());
        }
    }
}
