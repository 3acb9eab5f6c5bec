/*
 * Result of building text: the text, whether answers were shuffled, and the shuffled answer rules,
 * which stay null until assigned.
 */
using System.Collections.Generic;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;

namespace GarmeRia.Quavivio.ObneFen.Common.Results
{
    public class BuildTextResult
    {
        public string Text { get; set; }

        public bool IsShuffled { get; set; }

        public List<RuleModel> ShuffledAnswers { get; set; }

        public BuildTextResult()
        {
        }
    }
}
