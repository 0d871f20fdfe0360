/*
 * Checks two things about Axis. First, the grid labels it reports while rendering use SI prefixes
 * by thousands and show two decimals. Second, its type converter can turn an axis back into a
 * constructor call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Ralveto.Controls.Charting;
using Xunit;

namespace Ralveto.Tests
{
    public class AxisTests
    {
        private static string[] Labels(float min, float max)
        {
            var axis = new Axis(1, 0) { MinValue = min, MaxValue = max };
            var labels = new List<string>();
            // Render raises OnGridPainting once per grid line, so the labels come out in drawing
            // order.
            axis.OnGridPainting += (s, e) => labels.Add(e.Label);
            using (var bmp = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(bmp))
            {
                // A 100-pixel length and a throwaway 10x10 bitmap are enough to make the axis
                // raise its grid events.
                axis.Render(g, PointF.Empty, 100);
            }
            return labels.ToArray();
        }

        [Fact]
        public void LabelsTakeSiPrefixesByThousands()
        {
            Assert.Equal(new[] { "0.00", "1.00k", "2.00k", "3.00k", "4.00k" }, Labels(0, 4000));
            // The same rule applies below one: -0.002 to 0.002 is labelled in milli, with zero
            // plainly shown as "0.00".
            Assert.Equal(new[] { "-2.00m", "-1.00m", "0.00", "1.00m", "2.00m" }, Labels(-0.002f, 0.002f));
            Assert.Equal(new[] { "0.00", "0.05", "0.10", "0.15", "0.20" }, Labels(0, 0.2f));
            // The fourth of the labels from -0.9 to 0.3 is expected to read exactly "0.00", with
            // no sign and no prefix.
            Assert.Equal("0.00", Labels(-0.9f, 0.3f)[3]);
        }

        [Fact]
        public void TypeDescriptorGivesTheAxisConverter()
        {
            var converter = TypeDescriptor.GetConverter(new Axis(0, -1));

            Assert.True(converter.GetPropertiesSupported());
            var descriptor = (InstanceDescriptor)converter.ConvertTo(new Axis(0, -1), typeof(InstanceDescriptor));
            // The InstanceDescriptor must carry the same two floats that the axis was built with.
            Assert.Equal(new object[] { 0f, -1f }, descriptor.Arguments);
        }
    }
}
