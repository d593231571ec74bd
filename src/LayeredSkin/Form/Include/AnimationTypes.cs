/*
 * Six animation kinds with values 0 to 5. ZoomEffect is the default and Custom comes last.
 */
namespace LayeredSkin.Forms
{
    public enum AnimationTypes
    {
        ZoomEffect,
        GradualCurtainEffect,
        FadeinFadeoutEffect,
        RotateZoomEffect,
        ThreeDTurn,
        Custom
    }
}
