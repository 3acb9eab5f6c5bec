/*
 * Data record for one app service as returned by the services request. Property names double as
 * JSON field names, since no JsonProperty attributes rename them.
 */
using GarmeRia.Network.Common.Models;
using System.Collections.Generic;

namespace GarmeRia.Package.Authentication
{
    public class ServiceSupport
    {
        public string _id { get; set; }
        public string name { get; set; }
        public string route { get; set; }
        public string iconPath { get; set; }
        public string localization { get; set; }
        public bool display_on_survey_list { get; set; }
        /// <summary>
        /// Country codes in which the service is offered.
        /// </summary>
        public IList<string> countries { get; set; }
        public IList<string> required_skills { get; set; }
        public IList<string> task_type_filter { get; set; }
        /// <summary>
        /// Parameterless constructor the JSON serializer uses to create instances.
        /// </summary>
        public ServiceSupport() { }
    }
}
