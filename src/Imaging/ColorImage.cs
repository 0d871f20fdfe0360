using System.Drawing;

namespace Ralveto.Imaging
{
    /// <summary>
    /// Image whose pixel values are colours as 0xRRGGBB.
    /// </summary>
    public class ColorImage : RawImage
    {
        public ColorImage(int[,] pixels)
            : base(pixels, 24)
        {
        }

        protected override Color ToColor(int value)
        {
            return Color.FromArgb(255, Color.FromArgb(value));
        }
    }
}
