using System.Drawing;

namespace Ralveto.Imaging
{
    /// <summary>
    /// Image of raw pixel values, read by row and column, with the bit depth that scales them to
    /// grey levels.
    /// </summary>
    public class RawImage
    {
        private readonly int[,] pixels;

        /// <summary>
        /// Takes the pixel values as rows by columns and the number of bits each value uses.
        /// </summary>
        public RawImage(int[,] pixels, int bitsPerPixel)
        {
            this.pixels = pixels;
            BitsPerPixel = bitsPerPixel;
        }

        public int Width {
            get { return pixels.GetLength(1); }
        }

        public int Height {
            get { return pixels.GetLength(0); }
        }

        public int BitsPerPixel { get; private set; }

        /// <summary>
        /// Gets the raw value of the pixel at the given row and column.
        /// </summary>
        public int this[int row, int col] {
            get { return pixels[row, col]; }
        }

        /// <summary>
        /// Builds a bitmap with one pixel for each value.
        /// </summary>
        public Bitmap ConvertToBitmap()
        {
            var bitmap = new Bitmap(Width, Height);

            for (int row = 0; row < Height; row++) {
                for (int col = 0; col < Width; col++) {
                    bitmap.SetPixel(col, row, ToColor(pixels[row, col]));
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Scales the value to 0-255 by the bit depth, as a grey level.
        /// </summary>
        protected virtual Color ToColor(int value)
        {
            int grey = value * 255 / ((1 << BitsPerPixel) - 1);
            return Color.FromArgb(grey, grey, grey);
        }
    }
}
