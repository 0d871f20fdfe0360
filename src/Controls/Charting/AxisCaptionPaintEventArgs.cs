using System;
using System.Drawing;

namespace Ralveto.Controls.Charting
{
    /// <summary>
    /// Event data for drawing an axis caption: the title, its order-of-magnitude suffix, and the
    /// Graphics and Brush to draw them with.
    /// </summary>
    public class AxisCaptionPaintEventArgs : EventArgs
    {
        /// <summary>
        /// Overall Axis Title.
        /// </summary>
        private string title;

        /// <summary>
        /// OrderOfMagnitude of axis Title.
        /// Is printed in the same line of the title but as superscript.
        /// </summary>
        private string orderOfMag = "";

        /// <summary>
        /// Neither the Graphics nor the Brush has a default, so both stay null until the sender
        /// assigns them.
        /// </summary>
        private Graphics gUnit;

        private System.Drawing.Brush brush;

        #region ACCESSORS

        /// <summary>
        /// Overall Axis Title.
        /// </summary>
        public string Caption
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// OrderOfMagnitude of axis Title.
        /// Is printed in the same line of the title but as superscript.
        /// </summary>
        public string OrderOfMagnitude
        {
            get { return orderOfMag; }
            set { orderOfMag = value; }
        }

   

        public Graphics Graphics
        {
            get { return gUnit; }
            set { gUnit = value; }
        }

        public Brush Brush
        {
            get { return brush; }
            set { brush = value; }
        }
        #endregion
    }
}
