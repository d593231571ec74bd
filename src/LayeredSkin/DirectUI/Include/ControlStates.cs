/*
 * Has the same four states and values as LayeredSkin.Controls.ControlStates, but is a separate
 * DirectUI type.
 */
namespace LayeredSkin.DirectUI
{
    public enum ControlStates
    {
        Normal,
        Hover,
        Pressed,
        Focused
    }
}
