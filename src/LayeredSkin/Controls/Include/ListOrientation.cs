/*
 * Two list directions: Horizontal (0, the default) and Vertical (1).
 */
namespace LayeredSkin.Controls
{
    public enum ListOrientation
    {
        Horizontal,
        Vertical
    }
}
