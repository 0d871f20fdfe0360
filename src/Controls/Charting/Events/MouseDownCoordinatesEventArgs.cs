/*
 * Carries a mouse press in chart data units: the WinForms button and click count plus X and Y
 * values. All four are set once in the constructor and are read-only afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralveto.Controls.Charting.Events
{
    public delegate void MouseDownCoordinatesEventHandler(object source, MouseDownCoordinatesEventArgs e);

    public class MouseDownCoordinatesEventArgs : EventArgs
    {
        public MouseDownCoordinatesEventArgs(MouseButtons button, int clicks, float x, float y)
        {
            Button = button;
            Clicks = clicks;
            X = x;
            Y = y;
        }

        public MouseButtons Button
        {
            get;
            private set;
        }
        public int Clicks { get; private set; }
        public float X { get; private set; }
        public float Y { get; private set; }

        /// <summary>
        /// Builds a new PointF from X and Y on each read.
        /// </summary>
        public PointF Location => new PointF(X, Y);
    }
}
