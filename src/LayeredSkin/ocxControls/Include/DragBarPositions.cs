/*
 * Eight positions: the four corners take 0 to 3 and the four edges take 4 to 7.
 */
namespace LayeredSkin.Controls
{
    public enum DragBarPositions
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
        Top,
        Bottom,
        Left,
        Right
    }
}
