/*
 * A design-time collection editor for tab pages. It lets several items be selected at once and
 * offers LayeredTabPage as the only type for new items. Every item it creates is a fresh
 * LayeredTabPage.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LayeredSkin.Controls
{
    public class LayeredTabPageCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
public LayeredTabPageCollectionEditor(Type type) : base(type) { }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override bool CanSelectMultipleInstances() { return true; }
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override System.Type[] CreateNewItemTypes()
        {
            return new Type[] { typeof(LayeredTabPage) };
        }
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
protected override object CreateInstance(System.Type itemType)
        {
            // The itemType argument is not consulted. This matches CreateNewItemTypes only while
            // that list holds the single LayeredTabPage entry.
            return new LayeredTabPage();
        }
    }
}
