/*
 * Three text modes: None (0, the default), Ordinary and Halo.
 */
namespace LayeredSkin
{
    public enum TextShowModes { None, Ordinary, Halo };
}
