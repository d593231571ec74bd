/*
 * Three modes: Transparent (0, the default), Window and Opaque.
 */
namespace LayeredSkin.Controls
{
    public enum WModes
    {
        Transparent,
        Window,
        Opaque
    }
}
