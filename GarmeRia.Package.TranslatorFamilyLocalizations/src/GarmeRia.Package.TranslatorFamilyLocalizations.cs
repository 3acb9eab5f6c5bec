namespace GarmeRia.Package.TranslatorFamilyLocalizations
{
    using GarmeRia.InversionOfControl.Common;
    using GarmeRia.Package.TranslatorFamilyLocalizations.Storage;

    /// <summary>
    /// Main class for registering the Family Localization for TranslatorService
    /// </summary>
    public static class GarmeRiaPackageTranslatorFamilyLocalizations
    {
        /// <summary>
        /// Initializes all the needed items
        /// </summary>
        public static void RegisterPackageLibraries(IInversionOfControl ioc)
        {
            // Setup the IoC of this system
            ioc.RegisterType<TranslationDatabase>(true);
        }
    }
}
