/*
 * Shows a Borders value as an expandable node in a property grid, with its eight properties in a
 * fixed order instead of alphabetical.
 */
using System;
using System.ComponentModel;

namespace LayeredSkin.DirectUI
{
    public class BordersPropertyOrderConverter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Properties are always read from the Borders type, whatever the type of the value
            // passed in.
            Type t = typeof(Borders);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(t, attributes);
            return properties.Sort(new string[] { "TopWidth", "TopColor", "BottomWidth", "BottomColor", "LeftWidth", "LeftColor", "RightWidth", "RightColor" });
        }

    }

}
