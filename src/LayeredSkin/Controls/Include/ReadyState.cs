/*
 * Explicit values 0 to 4 make Loading, not Uninitialized, the zero value and the default.
 */
namespace LayeredSkin.Controls
{
    public enum ReadyState
    {
        Loading = 0,
        Uninitialized = 1,
        Loaded = 2,
        Interactive = 3,
        Complete = 4,
    }
}
