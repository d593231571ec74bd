/*
 * Four scale modes with values 0 to 3, with ShowAll as the default.
 */
namespace LayeredSkin.Controls
{
    public enum FlashScales
    {
        ShowAll,
        NoBorder,
        NoScale,
        ExactFit
    }
}
