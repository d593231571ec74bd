/*
 * Four quality settings, Low, High, AutoLow and AutoHigh, with values 0 to 3.
 */
namespace LayeredSkin.Controls
{
    public enum FlashQuality
    {
        Low,
        High,
        AutoLow,
        AutoHigh
    }
}
