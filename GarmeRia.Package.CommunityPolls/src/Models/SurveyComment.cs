/*
 * Record shapes for survey comments and the bad words attached to them; both extend CouchDbRecord.
 * A comment carries its author fields, text, chosen response, status, votes counted per string
 * key, and a thumbs-up count. It also holds a list of SurveyBadWord entries, each giving the word,
 * its language, a reference and its censored text.
 */
using System;
using System.Collections.Generic;
using GarmeRia.Core.Models;

namespace GarmeRia.Package.CommunityPolls.Models
{
    public class SurveyComment : CouchDbRecord
    {
        public string Comment { get; set; }
        public string UserResponse { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string UserNumber { get; set; }
        public DateTime DateCreated { get; set; }
        public string Status { get; set; }
        public IList<SurveyBadWord> BadWords { get; set; }
        public IDictionary<string, int> Votes { get; set; }
        public string QuestionText { get; set; }
        public string Country { get; set; }
        public int ThumbsUp { get; set; }
    }

    /// <summary>
    /// Has its own int Id and Guid string, alongside whatever identity CouchDbRecord supplies.
    /// </summary>
    public class SurveyBadWord : CouchDbRecord
    {
        public int Id { get; set; }
        public string Guid { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
        public string Word { get; set; }
        public string Language { get; set; }
        public string Reference { get; set; }
        public string CensoredText { get; set; }
    }
}
