/*
 * Registers the survey package's services with the inversion-of-control container and later uses
 * that container to run the survey database update. RegisterPackageLibraries must run before
 * DoUpdateAsync, because the update gets SurveyDatabase from the container saved there.
 */
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Survey.Storage;
using GarmeRia.Package.Survey.Subviews;
using GarmeRia.UI.PagesWithSubviews.Services;
using System;
using System.Threading.Tasks;

namespace GarmeRia.Package.Survey
{
    public static class UpdateDatabases
    {
        private static IInversionOfControl _ioc;

        public static void Init()
        {
        }

        /// <summary>
        /// Returns whatever result the database's own update reports.
        /// </summary>
        public static async Task<bool> DoUpdateAsync()
        {
            var surveyDb = _ioc.Get<SurveyDatabase>();
            return await surveyDb.DoUpdateAsync();
        }

        public static void RegisterPackageLibraries(IInversionOfControl ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            // All five types are registered with the same true flag.
            ioc.RegisterType<SurveyDatabase>(true);
            ioc.RegisterType<SurveyCacher>(true);
            ioc.RegisterType<SurveySyncController>(true);
            ioc.RegisterType<SurveyProcessor>(true);
            ioc.RegisterType<SurveyViewFactory>(true);
        }

        public static void RegisterPackageViews(IViewFactory viewFactory)
        {
        }
    }
}
