using System.Drawing;
using System.ComponentModel;
using System;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Ralveto.Controls.Charting
{
    /// <summary>
    /// Represents an axis on a chart that you can draw.
    /// </summary>
    [TypeConverter(typeof(AxisTypeConverter))]
    public class Axis
    {

        #region Fields

        private Color foreClr = Color.Black;
        private string[] negPwrPrefixes = new string[] { "m", "µ", "n", "p", "f", "a", "z", "y" };
        private string[] posPwrPrefixes = new string[] { "k", "M", "G", "T", "P", "E", "Z", "Y" };

        private float xDirCosine;
        private float yDirCosine;

        private float max = 1;
        private float min;
        private int numdivision = 4;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the axis's max scale value.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), DefaultValue(1.0f)]
        public float MaxValue {
            get { return max; }
            set { max = value; }
        }

        /// <summary>
        /// Gets or sets the axis's minimum scale value.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), DefaultValue(0.0f)]
        public float MinValue {
            get { return min; }
            set { min = value; }
        }

        /// <summary>
        /// Gets or sets the number of equal-sized divisions into which the axis is split.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), NotifyParentProperty(true), DefaultValue(4)]
        public int NumberOfDivision {
            get { return numdivision; }
            // Zero becomes 1, so the grid step never divides by zero. Negative values are kept.
            set { numdivision = (value == 0) ? 1 : value; }
        }

        /// <summary>
        /// Gets or sets the colour of the axis, and its associated labels.
        /// </summary>
        [Browsable(true), 
         DefaultValue(typeof(Color), "Black"), 
         EditorBrowsable(EditorBrowsableState.Always), 
         NotifyParentProperty(true)]
        public Color Color {

            get { return foreClr; }

            set { foreClr = value; }

        }

        /// <summary>
        /// Gets the cosine of the angle between the axis and a line parallel to the X-axis.
        /// </summary>
        internal float XDirCosine {
            get { return xDirCosine; }
        }

        /// <summary>
        /// Gets the cosine of the angle between the axis and a line parallel to the Y-axis.
        /// </summary>
        internal float YDirCosine {
            get { return yDirCosine; }
        }

        #endregion

        #region Events

        internal event EventHandler<AxisGridPaintEventArgs> OnGridPainting;

        #endregion

        #region Constructor

        public Axis(float xDirCosine, float yDirCosine)
        {
            this.xDirCosine = xDirCosine;
            this.yDirCosine = yDirCosine;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draws the axis line along the direction cosines, then raises OnGridPainting once per
        /// tick, from min through max inclusive.
        /// </summary>
        internal void Render(Graphics gUnit, PointF origin, float length)
        {
            PointF end = new PointF(origin.X + (xDirCosine * length), origin.Y + (yDirCosine * length));

            using (Brush textBrush = new SolidBrush(foreClr))
            using (Pen pen = new Pen(foreClr)) {
                gUnit.DrawLine(pen, origin, end);

                float grid = (max - min) / numdivision;
                for (int i = 0; i <= numdivision; i++) {
                    // The two end ticks are solid and the inner ones dashed.
                    pen.DashStyle = (i % numdivision == 0) ? DashStyle.Solid : DashStyle.Dash;

                    float pos = i * length / numdivision;
                    float scaleVal = min + (i * grid);
                    // A tick within a thousandth of a step of zero is float rounding residue, so
                    // it is taken as zero before the exponent is read from it.
                    if (Math.Abs(scaleVal) < Math.Abs(grid) / 1000)
                        scaleVal = 0;

                    float powOfTen = Math.Abs(scaleVal);
                    // Rounds the exponent down to a multiple of 3 to pick an SI prefix. Zero uses
                    // exponent 0.
                    int p = (int)Math.Floor(Math.Log10(powOfTen == 0 ? 1 : powOfTen));

                    // Integer division truncates toward zero. For 0.005, log gives -3 and the
                    // result stays -3, giving "5.00m". For 0.05, -2 becomes 0, giving "0.05".
                    p /= 3;
                    p *= 3;

                    // Remove JITTER left below the third decimal of the prefixed value
                    scaleVal = (float)Math.Round(scaleVal / Math.Pow(10, p), 3);

                    // Exponents of -3 or below use the negative prefixes and 3 or above the
                    // positive ones. For 1500, p = 3 gives "1.50k". Zero gets no prefix.
                    var evArgs = new AxisGridPaintEventArgs {
                        Label = String.Format("{0:##0.00#}{1}", scaleVal, (p > -3) ? ((scaleVal == 0) ? "" : ((p < 3) ? "" : posPwrPrefixes[(p / 3) - 1])) : negPwrPrefixes[(-1 * p / 3) - 1]),
                        Position = new PointF(origin.X + pos * xDirCosine, origin.Y + pos * yDirCosine),
                        Graphics = gUnit,
                        Pen = pen,
                        Brush = textBrush,
                    };

                    // Update grid with label and position coordinates
                    if (OnGridPainting != null) {
                        OnGridPainting(this, evArgs);
                    }
                }
            }
        }

        #endregion
    }
}
