/*
 * Describes the GET request for the languages an application supports, and parses the JSON body
 * straight into a list of Language objects. The request path ends with the application key taken
 * from the network settings.
 */
using GarmeRia.FileSystem.Common;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Translator;
using System.Collections.Generic;
using System.IO;

namespace GarmeRia.Package.TranslatorFamilyLocalizations.Network
{
    public class RequestSupportedLanguages : Request<ResponseSupportedLanguages>
    {
        public static readonly RequestType TYPE = RequestType.Get;
        public static readonly string PATH = "api/config/language";
        public static readonly int TIMEOUT = 60 * 1000; //60 seconds

        private string _app;

        public RequestSupportedLanguages(INetworkSettings networkSettings) : base(TYPE, PATH, TIMEOUT)
        {
            // The key is checked here before the next line reads it from networkSettings.
            this.RequiredParameter(networkSettings?.ApplicationKey, "networkSettings.Application.", "Path is not set correctly in base constructor");
            this._app = networkSettings.ApplicationKey;
        }

        public override string Path => base.Path + "/" + _app;
    }

    public class ResponseSupportedLanguages : ResponseSelfParse
    {
        public List<Language> List { get; private set; }

        /// <summary>
        /// Stores the HTTP code and deserializes the body whatever that code is, then returns true
        /// in every case.
        /// </summary>
        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            List = JsonSerializer.Deserialize<List<Language>>(body);

            return true;
        }
    }
}
