/*
 * Holds the server's reply to the call-info upload, which is a status code, a message and a list
 * of MetaData entries, each a name, type and value string.
 */
using System;
using GarmeRia.Network.Common.Models;
using System.Collections.Generic;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseCallInfo : Response
    {
        public int Code { get; set; }
        public string Message { get; set; }
        public IList<MetaData> MetaData { get; set; } // string Name, string Type, string Value
    }

    public class MetaData
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
