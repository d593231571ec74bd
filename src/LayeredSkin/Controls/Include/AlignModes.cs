/*
 * Implicit values 0 to 15 match a bit sum of Left 1, Right 2, Top 4 and Bottom 8. For example,
 * LeftTop is 5 = 1 + 4 and LeftToRight is 7 = 1 + 2 + 4. The enum has no Flags attribute.
 */
namespace LayeredSkin.Controls
{
    public enum AlignModes
    {
        NoAlign,
        Left,
        Right,
        LeftRight,
        Top,
        LeftTop,
        TopRight,
        LeftToRight,
        Bottom,
        LeftBottom,
        RightBottom,
        LeftRightBottom,
        TopBottom,
        LeftTopBottom,
        TopRightBottom,
        LeftTopRightBottom
    }
}
