/*
 * Lets the designer serialize and show Axis values. For an InstanceDescriptor it builds a
 * descriptor around Axis's two-float constructor, using the axis's X and Y direction cosines as
 * arguments, so generated code recreates the axis through that constructor. For a string it
 * returns empty text, so the collapsed property row shows nothing. All other conversions,
 * including the expandable sub-properties, fall to the ExpandableObjectConverter base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Windows.Forms;

namespace Ralveto.Controls.Charting
{
    /// <summary>
    /// Type Converter for Axis.
    /// </summary>
    internal class AxisTypeConverter : ExpandableObjectConverter
    {
        #region CONVERSION TO

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
                return true;

            return base.CanConvertTo(context, destinationType);
        }


        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor) && (value is Axis))
            {
                Axis axis = (Axis)value;
                var constr = typeof(Axis).GetConstructor(new Type[] { typeof(float), typeof(float) });
                if (constr == null)
                {
                    MessageBox.Show("Crappy constructor for Ralveto_Imaging_Tool.GUI.Components.Charting.Axis");
                }

                // The final false marks the descriptor as incomplete, so the serializer also
                // writes the axis's other properties after the constructor call.
                return new InstanceDescriptor(constr,
                                new Object[] { axis.XDirCosine, axis.YDirCosine }, false);
            }

            if (destinationType == typeof(string))
            {
                return "";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
}
