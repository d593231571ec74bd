/*
 * Three move modes: None (0, the default), Title and Whole.
 */
namespace LayeredSkin.Forms
{
    public enum MoveModes
    {
        None,
        Title,
        Whole
    }
}
