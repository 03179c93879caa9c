/*
 * Holds constants for the default ease-in and ease-out values, both zero.
 */
namespace WPFPropertiesPanel
{
    public static class EffectPropertiesDefines
    {
        public const double EaseInDefault = 0d;
        public const double EaseOutDefault = 0d;
    }
}
