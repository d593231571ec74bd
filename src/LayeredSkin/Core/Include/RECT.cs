/*
 * Four int edges in left, top, right, bottom order, using the default sequential struct layout.
 */
namespace LayeredSkin
{
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
