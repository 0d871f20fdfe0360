/*
 * Drives StepsAndProgressPanel through its step lifecycle and checks each step's PictureBox icon
 * against the matching resource bitmap. The tests cover start and finish marking, Reset,
 * rebuilding the panel with a new list, and hovering over the header.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralveto.Controls;
using Ralveto.Properties;
using Xunit;

namespace Ralveto.Tests
{
    public class StepsAndProgressPanelTests
    {
        private static void AssertIcon(Bitmap expected, PictureBox icon)
        {
            // Only pixel (9, 9) is compared, which is taken as enough to tell the four step icons
            // apart.
            Assert.Equal(expected.GetPixel(9, 9), ((Bitmap)icon.Image).GetPixel(9, 9));
        }

        [Fact]
        public void IconsFollowEachStepAndResetToPending()
        {
            var panel = new StepsAndProgressPanel { Size = new Size(400, 80) };
            panel.Tests = new List<string> { "A", "B", "C" };
            panel.Draw();

            panel.ShowStartTest("A");
            panel.ShowFinishTest("A", true);
            panel.ShowStartTest("B");
            panel.ShowFinishTest("B", false);
            panel.ShowStartTest("C");
            // Icons are expected in the same order as the Tests list.
            var icons = panel.Controls.OfType<PictureBox>().ToArray();
            AssertIcon(Resources.step_pass, icons[0]);
            AssertIcon(Resources.step_failed, icons[1]);
            AssertIcon(Resources.step_working, icons[2]);

            panel.Reset();
            panel.ShowStartTest("B");
            // The same PictureBoxes are kept across Reset. After it, even step B, which was just
            // started, is expected to show pending rather than working.
            Assert.All(icons, icon => AssertIcon(Resources.step_pending, icon));
        }

        [Fact]
        public void ANewListReplacesTheOldIconsAndStartsAtItsFirstStep()
        {
            var panel = new StepsAndProgressPanel { Size = new Size(400, 80) };
            panel.Tests = new List<string> { "A", "B" };
            panel.Draw();
            panel.ShowStartTest("A");
            panel.ShowFinishTest("A", true);
            panel.ShowStartTest("B");
            panel.ShowFinishTest("B", true);
            var oldIcon = panel.Controls.OfType<PictureBox>().First();

            panel.Tests = new List<string> { "C", "D" };
            panel.Draw();
            panel.ShowStartTest("C");

            // Drawing a new list is expected to dispose the old icons instead of leaving them in
            // Controls.
            Assert.True(oldIcon.IsDisposed);
            AssertIcon(Resources.step_working, panel.Controls.OfType<PictureBox>().First());
        }

        [Fact]
        public void HoveringOverTheHeaderThrowsNothing()
        {
            var panel = new StepsAndProgressPanel { Size = new Size(400, 80) };
            panel.Tests = new List<string> { "A", "B" };
            panel.Draw();

            // If no child named "lblTstheader" exists, Controls returns null and Raise throws, so
            // this test also checks that the header label exists.
            ControlEvents.Raise(panel.Controls["lblTstheader"], "OnMouseHover", EventArgs.Empty);
        }
    }
}
