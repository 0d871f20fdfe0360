/*
 * Helpers shared by the control tests: one fires a control's protected event method as its window
 * would, and one compares two bitmaps pixel by pixel. The assembly attribute makes xUnit run every
 * test in the assembly one at a time.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralveto.Tests
{
    static class ControlEvents
    {
        /// <summary>
        /// Calls a control's protected On... method, as its window does when the event arrives.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up on Control, so Invoke reaches any override in the control
            // under test. If the name is not found, GetMethod returns null and the call throws.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { e });
        }

        public static bool Differ(Bitmap a, Bitmap b)
        {
            // The loop walks a's size and stops at the first pixel that differs, so b must be at
            // least as large as a.
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return true;
            return false;
        }
    }
}
