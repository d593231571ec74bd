/*
 * A design-time collection editor for DirectUI controls. It allows multiple selection and offers
 * five control types for new items. CreateInstance builds whichever of those types the designer
 * passes in.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LayeredSkin.DirectUI
{
    public class DuiControlCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public DuiControlCollectionEditor(Type type) : base(type) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override bool CanSelectMultipleInstances() { return true; }
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override System.Type[] CreateNewItemTypes()
        {
            return new Type[] { typeof(DuiBaseControl), typeof(DuiLabel), typeof(DuiButton), typeof(DuiComboBox), typeof(DuiTextBox) };
        }
/// <summary>
/// Activator.CreateInstance needs a public parameterless constructor on itemType. Without one it
/// throws MissingMethodException.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override object CreateInstance(System.Type itemType)
        {
            return Activator.CreateInstance(itemType);
        }
    }
}
