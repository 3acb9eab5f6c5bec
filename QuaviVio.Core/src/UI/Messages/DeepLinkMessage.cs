/*
 * Carries a deep-link navigation request made of a required route name and optional string
 * key-value details; the known route names are kept as constants and gathered into one list.
 */
using GarmeRia.Messaging.Common;
using System;
using System.Collections.Generic;

namespace QuaviVio.Core.UI.Messages
{
    public class DeepLinkMessage : MessageBase
    {
        /// <summary>
        /// The list can refer to constants declared below it because const values are fixed at
        /// compile time.
        /// </summary>
        public static readonly List<string> NavRoutes = new List<string>
        {
            NAV_ROUTE_SURVEY_HOME, NAV_ROUTE_LOAD_SURVEY, NAV_ROUTE_EARNINGS_HOME, NAV_ROUTE_COMMUNITY_HOME,
            NAV_ROUTE_REFER_HOME, NAV_ROUTE_SETTINGS_HOME, NAV_ROUTE_APP_RATE
        };

        public const string NAV_ROUTE_SURVEY_HOME = "survey";
        public const string NAV_ROUTE_LOAD_SURVEY = "load_survey";
        public const string NAV_ROUTE_EARNINGS_HOME = "earnings";
        public const string NAV_ROUTE_COMMUNITY_HOME = "communitysurveys";
        public const string NAV_ROUTE_REFER_HOME = "invite_friend";
        public const string NAV_ROUTE_SETTINGS_HOME = "settings";
        public const string NAV_ROUTE_APP_RATE = "app_rate";

        public DeepLinkMessage(string navRoute, IDictionary<string, string> info = null)
        {
            // Only null is rejected; the route is not checked against NavRoutes.
            NavRoute = navRoute ?? throw new ArgumentNullException(nameof(navRoute));
            // A missing info dictionary is replaced by an empty one, so Info is non-null right
            // after construction.
            Info = info ?? new Dictionary<string, string>();
        }

        public string NavRoute { get; }
        public IDictionary<string, string> Info;
    }
}
