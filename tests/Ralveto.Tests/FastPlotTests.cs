/*
 * Tests FastPlot on a fixed four-point curve drawn at 700x500. The checks cover the axis ranges
 * taken from the data, conversion from pixel column to data point, argument checks on ranges, and
 * the mean and variance overlay. The mouse readout is tested by raising the plot's protected mouse
 * handlers and comparing renders before and after.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralveto.Controls.Charting;
using Ralveto.Controls.Charting.Events;
using Xunit;

namespace Ralveto.Tests
{
    public class FastPlotTests
    {
        /// <summary>
        /// The last step, from 3 to 5, is steeper than the others, so every point has a distinct y.
        /// </summary>
        private static readonly PointF[] Data = { new PointF(10, 1), new PointF(20, 2), new PointF(30, 3), new PointF(40, 5) };

        private static FastPlot PlotOfData()
        {
            var plot = new FastPlot { Size = new Size(700, 500) };
            plot.DrawCurve(Data);
            // The plot is rendered once and the bitmap thrown away, so each test starts from a
            // plot already drawn at this size.
            plot.RenderToBitmap().Dispose();
            return plot;
        }

        private static int PixelOf(FastPlot plot, float x)
        {
            // Scans the columns from the left and returns the first whose x equals the value
            // exactly. First throws if no column matches.
            return Enumerable.Range(0, plot.Width).First(i => plot.GetValueForXPosition(i).Item1 == x);
        }

        [Fact]
        public void DrawCurveTakesTheRangeFromTheDataAndPlotsItsPoints()
        {
            var plot = PlotOfData();

            // With no explicit range, both axes take their limits from the data: x from 10 to 40
            // and y from 1 to 5.
            Assert.Equal(new[] { 10f, 40f, 1f, 5f }, new[] { plot.XAxis.MinValue, plot.XAxis.MaxValue, plot.YAxis.MinValue, plot.YAxis.MaxValue });
            Assert.Equal(Tuple.Create(40f, 5f), plot.GetValueForXPosition(PixelOf(plot, 40)));
            Assert.Equal(Tuple.Create(20f, 2f), plot.GetValueForXPosition(PixelOf(plot, 20)));
        }

        [Fact]
        public void DrawCurveRejectsAMinimumAboveTheMaximum()
        {
            var plot = new FastPlot { Size = new Size(700, 500) };

            // Judged by these values, the arguments are x minimum, x maximum, y minimum, y
            // maximum. The first call swaps the x limits and the second swaps the y limits.
            Assert.Throws<ArgumentException>(() => plot.DrawCurve(Data, 40, 10, 1, 5));
            Assert.Throws<ArgumentException>(() => plot.DrawCurve(Data, 10, 40, 5, 1));
        }

        [Fact]
        public void MeanAndVarianceAreDrawnWhenShown()
        {
            var plot = PlotOfData();
            using (var hidden = plot.RenderToBitmap())
            {
                plot.ShowMean = true;
                plot.ShowVariance = true;
                using (var shown = plot.RenderToBitmap())
                {
                    // Turning on ShowMean and ShowVariance must change at least one pixel of the
                    // render.
                    Assert.True(ControlEvents.Differ(hidden, shown));
                }
            }
        }

        [Fact]
        public void MouseReadoutFollowsThePointerAndIsReportedOnClick()
        {
            var plot = PlotOfData();
            plot.ShowMouseXYPosition = true;
            MouseDownCoordinatesEventArgs clicked = null;
            plot.MouseDownCoordinates += (s, e) => clicked = e;
            int x = PixelOf(plot, 30);

            using (var before = plot.RenderToBitmap())
            {
                // The pointer is at row 200, yet the click below reports y = 3, the data value at
                // x = 30.
                ControlEvents.Raise(plot, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, 200, 0));
                using (var after = plot.RenderToBitmap())
                {
                    Assert.True(ControlEvents.Differ(before, after));
                }
            }
            ControlEvents.Raise(plot, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 200, 0));

            Assert.Equal(new PointF(30, 3), clicked.Location);
        }

        [Fact]
        public void NoReadoutIsDrawnWhileItIsOff()
        {
            var plot = PlotOfData();

            using (var before = plot.RenderToBitmap())
            {
                ControlEvents.Raise(plot, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 300, 200, 0));
                using (var after = plot.RenderToBitmap())
                {
                    // With the readout off, a mouse move must leave the render unchanged.
                    Assert.False(ControlEvents.Differ(before, after));
                }
            }

            plot.ShowMouseXYPosition = true;
            // Switching the readout on after that move must still render without throwing.
            plot.RenderToBitmap().Dispose();
        }

        [Fact]
        public void AClickBeforeAnyReadoutReportsZero()
        {
            var plot = PlotOfData();
            MouseDownCoordinatesEventArgs clicked = null;
            plot.MouseDownCoordinates += (s, e) => clicked = e;

            ControlEvents.Raise(plot, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, 200, 0));

            // A click with no readout shown before it is expected to report PointF.Empty, not the
            // clicked position.
            Assert.Equal(PointF.Empty, clicked.Location);
        }

        [Fact]
        public void TheFirstPointReadsAsItself()
        {
            // Pixel column 71 is expected to read as the first data point, (10, 1).
            Assert.Equal(Tuple.Create(10f, 1f), PlotOfData().GetValueForXPosition(71));
        }
    }
}
