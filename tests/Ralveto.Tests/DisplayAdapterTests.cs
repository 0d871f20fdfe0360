/*
 * Drives DisplayAdapter with small two-half test images and reads back what it draws through
 * DrawToBitmap. The tests cover grey and colour pixel conversion, the scroll size at each zoom
 * level, rejection of zoom points outside the image, and fit-to-canvas.
 */
using System;
using System.Drawing;
using Ralveto.Controls;
using Ralveto.Imaging;
using Xunit;

namespace Ralveto.Tests
{
    public class DisplayAdapterTests
    {
        /// <summary>
        /// Left half of the image holds the first value, right half the second.
        /// </summary>
        private static int[,] Halves(int width, int height, int left, int right)
        {
            // For width 20, columns 0 to 9 take the left value and columns 10 to 19 take the right
            // one.
            var pixels = new int[height, width];
            for (int row = 0; row < height; row++)
                for (int col = 0; col < width; col++)
                    pixels[row, col] = col < width / 2 ? left : right;
            return pixels;
        }

        private static Bitmap Render(DisplayAdapter display)
        {
            var bmp = new Bitmap(display.Width, display.Height);
            // DrawToBitmap renders the control without showing it, so the tests can run with no
            // window open.
            display.DrawToBitmap(bmp, new Rectangle(Point.Empty, display.Size));
            return bmp;
        }

        [Fact]
        public void ShowsGreyAndColourImages()
        {
            var display = new DisplayAdapter { Size = new Size(100, 100) };

            // At 10 bits, 0 becomes black and 1023 becomes white, so column 5 should be black and
            // column 15 white.
            display.DrawImage(new RawImage(Halves(20, 20, 0, 1023), 10));
            using (var bmp = Render(display))
            {
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(5, 10).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(15, 10).ToArgb());
            }

            // ColorImage forces alpha to 255, so 0xFF0000 and 0x0000FF compare equal to opaque Red
            // and Blue.
            display.DrawImage(new ColorImage(Halves(20, 20, 0xFF0000, 0x0000FF)));
            using (var bmp = Render(display))
            {
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(5, 10).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(15, 10).ToArgb());
            }

            // After four zoom-ins, the top-left pixel of the view is expected to still fall in the
            // red left half.
            for (int i = 0; i < 4; i++)
                display.ZoomIn();
            using (var bmp = Render(display))
            {
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(3, 3).ToArgb());
            }
        }

        [Fact]
        public void ZoomStepsThroughItsLevelsAndDrawsEachPixelAtTheLargest()
        {
            var display = new DisplayAdapter { Size = new Size(100, 100) };
            display.DrawImage(new RawImage(Halves(60, 40, 1023, 0), 10));
            int dpi;
            using (var g = display.CreateGraphics())
            {
                // The largest zoom draws each image pixel dpi pixels wide, so the expected size is
                // read from the control's own Graphics rather than fixed.
                dpi = (int)g.DpiX;
            }

            display.ZoomIn();
            // The first zoom-in doubles the 60x40 image, giving 120x80.
            Assert.Equal(new Size(120, 80), display.AutoScrollMinSize);
            display.ZoomIn();
            display.ZoomIn();
            display.ZoomIn();
            display.ZoomIn();
            // The fifth zoom-in is expected to land on the largest level, at dpi times the image
            // size.
            Assert.Equal(new Size(60 * dpi, 40 * dpi), display.AutoScrollMinSize);
            using (var bmp = Render(display))
            {
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(3, 3).ToArgb());
            }

            display.ZoomOut();
            // One step back from the largest level is expected to give eight times the image size.
            Assert.Equal(new Size(480, 320), display.AutoScrollMinSize);
            display.ZoomOut();
            display.ZoomOut();
            display.ZoomOut();
            display.ZoomOut();
            // Four more steps out are expected to clear the scroll size completely.
            Assert.Equal(Size.Empty, display.AutoScrollMinSize);
        }

        [Fact]
        public void ZoomOnAPixelOutsideTheImageIsRejected()
        {
            var display = new DisplayAdapter { Size = new Size(100, 100) };
            display.DrawImage(new RawImage(Halves(60, 40, 0, 1023), 10));

            // With width 60, column 60 is one past the last column. Row -1 is just above the first
            // row.
            Assert.Throws<ArgumentException>(() => display.ZoomIn(new Point(60, 0)));
            Assert.Throws<ArgumentException>(() => display.ZoomOut(new Point(0, -1)));
        }

        [Fact]
        public void FitToCanvasDropsTheScrollSizeOfTheZoom()
        {
            var display = new DisplayAdapter { Size = new Size(100, 100) };
            display.DrawImage(new RawImage(Halves(60, 40, 0, 1023), 10));
            display.ZoomIn();
            display.ZoomIn();

            display.FitToCanvas();

            // FitToCanvas is expected to clear the zoom's scroll size straight away, with no
            // zoom-out steps.
            Assert.Equal(Size.Empty, display.AutoScrollMinSize);
        }
    }
}
