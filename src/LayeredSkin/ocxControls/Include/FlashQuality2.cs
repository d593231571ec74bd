/*
 * Has the same members and values as FlashQuality, but is a distinct type that needs a cast to
 * convert.
 */
namespace LayeredSkin.Controls
{
    public enum FlashQuality2
    {
        Low,
        High,
        AutoLow,
        AutoHigh
    }
}
