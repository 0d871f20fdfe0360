/*
 * Builds one window that shows three controls side by side, each fed made-up data so they can be
 * seen working together. A 40-point curve goes to the plot. A 10-bit horizontal gradient goes to
 * the image display. A five-step list goes to the progress panel, which is then driven part way
 * through its steps. The data must be given before Application.Run, which blocks until the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralveto.Controls;
using Ralveto.Controls.Charting;
using Ralveto.Imaging;

namespace Demo
{
    /// <summary>
    /// Opens one window with a FastPlot, a DisplayAdapter and a StepsAndProgressPanel on made-up data.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var form = new Form { Text = "Ralveto demo", ClientSize = new Size(820, 560) };

            var plot = new FastPlot {
                Bounds = new Rectangle(10, 10, 800, 330),
                Text = "Made-up signal",
                ShowMean = true,
                ShowVariance = true,
                ShowMouseXYPosition = true
            };

            var display = new DisplayAdapter { Bounds = new Rectangle(10, 350, 300, 200) };

            var steps = new StepsAndProgressPanel { Bounds = new Rectangle(320, 350, 490, 80) };

            form.Controls.AddRange(new Control[] { plot, display, steps });

            // Forty points with x from 0 to 39, where y is a sine wave on a rising slope; for
            // example, i = 0 gives (0, 0).
            plot.DrawCurve(Enumerable.Range(0, 40).Select(i => new PointF(i, (float)(2 * Math.Sin(i / 4.0) + i / 10.0))));

            // A 10-bit horizontal gradient, 0 to 1023.
            var gradient = new int[128, 256];
            for (int row = 0; row < 128; row++) {
                for (int col = 0; col < 256; col++) {
                    // Multiplying before dividing keeps the full range. Column 0 gives 0, column
                    // 128 gives 130944 / 255 = 513, and column 255 gives 1023. The largest
                    // product, 260865, fits easily in an int.
                    gradient[row, col] = col * 1023 / 255;
                }
            }
            // At 10 bits, RawImage turns each value into grey as value * 255 / 1023. Column 255
            // comes out white (255), and column 128 comes out 513 * 255 / 1023 = 127, which is mid
            // grey.
            display.DrawImage(new RawImage(gradient, 10));

            steps.Tests = new List<string> { "Power", "Sensor", "Image", "Report", "Cleanup" };
            // Draw is called after Tests is set, so the panel is built from the five step names.
            steps.Draw();
            // This sequence leaves Power passed, Sensor failed and Image running, while Report and
            // Cleanup stay pending.
            steps.ShowStartTest("Power");
            steps.ShowFinishTest("Power", true);
            steps.ShowStartTest("Sensor");
            steps.ShowFinishTest("Sensor", false);
            steps.ShowStartTest("Image");

            Application.Run(form);
        }
    }
}
