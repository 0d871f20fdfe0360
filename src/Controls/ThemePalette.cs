/*
 * Holds one fixed set of theme colours, built once in the private constructor and shared through
 * Singleton. No property has a setter, and each returns its field as it is. The three array
 * properties hand out the same array every time, so a caller that changes an element changes it
 * for all users.
 */
using System.Drawing;

namespace Ralveto.Controls
{
    public class ThemePalette
    {
        /// <summary>
        /// Created on the first read of Singleton and kept from then on.
        /// </summary>
        private static ThemePalette instance;

        private ThemePalette()
        {
            clrBase = Color.FromArgb(64, 64, 64);
            clrLightBorder = Color.FromArgb(255, 70, 70, 70);
            clrDarkBorder = Color.FromArgb(255, 20, 20, 20);
            // A blue at alpha 150, so it is partly see-through.
            clrHighlight = Color.FromArgb(150, 31, 144, 255);

            // White at alpha 70, a faint lightening over whatever lies beneath it.
            clrComplementaryHighlight = Color.FromArgb(70, 255, 255, 255);
            clrHeader = Color.DarkOrange;
            clrText = Color.WhiteSmoke;

            // A single colour with alpha 0, so it is fully transparent.
            clrsSurroundGlow = new Color[] {
                Color.FromArgb(0, 229, 121, 13)
			};

            // Five opaque grey stops that darken from light to near black, then rise slightly at
            // the last stop.
            clrBlend = new Color[] {
				Color.FromArgb(255, 200, 200, 200),
                Color.FromArgb(255, 93, 93, 93),
                Color.FromArgb(255, 45, 45, 45),
                Color.FromArgb(255, 30, 30, 30),
                Color.FromArgb(255, 52, 52, 52) };

			// Five blue stops, each at alpha 100, darkening from the first to the last.
			clrTransluscentBlend = new Color[] {
				Color.FromArgb(100, 192, 204, 226),
				Color.FromArgb(100, 145, 166, 204),
				Color.FromArgb(100, 81, 113, 172),
				Color.FromArgb(100, 70, 99, 151),
				Color.FromArgb(100, 51, 71, 108)};
        }


        public static ThemePalette Singleton
        {
            get
            {
                // The first read creates the palette, and later reads return that same object.
                if (instance == null)
                {
                    instance = new ThemePalette();
                }

                return instance;
            }
        }


        private Color clrBase;
		public Color BaseColor
		{
			get
			{
				return clrBase;
			}
		}

        private Color clrLightBorder;
        public Color LightBorderColor
        {
            get
            {
                return clrLightBorder;
            }
        }

		private Color clrDarkBorder;
		public Color DarkBorderColor
		{
			get
			{
				return clrDarkBorder;
			}
		}

        private Color clrHighlight;
        public Color NormalHightlight
        {
            get
            {
                return clrHighlight;
            }
        }

        private Color clrComplementaryHighlight;
        public Color ComplementaryHighlight
        {
            get
            {
                return clrComplementaryHighlight;
            }
        }

        private Color clrHeader;
        public Color HeaderColor
        {
            get
            {
                return clrHeader;
            }
        }

        private Color clrText;
        public Color TextColor
        {
            get
            {
                return clrText;
            }
        }

		private Color[] clrBlend;
		public Color[] NormalColorBlend
		{
			get
			{
				return clrBlend;
			}
		}

		private Color[] clrTransluscentBlend;
		public Color[] TransluscentColorBlend
		{
			get
			{
				return clrTransluscentBlend;
			}
		}

        private Color[] clrsSurroundGlow;
        public Color[] GlowSurroundColors
        {
            get
            {
                return clrsSurroundGlow;
            }
        }

    }
}
