/*
 * Holds a poll question and its list of answer texts.
 */
using System.Collections.Generic;

namespace QuaviVio.Core.Models
{
    public class CreatePollModel
    {
        public string Question { get; set; }
        public IList<string> Answers { get; set; }
    }
}
