#pragma warning disable 3021, 56506

namespace LayeredSkin
{
    public enum ResizeGridLocation { TopLeft, TopRight, BottomLeft, BottomRight }
}
