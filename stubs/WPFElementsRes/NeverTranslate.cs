// Stand-in for WPFElementsRes' NeverTranslateNS: marks text that is never to be translated and hands it back as it is.
namespace NeverTranslateNS
{
    public static class NeverTranslateClass
    {
        public static string NeverTranslate(this string text) => text;
    }
}
