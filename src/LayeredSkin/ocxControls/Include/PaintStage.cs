/*
 * Three paint stages, with Unknown as 0 and the default.
 */
namespace LayeredSkin.Controls
{
    public enum PaintStage
    {
        Unknown,
        PrePaint,
        AfterPaint
    }
}
