/*
 * Has the same members and values as ListOrientation but is a distinct type, so converting between
 * the two needs a cast.
 */
namespace LayeredSkin.Controls
{
    public enum Orientations
    {
        Horizontal,
        Vertical
    }
}
