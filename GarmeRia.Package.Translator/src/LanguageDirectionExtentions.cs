/*
 * Converts a LanguageDirection into the Xamarin.Forms FlowDirection that views use.
 */
using Xamarin.Forms;

namespace GarmeRia.Package.Translator
{
    public static class LanguageDirectionExtentions
    {
        public static FlowDirection ToFlowDirection(this LanguageDirection langDir)
        {
            switch (langDir)
            {
                case LanguageDirection.LeftToRight:
                    return FlowDirection.LeftToRight;
                case LanguageDirection.RightToLeft:
                    return FlowDirection.RightToLeft;
                // NotLoaded and any undefined value, such as a cast 5, give MatchParent, so the
                // view keeps its parent's direction.
                case LanguageDirection.NotLoaded:
                default:
                    return FlowDirection.MatchParent;
            }
        }
    }
}
