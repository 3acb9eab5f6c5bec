/*
 * Supplies override DOM nodes by key. HasOverride reports whether an override exists for a key,
 * and LoadOverride returns it as a node. DomInterfaceInjectorKeys lists the keys used for this.
 */
using GarmeRia.Mobile.Web.Dom;

namespace GarmeRia.Package.Survey.Services
{
    public interface IDomInterfaceInjector
    {
        bool HasOverride(string key);
        INode LoadOverride(string key);

    }

    public static class DomInterfaceInjectorKeys
    {
        public const string QUESTION_DATA = "questionData";
        public const string TRANSLATION_DATA = "translationData";
        public const string COUNTRYCODE_KEY = "countrycodes";

        public const string BODY_KEY = "body";
        public const string QUESTION_KEY = "question";
        public const string FOOTER_KEY = "footer";
    }
}
