using System;
using System.Drawing;

namespace Ralveto.Controls.Charting
{
    /// <summary>
    /// Event Arguments for Drawing Grid.
    /// </summary>
    public class AxisGridPaintEventArgs : EventArgs
    {
        /// <summary>
        /// Label to be printed for grid being drawed.
        /// </summary>
        private string label;

        /// <summary>
        /// Absolute position for grid being drawed.
        /// </summary>
        private PointF position;

        /// <summary>
        /// Graphics, Pen and Brush are shared with the sender. FastPlot's handlers change Pen.Color
        /// and put it back, so a handler that alters the pen should restore it the same way.
        /// </summary>
        private Graphics gUnit;

        private Pen pen;

        private Brush brush;

        #region ACCESSORS

        /// <summary>
        /// Label to be printed for grid being drawed.
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Absolute position for grid being drawed.
        /// </summary>
        public PointF Position
        {
            // Position is in control pixels, not axis values; FastPlot's handlers compare it
            // against the edges of its chart area.
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Graphics instance for grid drawing.
        /// </summary>
        public Graphics Graphics
        {
            get { return gUnit; }
            set { gUnit = value; }
        }


        public Pen Pen
        {
            get { return pen; }
            set { pen = value; }
        }

        public Brush Brush
        {
            get { return brush; }
            set { brush = value; }
        }
        #endregion
    }
}
