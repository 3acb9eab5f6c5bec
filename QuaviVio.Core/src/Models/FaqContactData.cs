/*
 * Carries a Type, one PollUserPoll, three error strings and a list of past PollUserPoll items as
 * settable properties.
 */
using System;
using System.Collections.Generic;
using GarmeRia.Package.Survey.Models;

namespace QuaviVio.Core.Models
{
    public class FaqContactData
    {
        /// <summary>
        /// Holds a System.Type object, not an instance of that type.
        /// </summary>
        public Type FaqSource{ get; set; }
        public PollUserPoll PollInfo { get; set; }
        public string ErrorDisplay { get; set; }
        public string ErrorType { get; set; }
        public string ErrorDescription { get; set; }
        public IList<PollUserPoll> PastPolls { get; set; }
    }
}
