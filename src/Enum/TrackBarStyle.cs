/*
 * Public style values; Default is zero, the others run 1 to 5.
 */
namespace Zalteno.Controls
{
    public enum TrackBarStyle
    {
        Default = 0,
        Luminance,
        Hue,
        Saturation,
        Opacity,
        Media
    }
}
