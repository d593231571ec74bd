/*
 * Four control states, with Normal as 0 and the default, and Focused as 3.
 */
namespace LayeredSkin.Controls
{
    public enum ControlStates
    {
        Normal,
        Hover,
        Pressed,
        Focused
    }
}
