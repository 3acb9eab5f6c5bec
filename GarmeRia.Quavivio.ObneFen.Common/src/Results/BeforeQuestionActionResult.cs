/*
 * Tells a caller whether to run an action before a question, holding that NextAction and a string
 * metadata dictionary; both are null until set.
 */
using System.Collections.Generic;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;

namespace GarmeRia.Quavivio.ObneFen.Common.Results
{
    public class BeforeQuestionActionResult
    {
        public bool ShouldExecute { get; set; }
        public NextAction ActionToExecute { get; set; }
        public Dictionary<string, string> Metadata { get; set; }

        public BeforeQuestionActionResult()
        {
        }
    }
}
