/*
 * Zero, the enum's default value, stands for no loaded language.
 */
namespace GarmeRia.Package.Translator
{
    public enum LanguageDirection
    {
        NotLoaded = 0,
        LeftToRight = 1,
        RightToLeft = 2
    }
}
