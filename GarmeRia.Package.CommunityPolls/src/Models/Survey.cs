/*
 * Data shapes for survey listings. Survey holds one poll's country and state, its dates, its
 * question and answer options, response and comment counters, and flagged and featured markers.
 * SurveyCollection wraps a list of them in a Response, together with a total item count and a
 * string-to-string AccessDemographic map.
 */
using System;
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.CommunityPolls.Models
{
    public class Survey
    {
        public string Id { get; set; }
        public string Country { get; set; }
        public string State { get; set; }

        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public DateTime EndDate;

        public string QuestionText { get; set; }
        public IList<string> Answers { get; set; }

        public int ResponseCount { get; set; }
        public int CommentCount { get; set; }

        public bool IsFlagged { get; set; }
        public bool IsFeatured { get; set; }

        public string CreatedBy { get; set; }
    }


    /// <summary>
    /// Returned by the community, past and user poll requests, each of which asks for one page
    /// through page and pagesize parameters.
    /// </summary>
    public class SurveyCollection : Response
    {
        public int TotalItems { get; set; }
        public IList<Survey> Surveys { get; set; }

        public IDictionary<string, string> AccessDemographic { get; set; }
    }

}
