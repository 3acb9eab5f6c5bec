using GarmeRia.Quavivio.ObneFen.Utility;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Interfaces;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
    }
}
