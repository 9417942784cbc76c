/*
 * Wraps log text in rich-text color markup.
 */
namespace Hopscotch.Common
{
    internal static class StringColorExtension
    {
        internal static string ToGreen(this string text)
        {
            return $"<color=green>{text}</color>";
        }

        internal static string ToRed(this string text)
        {
            return $"<color=red>{text}</color>";
        }

        internal static string ToYellow(this string text)
        {
            return $"<color=yellow>{text}</color>";
        }
    }
}
