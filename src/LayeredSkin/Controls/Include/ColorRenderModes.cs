/*
 * Lists the two color render modes, Single and Multiple.
 */
namespace LayeredSkin.Controls
{
    public enum ColorRenderModes
    {
        Single,
        Multiple
    }
}
