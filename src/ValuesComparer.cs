/*
 * Treats two doubles as equal when their number-format strings at the given decimal places match.
 * With zero places, 99.6 and 100.4 both format as "100" and compare equal.
 */
using NeverTranslateNS;

namespace WPFPropertiesPanel
{
    public static class ValuesComparer
    {
        public static bool AreValuesCloseEnough(double value1, double value2, int decimalPlaces = 0)
        {
            string value1String = string.Format(NeverTranslateClass.NeverTranslate("{0:N") + decimalPlaces.ToString() + NeverTranslateClass.NeverTranslate("}"), value1);
            string value2String = string.Format(NeverTranslateClass.NeverTranslate("{0:N") + decimalPlaces.ToString() + NeverTranslateClass.NeverTranslate("}"), value2);

            return value1String == value2String;
        }
    }
}
