/*
 * Converts colour channels given as fractions from 0.0 to 1.0 into a WPF Color made of bytes from
 * 0 to 255. FromRGB is the fully opaque shortcut and passes alpha 1.0 to FromARGB.
 */
using System;
using System.Windows.Media;

namespace WPFPropertiesPanel.Helpers
{
    public static class DoublesToColorConverter
    {
        public static Color FromARGB(double alpha, double red, double green, double blue)
        {
            // Each channel is checked before any conversion, and the exception message holds the
            // rejected value, not the parameter name.
            if (alpha < 0.0 || alpha > 1.0)
            {
                throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"{alpha} must be a value between 0.0 and 1.0"));
            }

            if (red < 0.0 || red > 1.0)
            {
                throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"{red} must be a value between 0.0 and 1.0"));
            }

            if (green < 0.0 || green > 1.0)
            {
                throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"{green} must be a value between 0.0 and 1.0"));
            }

            if (blue < 0.0 || blue > 1.0)
            {
                throw new ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate($"{blue} must be a value between 0.0 and 1.0"));
            }

            // Each fraction is scaled by 255 and then rounded, with midpoint values rounded to
            // even. So 0.5 gives 127.5 and then 128, and 1.0 gives 255. The range checks keep
            // every result inside a byte, so the checked context cannot overflow.
            return checked(Color.FromArgb((byte) Math.Round(alpha * 255.0), (byte) Math.Round(red * 255.0), (byte) Math.Round(green * 255.0), (byte) Math.Round(blue * 255.0)));
        }

        public static Color FromRGB(double red, double green, double blue)
        {
            return FromARGB(1.0, red, green, blue);
        }
    }
}
